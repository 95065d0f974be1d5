/*
 * Answer system for new users that installs NewIconArray and NUAnsData. During the new-user phase
 * it reads each question from btc and sets the icon fly time from that question. AnsInit sends a
 * flag for the animation, true inside the phase and false after it. nuqi's index advances after
 * every question except the first one of a round.
 */
using UnityEngine;
/// <summary>
/// 新用户系统
/// </summary>
public class NewUserSys : otherAnsSys
{
    #region Initional
    private ITableHandle btc;
    private NewUserQIndex nuqi;
    private bool IsInitFirst;
    public NewUserSys(NewUserQIndex nuqi, ITableHandle btc)
    {
        this.nuqi = nuqi;
        this.btc = btc;
        iahandle = new NewIconArray(nuqi);
        answerData = new NUAnsData(nuqi,btc);
    }
    #endregion
    protected override void UpdateQD(string _name)
    {
        if (nuqi.GetQIndex() < nuqi.NewUserAnsNum)
        {
            // In this phase the question comes from btc by name instead of from QuestionT.
            qd = (QuesCData)btc.GetObjFromKey(_name);
            QuesCData qdd = (QuesCData)qd;
            GameFacade.Instance.IconFlyTimer = qdd.IconFlyTime;
        }
        else
            base.UpdateQD(_name);
    }

    protected override bool nextquetion(bool isautoans = false)
    {
        bool isnext = base.nextquetion(isautoans);
        // AnsInit clears IsInitFirst just before the base call, so the nextquetion it triggers
        // does not advance the index; later calls do.
        if(IsInitFirst && nuqi.GetQIndex() < nuqi.NewUserAnsNum)
            nuqi.SetQIndex(nuqi.GetQIndex() + 1);
        IsInitFirst = true;
        return isnext;
    }

    public override void AnsInit()
    {
        if (nuqi.GetQIndex() < nuqi.NewUserAnsNum)
        {
            GameFacade.Instance.dispatchEvent("ISACTIVEZHUNXINGANIM", true);
        }
        else
        {
            GameFacade.Instance.dispatchEvent("ISACTIVEZHUNXINGANIM", false);
        }
        IsInitFirst = false;
        base.AnsInit();
    }
}

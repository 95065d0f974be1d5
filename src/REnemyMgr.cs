/*
 * Shows the opponent's name, grade and coins in three labels. Init checks nothing and only fires
 * InitCallBack, which lets the next manager in the chain start. Message 5002 refreshes the labels
 * by querying behaviour messages 1305, 1306 and 1302.
 */
using UnityEngine;

public class REnemyMgr : BaseMgr
{
    public UILabel EName;

    public UILabel EGrade;

    public UILabel ECoins;

    public override void Init(params object[] data)
    {

        InitSub();
    }

    protected override void RegistBhv(string type, BaseBhv bhv)
    {
    }

    protected override void InitSub(params object[] data)
    {
        if (InitCallBack != null)
            InitCallBack();
    }

    protected override void InitID()
    {
        IDs.Add((short)5002);
    }

    protected override void CallMethod(short id, BehaviorState BS, params object[] data)
    {
        if (id == 5002)
        {
            UpdateInfo();
        }
    }

    public override void UpdateInfo(params object[] data)
    {
        BehaviorState bs = new BehaviorState();
        CallBehavoirMethod(1305, bs);
        EName.text = (string)bs.BehaviorData;

        BehaviorState bs2 = new BehaviorState();
        CallBehavoirMethod(1306, bs2);
        int temp = (int)bs2.BehaviorData;
        EGrade.text = temp.ToString();

        BehaviorState bs1 = new BehaviorState();
        CallBehavoirMethod(1302, bs1);
        int temps = (int)bs1.BehaviorData;
        // Values under 10 get a leading zero, so 7 shows as "07" and 12 as "12".
        ECoins.text = temps / 10 > 0 ? temps.ToString() : "0" + temps.ToString();
    }
}

/*
 * Failure panel that offers to continue or to restart. Id 5007 shows the panel and restarts two
 * animations. Continuing succeeds only when the value from id 1102 exceeds 100. Resetting calls id
 * 5008 and then passes the result of id 1110 to id 2002.
 */
using UnityEngine;
public class FailedBhv : BaseBhv, IAnsContinueHandle
{
    public GameObject continueobj;
    public GameObject resetobj;
    public GameObject Propmt;
    public GameObject mContainer;
    protected override void InitSub(params object[] data)
    {
        continueobj.GetComponent<UIButton>().onClick.Add(new EventDelegate(contunueans));
        resetobj.GetComponent<UIButton>().onClick.Add(new EventDelegate(resetans));
    }
    public override void UpdateInfo(params object[] data)
    {
        mContainer.SetActive(true);
        // Both animators must exist under mContainer, and each restarts its current clip from the
        // start.
        Animator animator_ = GameUtility.FindDeepChild<Animator>(mContainer, "eff_shibai/shibai");
        string clipname = animator_.GetCurrentAnimatorClipInfo(0)[0].clip.name;
        animator_.Play(clipname, 0, 0f);
        Animator animator_shuye = GameUtility.FindDeepChild<Animator>(mContainer, "eff_shibai/shuye");
        string clipnameshuye = animator_shuye.GetCurrentAnimatorClipInfo(0)[0].clip.name;
        animator_shuye.Play(clipnameshuye, 0, 0f);
    }

    protected virtual void contunueans()
    {
        if (AnsContinue())
        {
            mContainer.SetActive(false);
        }
        else
        {
            // If continuing fails, the prompt is shown, or restarted with m_Start if it is already
            // visible.
            if (!Propmt.activeInHierarchy)
            {
                Propmt.SetActive(true);
            }
            else
            {
                Propmt.GetComponent<UIBase>().m_Start();
            }
        }
    }

    void resetans()
    {
        CallBehavoirMethod(5008, null);
        CreateQ();

        mContainer.SetActive(false);
    }

    public bool AnsContinue()
    {
        BehaviorState bs = new BehaviorState();
        CallBehavoirMethod(1102, bs);
        // The test is strictly greater, so exactly 100 fails. On success, id 1101 is called with
        // -100, then id 1117 with true and id 2007.
        if (((int)bs.BehaviorData) > 100)
        {
            CallBehavoirMethod(1101, null, -100);
            CallBehavoirMethod(1117, null, true);
            CallBehavoirMethod(2007, null);
            return true;
        }
        return false;
    }

    void CreateQ()
    {
        BehaviorState bs = new BehaviorState();
        // The result of id 1110 is passed unchanged to id 2002.
        CallBehavoirMethod(1110, bs);
        CallBehavoirMethod(2002, null, bs.BehaviorData);            
    }

    protected override void InitID()
    {
        IDs.Add(5007);
    }

    protected override void CallMethod(short id, BehaviorState BS, params object[] data)
    {
        if (id == 5007)
        {
            UpdateInfo();
        }
    }
}

/*
 * Loss screen. Id 5007 shows the panel, hides the BackPrompt object and calls id 1124 with -1. It
 * then fills the player and opponent details and calls id 1117 with true. The Animators under this
 * object are collected once in InitSub and restarted on each show, so InitSub must run before the
 * first show. nextquestions hides the panel and loads scene "4".
 */
using UnityEngine;
using System.Collections.Generic;
public class RFailedBhv : BaseBhv
{
    public UILabel PlayerName;
    public UILabel PlayerGrade;

    public UILabel EnemyName;
    public UILabel EnemyGrade;
    public GameObject mContainer;

    private List<Animator> anims;

    public override void UpdateInfo(params object[] data)
    {
        mContainer.SetActive(true);
        // The path is searched from this object's root transform.
        GameObject backprompt = GameUtility.FindDeepChild(transform.root.gameObject, "UI Root/UI/BackPrompt").gameObject;
        backprompt.SetActive(false);
        CallBehavoirMethod(1124, null, -1);
        UsersShow();
        CallBehavoirMethod(1117, null, true);
    }

    protected virtual void UsersShow()
    {
        for (int i = 0; i < anims.Count; i++)
        {
            Animator animator_ = anims[i];
            string clipname = animator_.GetCurrentAnimatorClipInfo(0)[0].clip.name;
            animator_.Play(clipname, 0, 0f);
        }

        // One BehaviorState is reused for ids 1110, 1116, 1305, 1306 and 1309. Each result is read
        // before the next call overwrites it.
        BehaviorState bs = new BehaviorState();
        CallBehavoirMethod(1110, bs);
        int grade = (int)bs.BehaviorData;
        PlayerGrade.text = grade.ToString();
        CallBehavoirMethod(1116, bs);
        string name = (string)bs.BehaviorData;
        PlayerName.text = name;

        CallBehavoirMethod(1305, bs);
        string ename = (string)bs.BehaviorData;
        EnemyName.text = ename;
        CallBehavoirMethod(1306, bs);
        int eg = (int)bs.BehaviorData;
        EnemyGrade.text = eg.ToString();

        // The player's segment comes from GameMgr's user handle and the opponent's from id 1309.
        // Both are sent out under their message names.
        SegmentBodyData sbd;
        sbd.SegmentName = GameMgr.Instacne.userhandle.GetRankName();
        sbd.SegmentStarNum = GameMgr.Instacne.userhandle.GetRankStarNum();
        sbd.SegmentGrade = GameMgr.Instacne.userhandle.GetRankGrade();
        sbd.SegmentAllStarNum = GameMgr.Instacne.userhandle.SegmentAllStarNum();

        MessageCenter.MCenter.SendListMessge("Update_UIShow_User_Segment", sbd);

        CallBehavoirMethod(1309, bs);
        SegmentBodyData es = (SegmentBodyData)bs.BehaviorData;

        MessageCenter.MCenter.SendListMessge("Update_UIShow_Enemy_Segment", es);
    }

    public void nextquestions()
    {
        mContainer.SetActive(false);
        Application.LoadLevel("4");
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

    protected override void InitSub(params object[] data)
    {
        // The guard keeps a repeated InitSub from collecting the animators twice.
        if (anims == null)
        {
            anims = new List<Animator>();
            Formula.RegistorCom<Animator>(ref anims, transform, null);
        }
    }
}

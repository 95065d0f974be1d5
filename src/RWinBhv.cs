/*
 * Win result screen. Id 5006 opens the panel. RewardAndShow grants random items and coins scaled
 * by the value of id 1110 and records the outcome through ids 1124 and 1117. RewardShow then fills
 * the player, opponent, coin and item displays. The Animators collected once in InitSub are
 * restarted on each show. Subclasses override RewardAndShow and reuse RewardShow and UsersShow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class RWinBhv : BaseBhv 
{
    public UILabel PlayerName;
    public UILabel PlayerGrade;

    public UILabel EnemyName;
    public UILabel EnemyGrade;
    public UILabel RewardCoins;
    public UILabel RewardPOne;
    public UILabel RewardPTwo;

    public UISprite RewardPO;
    public UISprite RewardPT;
    public GameObject mContainer;

    /// <summary>
    /// Filled once in InitSub with the Animators that Formula.RegistorCom gathers from this
    /// transform; UsersShow restarts each one.
    /// </summary>
    private List<Animator> anims;

    protected override void InitSub(params object[] data)
    {
        if (anims == null)
        {
            anims = new List<Animator>();
            Formula.RegistorCom<Animator>(ref anims, transform, null);
        }
    }

    protected override void Awake()
    {
        base.Awake();
    }

    public void nextquestions()
    {
        // Hides the panel and loads scene "4" by name.
        mContainer.SetActive(false);
        Application.LoadLevel("4");
    }

    protected virtual void UsersShow()
    {
        for (int i = 0; i < anims.Count; i++)
        {
            Animator animator_ = anims[i];
            string clipname = animator_.GetCurrentAnimatorClipInfo(0)[0].clip.name;
            animator_.Play(clipname, 0, 0f);
        }

        // One BehaviorState is reused across the five ids below. Each result is read before the
        // next call overwrites it.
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

    protected virtual void RewardAndShow()
    {
        BehaviorState bs = new BehaviorState();
        CallBehavoirMethod(1110, bs);
        int sc = (int)bs.BehaviorData;
        // With 57 from id 1110, gg is 2 × 5 = 10 and i_coins is 200 × 5 = 1000. Any value below 10
        // makes both 0.
        int gg = 2 * (int)(sc / 10.0f);
        /////////////////奖励物品//////////////////
        CallBehavoirMethod(1205, bs);
        m_Reward reward = (m_Reward)bs.BehaviorData;
        ArrayList array = reward.RewardRandomProp(gg);
        
        // Each returned item is passed to id 1105 as its SerialNum together with 1.
        foreach (IData idata in array)
        {
            CallBehavoirMethod(1105, null, (int)idata.GetValue("SerialNum", System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),1);
        }
        int i_coins = 200*(int)(sc/10.0f);
        CallBehavoirMethod(1101, null, i_coins);
        // Id 1124 receives 1 here, where the loss screen passes -1.
        CallBehavoirMethod(1124, null, 1);
        CallBehavoirMethod(1117, null, true);
        RewardShow(i_coins,array);
    }

    protected void RewardShow(int coins,  ArrayList array)
    {
        UsersShow();

        RewardCoins.text = coins.ToString();

        IData data_=null;
        IData data_two = null;
        int index_ = 0;
        int index_two = 0;
        // Sorts the items into two slots. Slot one shows the first item and counts the entries
        // reference-equal to it. Slot two shows the first different item and counts every other
        // entry. For [A, B, A, C], slot one shows A +2 and slot two shows B +2.
        if (array.Count > 0)
        {
             data_ = (IData)array[0];
            for (int i = 0; i < array.Count; i++)
            {
                IData data_3 = (IData)array[i];
                Debug.Log(data_3);
                if (data_ == data_3)
                {
                    index_++;
                }
                else
                {
                    if (data_two == null)
                    {
                        data_two = data_3;
                    }
                    index_two++;
                }
            }
               
        }

        // A slot with no item hides both its sprite and its label. Sprite names are daoju_
        // followed by the SerialNum.
        if (data_ != null)
        {
            int spritename = (int)data_.GetValue("SerialNum", System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            RewardPO.spriteName = "daoju_" + spritename;
            RewardPOne.text = "+" + index_;
            RewardPO.enabled = true;
            RewardPOne.enabled = true;
        }
        else
        {
            RewardPO.enabled = false;
            RewardPOne.enabled = false;
        }
        if (data_two != null)
        {
            int spritename = (int)data_two.GetValue("SerialNum", System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            RewardPT.spriteName = "daoju_" + spritename;
            RewardPTwo.text = "+" + index_two;
            RewardPT.enabled = true;
            RewardPTwo.enabled = true;
        }
        else
        {
            RewardPT.enabled = false;
            RewardPTwo.enabled = false;
        }
    }

    public override void UpdateInfo(params object[] data)
    {
        mContainer.SetActive(true);
        RewardAndShow();
        // BackPrompt is hidden only after the reward screen has been filled.
        GameObject backprompt = GameUtility.FindDeepChild(transform.root.gameObject, "UI Root/UI/BackPrompt").gameObject;
        backprompt.SetActive(false);
    }

    protected override void InitID()
    {
        IDs.Add(5006);
    }

    protected override void CallMethod(short id, BehaviorState BS, params object[] data)
    {
        if (id == 5006)
        {
            UpdateInfo();
        }
    }
}

/*
 * Draw result screen. It is the same screen as RWinBhv but gives half the rewards, skips the id
 * 1124 call and registers on id 5011.
 */
using UnityEngine;
using System.Collections;
public class RTied : RWinBhv
{
    protected override void RewardAndShow()
    {
        BehaviorState bs = new BehaviorState();
        CallBehavoirMethod(1110, bs);
        int sc = (int)bs.BehaviorData;
        // The reward count is the score divided by 10 and truncated, and coins are 100 per full 10
        // points: a score of 57 gives 5 rewards and 500 coins.
        int gg = (int)(sc / 10.0f);
        /////////////////奖励物品//////////////////
        CallBehavoirMethod(1205, bs);
        m_Reward reward = (m_Reward)bs.BehaviorData;
        ArrayList array = reward.RewardRandomProp(gg);
        foreach (IData idata in array)
        {
            CallBehavoirMethod(1105, null, (int)idata.GetValue("SerialNum", System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),1);
        }

        int i_coins = 100 * (int)(sc / 10.0f);
        CallBehavoirMethod(1101, null, i_coins);
        CallBehavoirMethod(1117, null, true);
        RewardShow(i_coins, array);
        GameObject backprompt = GameUtility.FindDeepChild(transform.root.gameObject, "UI Root/UI/BackPrompt").gameObject;
        backprompt.SetActive(false);
    }

    protected override void InitID()
    {
        IDs.Add(5011);
    }

    protected override void CallMethod(short id, BehaviorState BS, params object[] data)
    {
        if (id == 5011)
        {
            UpdateInfo();
        }
    }
}

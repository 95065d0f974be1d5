/*
 * Tracks the local player's score, answer count and reward in a remote match. The constructor
 * creates an AnsConfig, the score data and an m_Reward over the PropT table. AnsInit resets the
 * reward and loads the round count and stage seconds, AnsStart stores the current question on rd,
 * AnsthisqdEnd adds the elapsed time, and AnsEnd fires a result call chosen by the outcome. Answer
 * callbacks update the coins and fire call 5001.
 */
using UnityEngine;

public class RemotePlayerMgr : UserGameHandle {
	#region 字段
    AnsGameData ansGameData;
    private m_Reward rd;
    #endregion
    #region 构造方法和识别系统回调函数
    /// <summary>
    /// 构造方法
    /// </summary>
    public RemotePlayerMgr()
    {
        // Created only for its constructor's effect; the object itself is not kept.
        new AnsConfig();
        ansGameData = new AnsGameData();
        rd = new m_Reward(GameMgr.Instacne.tableSys.GetTable("PropT"));
        InitID();   
    }
    /// <summary>
    /// 识别系统回调函数
    /// </summary>
    public override void AnsRight(object data)
    {
        int rl = (int)data;
        Debug.Log("获得的分数" + rl);

        ansGameData.AnsCount++;
        // Replaces rather than adds to the coin total.
        ansGameData.AnsCoins = rl;
        // Experience grows by Empiritical plus the difficulty read from rd.qd times Empirvalue;
        // with 5, 2 and 3 that adds 11. rd.qd must already be set by AnsStart.
        rd.EmpiricalValue += AnsConfig.ansConfig.Empiritical + (int)rd.qd.GetValue("difficulty", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase) * AnsConfig.ansConfig.Empirvalue;
        CallBehavoirMethod(5001);
    }

    /// <summary>
    /// 识别系统回调函数
    /// </summary>
    public override void AnsWrong()
    {
        // Takes one coin per wrong answer but never goes below zero, so 0 stays 0.
        ansGameData.AnsCoins = Mathf.Max(0,ansGameData.AnsCoins - 1);
        CallBehavoirMethod(5001);
        CallBehavoirMethod(3044);
    }
    /// <summary>
    /// 使用道具之后方法
    /// </summary>
    /// <param name="qindex"></param>
    public override void UserProp(int qindex)
    {
        
    }
    #endregion
    #region 方法
    /// <summary>
    /// 获得回答个数
    /// </summary>
    public override int GetAnsCount()
    {
        return ansGameData.AnsCount;
    }
    /// <summary>
    /// 获得回答分数
    /// </summary>
    public override int GetAnsCoins()
    {
        return ansGameData.AnsCoins;
    }
    protected override void InitID()
    {
        IDs.Add(1201);
        IDs.Add(1202);
        IDs.Add(1204);
        IDs.Add(1205);
        IDs.Add(1206);
    }
    /// <summary>
    /// 执行存储过程方法
    /// </summary>
    /// <param name="id">存储过程方法ID</param>
    /// <param name="BS">外部行为状态</param>
    /// <param name="data">数据</param>
    protected override void CallMethod(short id, BehaviorState BS, params object[] data)
    {
        object result = null;
        switch (id)
        {
            case 1201:
                // Adds its first argument, which must be a boxed int, to the coins and leaves
                // result null.
                int addData = (int)data[0];
                ansGameData.AnsCoins += addData;
            break;
            case 1202:
                result = GetAnsCoins();
                break;
            case 1204:
                result = GetAnsCount();
                break;
            case 1205:
                result = rd;
                break;
            case 1206:
                result = GetRightCoins();
                break;
        }
        if (BS != null)
            BS.BehaviorData = result;
    }
    #endregion
    #region 行为
    /// <summary>
    /// 初始化算法
    /// </summary>
    public override void AnsInit()
    {
        // The reward is reset before loading this match's round count (2013) and stage seconds
        // (2106); both must come back as boxed ints.
        rd.Dispose();
        BehaviorState nowqdcount = new BehaviorState();
        CallBehavoirMethod(2013, nowqdcount);//或者答题涪轮数
        BehaviorState qseconds = new BehaviorState();
        CallBehavoirMethod(2106, qseconds);//获得阶段秒数
        rd.Qdcount = (int)nowqdcount.BehaviorData;
        rd.AllTimer = (int)qseconds.BehaviorData;
        // Call 1120 receives 1 and a callback that fires call 1117 with true when invoked.
        CallBehavoirMethod(1120, null, 1, new UnityEngine.Events.UnityAction<object>((obj) =>
        {
            CallBehavoirMethod(1117, null, true);
        }));
    }
    /// <summary>
    /// 答题开始
    /// </summary>
    public override void AnsStart()
    {
        Debug.Log("开始！");
        BehaviorState bs = new BehaviorState();
        CallBehavoirMethod(2011, bs);
        rd.qd = (IData)bs.BehaviorData;
    }
    public override void AnsthisqdEnd()
    {
        BehaviorState bs = new BehaviorState();
        CallBehavoirMethod(2104, bs);
        // Accumulates each stage's time into rd.Timer across the match.
        rd.Timer += (int)bs.BehaviorData;
    }
    /// <param name="aes"></param>
    public override void AnsEnd(AnsEndState aes)
    {
        // Only Wined also fires 1121 with 1. Tied and Wined pass rd along, Failed passes nothing,
        // and None matches no case.
        switch (aes)
        {
            case AnsEndState.Failed:
                CallBehavoirMethod(5007);
                break;
            case AnsEndState.Tied:
                CallBehavoirMethod(5011, null, rd);
                break;
            case AnsEndState.Wined:
                CallBehavoirMethod(1121, null, 1);
                CallBehavoirMethod(5006, null, rd);
                break;
        }
    }
    /// <summary>
    /// 方法
    /// </summary>
    public override void m_Update()
    {

    }
    public override void Dispose()
    {

    }
    #endregion
    public override int GetRightCoins()
    {
        // CoinsPercent scaled by 10 and truncated is added to the coins; 0.5 and 8 coins give 13.
        int temp = (int)(AnsConfig.ansConfig.CoinsPercent * 10) + ansGameData.AnsCoins;
        Debug.Log("分数" + temp);
        return temp;
    }
}

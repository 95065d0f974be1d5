/*
 * Registers callbacks on the AnsSysHandle so the round advances by itself. Setup clears the reward
 * and asks for the next question. Each started question stores the data from ID 2011 and adds ID
 * 2105 to AllTimer. Each finished question adds ID 2104 to Timer before moving on or ending. Get
 * sends an ID with an empty BehaviorState and returns whatever a node wrote into it.
 */
using UnityEngine;

/// <summary>
/// 单机AR答题的请求者（CubeBaseMgr 的 IRequireInfoHandle）：RemoteRequireMgr 的本地版本，没有服务器，请求当场完成。
/// 出题后进入第一题，答对得金币和经验，本题答完进入下一题或胜利（id 5006），超时失败（id 5007）；id 1205 为本局奖励。
/// </summary>
public class LocalRequireMgr : NotUIBehavior, IRequireInfoHandle
{
    private AnsSysHandle ansSys;
    private m_Reward rd = new m_Reward(GameMgr.Instacne.tableSys.GetTable("PropT"));

    public LocalRequireMgr(AnsSysHandle ansSys)
    {
        this.ansSys = ansSys;
        ansSys.AddCallback(AnsStaus.Initqd, (obj) =>
        {
            rd.Dispose();
            rd.AllTimer = 0;
            rd.Qdcount = (int)Get(2013);
            RequireNextQD();
        });
        ansSys.AddCallback(AnsStaus.Startqd, (obj) =>
        {
            rd.qd = (IData)Get(2011);
            rd.AllTimer += (int)Get(2105);
        });
        ansSys.AddCallback(AnsStaus.Endthisqd, (obj) =>
        {
            rd.Timer += (int)Get(2104);
            if (ansSys.IsFinishAll())
                RequireEnd();
            else
                RequireNextQD();
        });
        ansSys.AddCallback(AnsStaus.TimerEnd, (obj) =>
        {
            CallBehavoirMethod(5007);
        });
        InitID();
    }

    public void RequireQDs(params object[] data)
    {
        ansSys.InitQuestion((int)Get(1110));
    }

    public void RequireStart(params object[] data)
    {
    }

    public void RequireRight(params object[] data)
    {
        // Does nothing unless the AR game is in the Answering state; data[0] must be a boxed
        // short.
        if (ARFacade.Instance.arGameState.GetAnsState() != AnsState.Answering)
            return;
        ARFacade.Instance.ResAnsCube((short)data[0]);
        CallBehavoirMethod(1101, null, (int)(AnsConfig.ansConfig.CoinsPercent * AnsConfig.ansConfig.RewardCoins));
        CallBehavoirMethod((short)ProtocolID.UserMgrUpdate_User);
        // Example: with Empiritical 10, Empirvalue 5 and difficulty 3, experience rises by 10 + 3
        // × 5 = 25.
        rd.EmpiricalValue += AnsConfig.ansConfig.Empiritical + (int)rd.qd.GetValue("difficulty") * AnsConfig.ansConfig.Empirvalue;
        ansSys.AnsRight();
    }

    public void RequirePropUse(params object[] data)
    {
    }

    public void RequireNextQD(params object[] data)
    {
        ansSys.NextQuestion(null);
    }

    public void RequireEnd(params object[] data)
    {
        ansSys.AnsCtrlHandle(AnsCtrlEnum.AnsEnd, null, true);
        // The star level comes from Timer divided by AllTimer as a float; for example, Timer 30
        // over AllTimer 60 gives 0.5.
        rd.Star = (StarState)Formula.GetStarLevel((float)rd.Timer / rd.AllTimer);
        CallBehavoirMethod(5006, null, rd);
    }

    public void Dispose()
    {
    }

    // 树上某个节点按 id 返回的数据
    private object Get(short id)
    {
        BehaviorState bs = new BehaviorState();
        CallBehavoirMethod(id, bs);
        return bs.BehaviorData;
    }

    protected override void InitID()
    {
        IDs.Add(1205);
    }

    protected override void CallMethod(short id, BehaviorState BS, params object[] data)
    {
        if (id == 1205 && BS != null)
            BS.BehaviorData = rd;
    }
}

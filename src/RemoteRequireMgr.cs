/*
 * Sends the local side's match requests to ServiceManager.Instance and publishes itself as
 * Instance. The constructor hooks the recognition system so that a timer end or the end of the
 * current question requests the match end once every question is done, and the next question
 * otherwise. CallMethod maps ids 6201 to 6206 to the request methods.
 */
using System.Collections.Generic;
using LitJson;
public class RemoteRequireMgr : NotUIBehavior, IRequireInfoHandle
{
    #region
    public static RemoteRequireMgr Instance { get; private set; }
    /// <summary>
    /// Reused for every RequireRight call, so its BehaviorData holds the last fetched total.
    /// </summary>
    private BehaviorState ansrightcoins = new BehaviorState();
    #endregion

    public RemoteRequireMgr(AnsSysHandle ansSys)
    {
        this.ansSys = ansSys;
        UnityEngine.Events.UnityAction<object> operate = (object obj) =>
        {
            if (ansSys.IsFinishAll())
            {
                RequireEnd();
            }
            else
            {
                RequireNextQD();
            }
        };
        ansSys.AddCallback(AnsStaus.TimerEnd, operate);
        ansSys.AddCallback(AnsStaus.Endthisqd, operate);
        Instance = this;
    }

    #region 请求
    public void RequireQDs(params object[] data)
    {
        BehaviorState count = new BehaviorState();
        GameMgr.Instacne.CallBehavoirMethod(1110, count);
        // The value from call 1110 both sizes the question set and sets the fly time 4950 / (98 +
        // n), so n = 1 gives 50 and n = 12 gives 45.
        ansSys.InitQuestion((int)count.BehaviorData);
        List<string> qds = (List<string>)ansSys.GetQuestion();
        double flyTimer = 4950d / (98 + (int)count.BehaviorData);
        RqQdBehaviorState rqQDBS = new RqQdBehaviorState(qds.ToArray(), flyTimer);
        string sendqds = JsonMapper.ToJson(rqQDBS);
        UnityEngine.Debug.Log("发送给服务器的数据：" + sendqds);
        ServiceManager.Instance.RequireQDs(sendqds);
    }

    public void RequireStart(params object[] data)
    {
        ServiceManager.Instance.RequireStart();
    }

    public void RequireRight(params object[] data)
    {
        // The coin total to report is fetched from GameMgr through call 1206.
        GameMgr.Instacne.CallBehavoirMethod(1206, this.ansrightcoins);
        // data[0] must be a boxed short; it is widened to int for the request.
        int qid = (short)data[0];
        int coins = (int)ansrightcoins.BehaviorData;
        ServiceManager.Instance.RequireRight(GameData.Player.id, qid, coins);
    }

    public void RequirePropUse(params object[] data)
    {

    }
    public void RequireNextQD(params object[] data)
    {
        UnityEngine.Debug.Log("请求进入下一道题");
        ServiceManager.Instance.RequireNextQD();
    }
    public void RequireEnd(params object[] data)
    {
        UnityEngine.Debug.Log("结束请求！");
        ServiceManager.Instance.RequireEnd();
    }
    public void Dispose()
    {

    }
    #endregion
    protected override void InitID()
    {
        IDs.Add(6201);
        IDs.Add(6202);
        IDs.Add(6203);
        IDs.Add(6204);
        IDs.Add(6205);
        IDs.Add(6206);
    }
    protected override void CallMethod(short id, BehaviorState BS, params object[] data)
    {
        switch (id)
        {
            case 6201:
                RequireQDs(data[0]);
                break;
            case 6202:
                RequireStart();
                break;
            case 6203:
                RequireRight(data[0]);
                break;
            case 6204:
                RequirePropUse(data[0]);
                break;
            case 6205:
                RequireNextQD(data[0]);
                break;
            case 6206:
                RequireEnd();
                break;
        }
    }

    /// <summary>
    /// Assigned once in the constructor and read by RequireQDs.
    /// </summary>
    AnsSysHandle ansSys;
}

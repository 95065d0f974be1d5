/// <summary>
/// Routes match requests either out through Singleton&lt;PhotonManager&gt;.Instance.Request or back
/// into the receive side. When iSpiP is true, the question, answer, prop, next and end requests
/// send a Request with an operation code; otherwise each calls the matching receive method, so the
/// event loops straight into RcMgr. RequireStart always loops back. Receive methods forward to
/// RcMgr, and InitUser also creates an AIMgr game object once and passes it the same data. With
/// iSpiP false, InitUser and AnsStart also drive the AI's AnsInit and AnsStart, so AnsStart needs
/// InitUser to have run.
/// </summary>
public class ServiceManager : IReceiveInfoHandle,IRequireInfoHandle
{
    public bool iSpiP;  //是否反射为真网络数据
    public static ServiceManager Instance { get; private set; }
    private RemoteAIMgr AIMgr;
    
    private IReceiveInfoHandle RcMgr;
    public ServiceManager(IReceiveInfoHandle RcMgr)
    {
        this.RcMgr = RcMgr;
        Instance = this;
    }
    #region 请求
    public void RequireQDs(params object[] data)
    {
        string qds = (string)data[0];
        if(iSpiP)
        Singleton<PhotonManager>.Instance.Request(1, 12, GameData.Player.id, qds);
        else{
          SetQuestion(qds);
        }
    }
    public void RequireStart(params object[] data)
    {
        AnsStart();
    }
    public void RequireRight(params object[] data)
    {
        int id = (int)data[0];
        int qid = (int)data[1];
        int rightnum = (int)data[2];
        if(iSpiP)
        Singleton<PhotonManager>.Instance.Request(1, 14, id, qid, rightnum);
        else{
            AnsRight(id,qid,rightnum);
        }
    }
    public void RequirePropUse(params object[] data)
    {
        int id = (int)data[0];
        if(iSpiP)
        Singleton<PhotonManager>.Instance.Request(1, 18, GameData.Player.id, id);
        else{
          PropEffect(GameData.Player.id,id);
        }
    }
    public void RequireNextQD(params object[] data)
    {
        if(iSpiP)
        Singleton<PhotonManager>.Instance.Request(1, 15, GameData.Player.id);
        else{
            AnsNext();
        }
    }
    public void RequireEnd(params object[] data)
    {
        if(iSpiP)
        Singleton<PhotonManager>.Instance.Request(1, 16, GameData.Player.id);
        else{
            AnsEnd();
        }
    }
    #endregion
    #region 接收
    public void Dispose()
    {

    }
    public void InitUser(params object[] data)
    {
        RcMgr.InitUser(data);
        if (AIMgr == null)
        {
            AIMgr = new UnityEngine.GameObject("AIMgr").AddComponent<RemoteAIMgr>();
        }
        AIMgr.Init(data);
        if(!iSpiP){
            AIMgr.AnsInit();
        }
    }
    public void SetQuestion(params object[] data)
    {
        RcMgr.SetQuestion(data);
    }
    public void AnsStart(params object[] data)
    {
        RcMgr.AnsStart(data);
        if(!iSpiP){
            AIMgr.AnsStart();
        }
    }
    public void AnsRight(params object[] data)
    {
        RcMgr.AnsRight(data);
    }
    public void AnsNext(params object[] data)
    {
        RcMgr.AnsNext(data);
    }
    public void AnsEnd(params object[] data)
    {
        RcMgr.AnsEnd(data);
    }
    public void PropEffect(params object[] data)
    {
        RcMgr.PropEffect(data);
    }
    #endregion
}

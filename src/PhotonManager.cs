/*
 * Holds the single, persistent connection to the Photon server. Awake picks the address from
 * GameData, with a fallback, connects, and keeps this object across scene loads. Update retries
 * the connection while it is down and pumps the peer so callbacks fire. Request puts the sub-code
 * under key 80 and the arguments under keys 0 upward. OnOperationResponse reads key 80 back and
 * sends the reply by operation code to the account, player or fight receiver. Status changes
 * update isConnect and are passed on to the shared listener.
 */
using System.Collections.Generic;
using UnityEngine;
using ExitGames.Client.Photon;

/// <summary>
/// Photon管理器
/// </summary>
public class PhotonManager : Singleton<PhotonManager>, IPhotonPeerListener, BaseReceiverHandle {
    /// <summary>
    /// 是否连接上Photon服务器
    /// </summary>
    public bool isConnect;

    /// <summary>
    /// PhotoReceiver reads this to decide whether a missing character is created automatically.
    /// </summary>
    public bool IsAutoRegistAndLogin = false;

    /// <summary>
    /// 服务器地址
    /// </summary>
    private string serverAddress = "203.0.113.10:5055";

    public string serverAddress1 = "192.168.12.70:5055";
    public string serverAddress2 = "203.0.113.20:5055";
    public string serverAddress3 = "203.0.113.10:5055";
    public string serverAddress4 = "127.0.0.1:5055";

    /// <summary>
    /// 应用名
    /// </summary>
    private string applicationName = "MOBA";

    #region 各模块接收者引用

    private AccountReceiver account;
    private PhotoReceiver player;
    private FindSisterFightReceiver fight;
    /// <summary>
    /// Each receiver is found on first use with FindObjectOfType and cached; while none exists,
    /// every access searches the scene again and returns null.
    /// </summary>
    public AccountReceiver Account {
        get {
            if (account == null) {
                account = FindObjectOfType<AccountReceiver>();
            }
            return account;
        }
    }

    public PhotoReceiver Player {
        get {
            if (player == null) {
                player = FindObjectOfType<PhotoReceiver>();
            }
            return player;
        }
    }

    public FindSisterFightReceiver Fight {
        get {
            if (fight == null) {
                fight = FindObjectOfType<FindSisterFightReceiver>();
            }
            return fight;
        }
    }

    #endregion

    /// <summary>
    /// Photon管理器
    /// </summary>
    private PhotonPeer peer;

    /// <summary>
    /// Never assigned, so the peer is built with the enum's default protocol.
    /// </summary>
    private ConnectionProtocol protocol;

    #region 接口实现

    public void DebugReturn(DebugLevel level, string message) {
    }

    public void OnEvent(EventData eventData) {
    }

    /// <summary>
    /// 收到服务器回复
    /// </summary>
    public void OnOperationResponse(OperationResponse response) {
        ValnoniaDebug.Log(response.ToStringFull());

        //操作码
        byte code = response.OperationCode;
        //子操作码
        byte subCode = (byte)response[80];
        // Operation codes other than 0, 1 and 4 are dropped without a reply handler.
        switch (code) {
            case 0://账号相关
                if (Account != null) {
                    Account.OnReceive(subCode, response);
                }
                break;
            case 1://角色相关
                if (Player != null) {
                    Player.OnReceive(subCode, response);
                }
                break;
            case 4:
                if (Fight != null) {
                    Fight.OnReceive(subCode, response);
                }
                break;
        }
    }

    /// <summary>
    /// 服务器寄
    /// </summary>
    public void OnStatusChanged(StatusCode statusCode) {
        // Only Connect and Disconnect change isConnect; every status is still forwarded below.
        switch (statusCode) {
            case StatusCode.Connect:
                isConnect = true;
                ValnoniaDebug.Log("connect");
                break;
            case StatusCode.Disconnect:
                PromptMgr.Instance.ShowPrompt("回到首页",2);
                ValnoniaDebug.Log("Disconnect ");
                isConnect = false;
                break;
        }
        // bppl is created in Awake, and status callbacks only fire from Service in Update, so it
        // already exists here.
        bppl.OnStatusChanged(statusCode);
    }

    #endregion

    protected override void Awake() {
        // An empty address from GameData falls back to the built-in default.
        serverAddress = GameData.FindSisterIpAndPort;
        if (string.IsNullOrEmpty(serverAddress)) {
            ValnoniaDebug.Log("认知大作战地址为空，请查看");
            serverAddress = "203.0.113.10:5055";
        }
        // base.Awake sets Instance before the peer is created and the first connection starts.
        base.Awake();
        peer = new PhotonPeer(this, protocol);
        peer.Connect(serverAddress, applicationName);
        DontDestroyOnLoad(gameObject);
        bppl = new BasePhotonPeerListener();
    }

    private void Update() {
        if (!isConnect) {
            // While not connected, Connect is called again every frame until the Connect status
            // arrives.
            peer.Connect(serverAddress, applicationName);
        }
        // Service sends queued data and runs the listener callbacks on the main thread; without it
        // no reply or status change is ever handled.
        peer.Service();
    }

    private void OnApplicationQuit() {
        peer.Disconnect();
    }

    /// <summary>
    /// 断开连接
    /// </summary>
    public void Disconnect() {
        peer.Disconnect();
    }

    /// <summary>
    /// 请求方法
    /// </summary>
    /// <param name="code">操作码</param>
    /// <param name="SubCode">子操作码</param>
    /// <param name="parameters">参数列表</param>
    public void Request(byte code, byte SubCode, params object[] parameters) {
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        //子操作码存在80位置
        dict[80] = SubCode;
        // Argument keys run from 0, so a call with 81 or more arguments would write key 80 and
        // replace the sub-code.
        for (int i = 0; i < parameters.Length; i++) {
            dict[(byte)i] = parameters[i];
        }
        // The true flag sends the operation reliably.
        peer.OpCustom(code, dict, true);
    }

    /// <summary>
    /// Listeners are kept by bppl, which receives every status change from OnStatusChanged.
    /// </summary>
    public void AddReceiver(IPhotonPeerListener re) {
        bppl.AddReceiver(re);
    }

    public void DelReceiver(IPhotonPeerListener re) {
        bppl.DelReceiver(re);
    }
    #region Photon 接收者管理相关
    //Photon接收者管理类
    private BasePhotonPeerListener bppl;

    #endregion

}

/*
 * Tracks server connection and account sign-in state from login responses relayed by
 * AccountReceiver and from peer status changes relayed by PhotonManager. A login reply of -1 calls
 * AutoLogin, which sets isAuto and disconnects. The Disconnect status then marks the account
 * signed out. On the next Connect status, if isAuto is set and the account is signed out, the
 * account moves to Operating and GlobalUIManager is asked to log in. A successful login clears
 * isAuto.
 */
using UnityEngine;
using ExitGames.Client.Photon;

public class ConnectState : MonoBehaviour,IReceiver,IPhotonPeerListener 
{
    public static ConnectState Instance;
    public ConnectStateEnum ServiceState;
    public ConnectStateEnum AccountState;

    private bool isAuto = false;
    void Awake()
    {
        AccountState = ConnectStateEnum.SignOut;
        ServiceState = ConnectStateEnum.None;
        Application.runInBackground = true;//让游戏挂着后台一直运行
        Instance = this;
    }

    void Start()
    {
        // Done in Start rather than Awake so AccountReceiver.Instance, which is set in that
        // component's Awake, is already available.
        AccountReceiver.Instance.AddReceiver(this);
        PhotonManager.Instance.AddReceiver(this);
    }
    #region IReceiver

    public void OnReceive(byte subCode, OperationResponse response)
    {
        switch (subCode)
        {
            case OpCode.Login:
                if (response.ReturnCode == 0)
                {
                    AccountState = ConnectStateEnum.SignIn;
                    isAuto = false;
                }
                else if (response.ReturnCode == -1)
                {
                    AutoLogin();
                }
                break;
        }
    }
    #endregion

    void OnDestroy()
    {
        AccountReceiver.Instance.DelReceiver(this);
        PhotonManager.Instance.DelReceiver(this);
    }

    #region Photon
    public void DebugReturn(DebugLevel level, string message)
    {
    }

    public void OnEvent(EventData eventData)
    {
    }

    public void OnOperationResponse(OperationResponse operationResponse)
    {
    }

    public void OnStatusChanged(StatusCode statusCode)
    {
        switch (statusCode)
        {
            case StatusCode.Connect:
                ServiceState = ConnectStateEnum.Connect;
                if (AccountState != ConnectStateEnum.Operating && isAuto && AccountState == ConnectStateEnum.SignOut)
                {
                    // Operating is not SignOut, so a further Connect arriving before the login
                    // reply cannot start a second auto-login.
                    AccountState = ConnectStateEnum.Operating;
                    GlobalUIManager.Instance.AutoLogin();
                }
                break;
            case StatusCode.Disconnect:
                ServiceState = ConnectStateEnum.DisConnect;
                AccountState = ConnectStateEnum.SignOut;
                break;
        }
    }
    #endregion

    public void AutoLogin()
    {
        isAuto = true;
        PhotonManager.Instance.Disconnect();
    }
}

/*
 * Receives account-area server responses. OnReceive first forwards each response to the receivers
 * registered through BaseReceiver. It then reacts to login and register results by showing the
 * server's message and updating the AccountView.
 */
using UnityEngine;
using ExitGames.Client.Photon;

public class AccountReceiver : BaseReceiver {
    public static AccountReceiver Instance { get; private set; }
    void Awake()
    {
        // The last instance to wake is the one kept; ConnectState registers itself through this
        // property in its Start.
        Instance = this;      
    }

    [SerializeField]
    private AccountView view;
    public GameObject panelMain;

    public override void OnReceive(byte subCode, OperationResponse response)
    {
        base.OnReceive(subCode, response); 
        switch (subCode)
        {
            case OpCode.Login:
                onLogin(response.ReturnCode, response.DebugMessage);
                break;
            case OpCode.Register:
                onRegister(response.ReturnCode, response.DebugMessage);
                break;
            default:
                break;
        }
    }

    private void onLogin(short retCode, string mess)
    {
        switch (retCode)
        {
            case 0: //登录成功
                PromptMgr.Instance.Show(mess,2);
                break;
            // For an unknown account, the login inputs are cleared and this receiver's own
            // GameObject is deactivated.
            case -1: //无此账号
                PromptMgr.Instance.Show(mess, 2);
                view.ResetLoginInput();
                this.gameObject.SetActive(false);
                break;
            case -2: //密码错误
                PromptMgr.Instance.Show(mess, 2);
                view.ResetLoginInput();
                break;
            default:
                break;
        }
    }

    private void onRegister(short retCode, string mess)
    {
        switch (retCode)
        {
            case 0: //注册成功
                PromptMgr.Instance.Show(mess, 2);
                view.autoLogin();
                break;
            // An existing account is handled like a fresh registration: both results go on to
            // autoLogin, which sends a request only when auto-login is enabled.
            case -1: //有此账号
                PromptMgr.Instance.Show(mess, 2);
                view.autoLogin();
                break;
            default:
                break;
        }
    }
}

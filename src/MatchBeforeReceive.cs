/*
 * Watches player and account responses and the Photon connection status while the matching screen
 * exists, and runs an automatic recovery sequence. Awake registers three handlers and OnDestroy
 * removes them. OnEnable and OnDisable gate only the two response handlers through IsActive;
 * OnStatusChanged always runs. LineState moves between Offline, Operating and Online. isAuto marks
 * a sequence started automatically, so the completion of operation 19 or of an account request
 * retries player subcode 0.
 */
using UnityEngine;
using ExitGames.Client.Photon;

public class MatchBeforeReceive : MonoBehaviour
{
    private bool isAuto;
   
    public ConnectStateEnum LineState = ConnectStateEnum.Offline;

    private bool IsActive;

    private ReceiverHandle PlayerReHandle;
    private ReceiverHandle AccountReHandle;
    private PhotonPeerListenerHandle PPLHandle;

    public void OnPlayerReceive(byte subCode, OperationResponse response)
    {
        if (IsActive)
        {
            switch (subCode)
            {
                case 0:
                    PromptMgr.Instance.ShowPrompt("请求获取信息", 3);
                    // A -1 result starts recovery once. A signed-in account requests operation 19
                    // for the player id, and a signed-out one runs AutoLogin. The Operating check
                    // keeps a repeated failure from restarting it.
                    if (response.ReturnCode == -1)
                        if(LineState!= ConnectStateEnum.Operating)
                        {
                            isAuto = true;
                            LineState = ConnectStateEnum.Operating;
                            if (ConnectState.Instance.AccountState == ConnectStateEnum.SignIn)
                                Singleton<PhotonManager>.Instance.Request(1, 19, new object[] { GameData.Player.id });
                            if (ConnectState.Instance.AccountState == ConnectStateEnum.SignOut)
                                ConnectState.Instance.AutoLogin();
                        }

                    // Success ends the sequence, and clearing isAuto keeps later 19 or account
                    // responses from re-requesting subcode 0.
                    if(response.ReturnCode==0)
                    {
                        isAuto = false;
                        LineState = ConnectStateEnum.Online;
                    }

                    break;
                case 2:
                    PromptMgr.Instance.ShowPrompt("上线成功", 3);
                    break;
                case 19:
                    PromptMgr.Instance.ShowPrompt("下线成功", 2); 
                    // Only an automatic sequence follows a finished operation 19 with a fresh
                    // subcode 0 request on code 1.
                    if (isAuto)
                        Singleton<PhotonManager>.Instance.Request(1, 0);
                    break;
            }
        }
    }

    public void OnAccountReceive(byte subCode, OperationResponse response)
    {
        if (IsActive)
        {
            switch (subCode)
            {
                case 0:
                    // A successful account subcode 0 response retries player subcode 0, but only
                    // while isAuto is set.
                    if (response.ReturnCode == 0)
                    {
                        if(isAuto)
                        Singleton<PhotonManager>.Instance.Request(1, 0);
                    }
                    break;
            }
        }
    }


    /// <summary>
    /// Handlers are registered here rather than in OnEnable, so they stay attached while the object
    /// is disabled, and IsActive makes the response handlers ignore traffic then.
    /// </summary>
    void Awake()
    {
        PlayerReHandle = new ReceiverHandle(OnPlayerReceive);
        AccountReHandle = new ReceiverHandle(OnAccountReceive);
        PPLHandle = new PhotonPeerListenerHandle(OnStatusChanged);
        PhotoReceiver.Instance.AddReceiver(PlayerReHandle);
        AccountReceiver.Instance.AddReceiver(AccountReHandle);
        Singleton<PhotonManager>.Instance.AddReceiver(PPLHandle);
        Debug.Log("进入开始匹配界面！");
    }

    void OnEnable()
    {
        IsActive = true;
    }

    void OnDisable()
    {
        IsActive = false;
    }

    void OnDestroy()
    {
        PhotoReceiver.Instance.DelReceiver(PlayerReHandle);
        AccountReceiver.Instance.DelReceiver(AccountReHandle);
        Singleton<PhotonManager>.Instance.DelReceiver(PPLHandle);
    }

    public void OnStatusChanged(StatusCode statusCode)
    {
        if (statusCode == StatusCode.Disconnect)
        {
            PromptMgr.Instance.ShowPrompt("断线", 2);
            // A disconnect during Operating leaves state alone so the running sequence is not
            // reset; otherwise the line goes Offline and the next recovery is marked automatic.
            if (LineState != ConnectStateEnum.Operating)
            {
                LineState = ConnectStateEnum.Offline;
                isAuto = true;
            }
        }
        // Only a connect from Offline triggers AutoLogin, and moving to Operating makes repeated
        // Connect statuses do nothing.
        if (statusCode == StatusCode.Connect)
            if (LineState == ConnectStateEnum.Offline)
            {
                LineState = ConnectStateEnum.Operating;
                ConnectState.Instance.AutoLogin();
            }
    }
}

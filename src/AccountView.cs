/*
 * Holds the NGUI input fields for the register and login forms and turns them into account
 * requests sent through PhotonManager. Manual clicks and the auto paths share OnRegisterClick and
 * OnEnterClick. The auto paths first copy GameData's auto credentials into the fields. They run
 * only when both GameData.isAutoLogion and PhotonManager's IsAutoRegistAndLogin are set.
 */
using UnityEngine;
using MobaCommon;
using MobaCommon.Config;
using MobaCommon.Dto;
using LitJson;

public class AccountView : MonoBehaviour {
    public GameObject panelLogin;
    public GameObject PanelSignUp;

    [Header("注册模块")]
    [SerializeField]
    private UIInput inAcc4Register;
    [SerializeField]
    private UIInput inPwd4Register;
    [SerializeField]
    private UIInput inPwd4Repeat;

    [Header("登录模块")]
    [SerializeField]
    private UIInput inAcc4Login;
    [SerializeField]
    private UIInput inPwd4Login;

    [SerializeField]
    private UIButton btnEnter;

    public void PlayClickAudio()
    {
       
    }

    public void autoRegister()
    {
        
        if (GameData.isAutoLogion && PhotonManager.Instance.IsAutoRegistAndLogin)
        {
            inAcc4Register.value = GameData.autoAccount;
            inPwd4Register.value = GameData.autoPassword;
            inPwd4Repeat.value = GameData.autoPassword;
            OnRegisterClick();

            // Logged even when OnRegisterClick rejected the input and sent nothing.
            Debug.Log("自动注册到服务器 :账号：" + inAcc4Register.value);
        }


    }

    public void autoLogin()
    {
        if (GameData.isAutoLogion && PhotonManager.Instance.IsAutoRegistAndLogin)
        {
            inAcc4Login.value = GameData.autoAccount;
            inPwd4Login.value = GameData.autoPassword;
            OnEnterClick();

            Debug.Log("自动登录到服务器 :账号：" + inAcc4Login.value);
        }
    }




    /// <summary>
    /// Clears only the register form; AccountReceiver clears the login form through ResetLoginInput
    /// after a failed login.
    /// </summary>
    public void OnResetPanel()
    {
        inAcc4Register.text = string.Empty;
        inPwd4Register.text = string.Empty;
        inPwd4Repeat.text = string.Empty;
    }


    public void OnRegisterClick()
    {
        // Empty fields or a mismatched repeat return silently, with no prompt and no request.
        if (string.IsNullOrEmpty(inAcc4Register.text) || string.IsNullOrEmpty(inPwd4Register.text) || !inPwd4Register.text.Equals(inPwd4Repeat.text))
        {
            return;
        }

        string account = inAcc4Register.text;
        string password = inPwd4Register.text;
        // Register sends account and password as two separate parameters, whereas login sends a
        // single JSON string.
        PhotonManager.Instance.Request(AreaCode.Account, OpCode.Register, new object[] { account, password });
    }

    public void OnEnterClick()
    {
        if (string.IsNullOrEmpty(inAcc4Login.text) || string.IsNullOrEmpty(inPwd4Login.text))
        {
            return;
        }

        AccountDto accountDto = new AccountDto
        {
            Account = inAcc4Login.text,
            Password = inPwd4Login.text,
        };
        // The AccountDto is serialized with LitJson, so the whole credential pair travels as one
        // string parameter.
        PhotonManager.Instance.Request(AreaCode.Account, OpCode.Login, new object[] { JsonMapper.ToJson(accountDto) });
    }

    public void ResetLoginInput()
    {
        inAcc4Login.text = string.Empty;
        inPwd4Login.text = string.Empty;
    }
}

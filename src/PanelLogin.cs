/*
 * Login form panel. Awake finds its buttons and inputs and wires their clicks, and OnEnable
 * refills the inputs from GameData's saved local credentials. A login click hands the typed values
 * to UserLogin.Login together with this panel's own callbacks. On success, the user labels are
 * refreshed and FormScale swaps back to the User panel.
 */
using UnityEngine;



public class PanelLogin : MonoBehaviour
{
    private GameObject ReturnBtn;
    private GameObject SignUpBtn;
    private GameObject SignInBtn;

    private UIInput inputAccount;
    private UIInput inputPassword;


    private void Awake()
    {
        ReturnBtn = GameUtility.FindDeepChild(gameObject, "ReturnBtn").gameObject;
        SignUpBtn = GameUtility.FindDeepChild(gameObject, "SignUpBtn").gameObject;
        SignInBtn = GameUtility.FindDeepChild(gameObject, "SignInBtn").gameObject;

        inputAccount = GameUtility.FindDeepChild<UIInput>(gameObject, "bg/labelAccount/account");
        inputPassword = GameUtility.FindDeepChild<UIInput>(gameObject, "bg/labelPwd/password");

        UIEventListener.Get(ReturnBtn).onClick = backClick;
        UIEventListener.Get(SignUpBtn).onClick = (go) => 
        {
            FormScale.Instance.OpenForm(UserLogin.Instance.PanelSignUp.transform);
            FormScale.Instance.CloseForm(this.gameObject.transform);
        };
        UIEventListener.Get(SignInBtn).onClick = loginClick;
    }

    private void OnEnable()
    {
        // Runs on every enable, so reopening the panel replaces whatever was typed with the saved
        // credentials.
        inputAccount.value = GameData.localAccount;
        inputPassword.value = GameData.localPwd;
    }



    private void Start()
    {
        if (!string.IsNullOrEmpty(GameData.localAccount) && !string.IsNullOrEmpty(GameData.localPwd))
        {
            inputAccount.value = GameData.localAccount;
            inputPassword.value = GameData.localPwd;
        }


    }

    private void backClick(GameObject go)
    {



        FormScale.Instance.OpenForm(UserLogin.Instance.User.transform);
        FormScale.Instance.CloseForm(this.gameObject.transform);
    }

    private void autoLogin()
    {
        if (GameData.isAutoLogion && !string.IsNullOrEmpty(GameData.localAccount) && !string.IsNullOrEmpty(GameData.localPwd))
        {
            inputAccount.value = GameData.localAccount;
            inputPassword.value = GameData.localPwd;
            loginClick(this.gameObject);
        }
    }

    private void loginClick(GameObject go)
    {
        Login();


    }

    private void Login()
    {
        // Both callbacks are non-null, so UserLogin uses them instead of its defaults; because the
        // fail handler is empty, a failed login from here shows no prompt.
        UserLogin.Instance.Login(inputAccount.value, inputPassword.value, LoginFailHandle, LoginSuccessHandle);
    }

    private void LoginFailHandle()
    {

    }

    private void LoginSuccessHandle()
    {
        UserLogin.Instance.InitUser();
        // null is passed because backClick does not use its argument.
        backClick(null);
    }



}

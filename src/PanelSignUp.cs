/*
 * Registration form panel. It validates the account, password and repeat, then creates the user
 * through BmobMgr's Bmob client. On a successful sign-up it logs in at once with the same
 * credentials. Each failed check shows a two-second prompt and stops, and a server-side failure
 * shows the parsed error for 3.5 seconds. After login succeeds, the user labels are refreshed and
 * FormScale swaps this panel for the User panel.
 */
using UnityEngine;

public class PanelSignUp : MonoBehaviour
{
    private GameObject ReturnBtn;
    private GameObject SignUpBtn;



    private UIInput inputAccount;
    private UIInput inputPassword;
    private UIInput inputRepeat;

    private void Awake()
    {
        ReturnBtn = GameUtility.FindDeepChild(gameObject, "ReturnBtn").gameObject;
        SignUpBtn = GameUtility.FindDeepChild(gameObject, "SignUpBtn").gameObject;


        inputAccount = GameUtility.FindDeepChild<UIInput>(gameObject, "labelAccount/account");
        inputPassword = GameUtility.FindDeepChild<UIInput>(gameObject, "labelPwd/password");
        inputRepeat = GameUtility.FindDeepChild<UIInput>(gameObject, "labelRepeadPwd/repeadPwd");



    }

    private void Start()
    {
        // Return goes back to the login form.
        UIEventListener.Get(ReturnBtn).onClick = (go) =>
        {
            FormScale.Instance.OpenForm(UserLogin.Instance.PanelLogin.transform);
            FormScale.Instance.CloseForm(this.gameObject.transform);


        };

        UIEventListener.Get(SignUpBtn).onClick = (go) => 
        {
            this.gameObject.SetActive(false);
            UserLogin.Instance.User.SetActive(true);
        };

        // Assigned after the lambda above, so this is the handler SignUpBtn keeps: a click runs
        // validation and then registration.
        UIEventListener.Get(SignUpBtn).onClick = registClick;


    }

    private void registClick(GameObject go)
    {

        Debug.Log("registClick");
        Debug.Log("inputAccount " + inputAccount.value);
        if (string.IsNullOrEmpty(inputAccount.value))
        {
            Debug.Log("注册的用户名不能为空！");
            PromptMgr.Instance.ShowPrompt("注册的用户名不能为空！", 2);
            return;
        }


        // Length limits are inclusive, 4 to 16 characters: "abc" is rejected, while "abcd" or a
        // 16-character password passes.
        if (string.IsNullOrEmpty(inputPassword.value) || inputPassword.value.Length<4 || inputPassword.value.Length >16)
        {
            PromptMgr.Instance.ShowPrompt("注册的密码不合法！", 2);
            Debug.Log("注册的密码不合法！");
            return;
        }
   
        // Checked only after the password itself passed, so this message appears only for a valid
        // password with an empty or different repeat.
        if (string.IsNullOrEmpty(inputRepeat.value) || inputRepeat.value != inputPassword.value)
        {
            PromptMgr.Instance.ShowPrompt("请确保两次输入的密码一致！", 2);
            Debug.Log("请确保两次输入的密码一致！");
            return;
        }


        regist();
    }

    private void registFailHandle()
    {
        
    }

    private void RegistSuccessHandle()
    {

    }

    void regist()
    {
        BmobUserData user = new BmobUserData();
        user.username = inputAccount.value;
        user.password = inputPassword.value;

        user.init("guest", 0, 0, 0, 0, 1);

        BmobMgr.Instance.bmobUnity.Signup<BmobUserData>(user, (resp, exception) =>
        {
            if (exception == null)//注册成功
            {
                print("注册成功 ");
                // Reads the form values when the callback runs, and passes this panel's handlers
                // so UserLogin's defaults are not used.
                UserLogin.Instance.Login(inputAccount.value, inputPassword.value, LoginFailHandle, LoginSuccessHandle);

            }
            else//注册失败
            {
                // BmobMgr parses both the error text and the code out of the exception message;
                // only the text is shown to the player.
                string error = BmobMgr.Instance.getError(exception.Message);
                int errorCode = BmobMgr.Instance.getErrorCode(exception.Message);
                print("注册失败, 失败原因为： " + error + "  " + errorCode);
                PromptMgr.Instance.ShowPrompt("注册失败, 失败原因为：" + error, 3.5f);
            }
        });

    }


    private void LoginFailHandle()
    {
        PromptMgr.Instance.ShowPrompt("登录失败", 2);
    }

    private void LoginSuccessHandle()
    {
        UserLogin.Instance.InitUser();
        FormScale.Instance.OpenForm(UserLogin.Instance.User.transform);
        FormScale.Instance.CloseForm(this.gameObject.transform);

    }




}

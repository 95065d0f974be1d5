/*
 * Singleton controller for the User info panel and the login and sign-up panels under it. Awake
 * finds all of them by child path and wires the buttons that open the login form. Start hides both
 * forms and, when GameData.isAutoLogion is set, registers the stored auto account. Whether
 * registration succeeds or fails, a login with the remembered credentials follows, so an already
 * existing account still signs in. A successful login copies BmobMgr's user data into the labels.
 */
using UnityEngine;
using System;
using cn.bmob.io;
using cn.bmob.response;
using cn.bmob.http;

public class UserLogin : MonoBehaviour
{


    private static UserLogin instance;

    public static UserLogin Instance
    {
        get { return instance; }
    }
    


    /// <summary>
    /// Public, but overwritten in Awake with the children found by path.
    /// </summary>
    public GameObject User;
    public GameObject PanelLogin;
    public GameObject PanelSignUp;

    private GameObject returnBtnAccount;

    /// <summary>
    /// This field hides the inherited Object.name, so inside this class name means the label, not
    /// the GameObject's name.
    /// </summary>
    private UILabel name;
    private UILabel exp;
    private UILabel grade;
    private UILabel coin;

    private GameObject InputAccBtn;

    /// <summary>
    /// Kept between the register request and its callbacks so the follow-up login uses the same
    /// credentials.
    /// </summary>
    private string registAccount;
    private string registPassword;


    private void Awake()
    {
        instance = this;


        User = GameUtility.FindDeepChild(gameObject, "anchor_topLeft/User").gameObject;
        PanelLogin = GameUtility.FindDeepChild(gameObject, "PanelLogin").gameObject;
        PanelSignUp = GameUtility.FindDeepChild(gameObject, "PanelSignUp").gameObject;

        InputAccBtn = GameUtility.FindDeepChild(gameObject, "User/InputAccBtn").gameObject;


        name = GameUtility.FindDeepChild<UILabel>(gameObject, "anchor_topLeft/User/name");
        exp = GameUtility.FindDeepChild<UILabel>(gameObject, "anchor_topLeft/User/expPanel/exp");
        grade = GameUtility.FindDeepChild<UILabel>(gameObject, "anchor_topLeft/User/gradePanel/grade");
        coin = GameUtility.FindDeepChild<UILabel>(gameObject, "anchor_topLeft/User/coinPanel/coin");


        returnBtnAccount = GameUtility.FindDeepChild(gameObject, "PanelSignUp/ReturnBtn").gameObject;

        UIEventListener.Get(returnBtnAccount).onClick += AccountBack;

        UIEventListener.Get(InputAccBtn).onClick = (go) => 
        {
            FormScale.Instance.OpenForm(this.PanelLogin.transform);
            FormScale.Instance.CloseForm(this.User.transform);


        };
    }



    public void AccountBack(GameObject go)
    {
        FormScale.Instance.OpenForm(this.PanelLogin.transform);
        FormScale.Instance.CloseForm(this.PanelSignUp.transform);

    }

    void Start()
    {
        // Both forms start hidden until InputAccBtn opens the login form.
        this.PanelLogin.SetActive(false);
        this.PanelSignUp.SetActive(false);
        
        autoLogin();

    }

    void autoLogin()
    {
        if (GameData.isAutoLogion)
        {
            registAccount = GameData.autoAccount;
            registPassword = GameData.autoPassword;
            BmobMgr.Instance.UserRegist(GameData.autoAccount, GameData.autoPassword, RegistFailHandel, RegistSucessHandle);
        }
    }

    public void Regist(string userName, string pwd)
    {
        registAccount = userName;
        registPassword = pwd;
        BmobMgr.Instance.UserRegist(userName, pwd, RegistFailHandel, RegistSucessHandle);
    }

    /// <summary>
    /// A failed registration is treated as an existing account, and the code logs in with the same
    /// credentials anyway.
    /// </summary>
    private void RegistFailHandel()
    {
        Debug.Log(" RegisFail");
        BmobMgr.Instance.UserLogin(registAccount, registPassword, LoginFailHandle, LoginSuccessHandle);

    }

    public void Login(string userName, string pwd, Action loginFail = null, Action loginSuccess = null)
    {
        // Both callbacks must be given to override the defaults; if only one is passed,
        // LoginFailHandle and LoginSuccessHandle are used for both.
        if (loginFail == null || loginSuccess == null)
        {
            BmobMgr.Instance.UserLogin(userName, pwd, LoginFailHandle, LoginSuccessHandle);
        }
        else
        {
            BmobMgr.Instance.UserLogin(userName, pwd, loginFail, loginSuccess);
        }
    }

    private void RegistSucessHandle()
    {
        Debug.Log(" RegistSucess");
        BmobMgr.Instance.UserLogin(registAccount, registPassword, LoginFailHandle, LoginSuccessHandle);
    }

    private void LoginFailHandle()
    {
        PromptMgr.Instance.ShowPrompt("登录失败", 2);

    }

    private void LoginSuccessHandle()
    {
        InitUser();
    }

    public void InitUser()
    {
        // username is always copied, but exp, grade and coin only when non-null, so a missing
        // value leaves that label's previous text.
        name.text = BmobMgr.Instance.userData.username;
        if (BmobMgr.Instance.userData.exp != null)
        {
            exp.text = BmobMgr.Instance.userData.exp.ToString();
        }
        if (BmobMgr.Instance.userData.grade != null)
        {
            grade.text = BmobMgr.Instance.userData.grade.ToString();
        }
        if (BmobMgr.Instance.userData.coin != null)
        {
            coin.text = BmobMgr.Instance.userData.coin.ToString();
        }
    }

}

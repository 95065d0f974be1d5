using UnityEngine;
using System.Collections;
using System.Net.Security;//控制证书的类
using iBoxDB.LocalServer;
using System.Security.Cryptography;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using System.IO;

public class WeixinLogin : MonoBehaviour
{
    string[] m_hiscores;                                         //排行榜
    public UILabel[] m_text;
    public UILabel m_warningtext;
    public UnityEngine.UI.Toggle m_agreetoggle;
    public GameObject m_warningObj;
    public GameObject m_progress;
    private UserData userdata;
    private string message;

    private WWW www;
    private Texture2D newTexture;
    private string filePath;
    private string savePath;
    public UITexture m_tex;
    public Texture2D head;
    public UILabel m_headingName;
    private string nameString;
    public GameObject information;
    public GameObject loginObject;

    //Login
    public UILabel m_username;
    public UILabel m_password;

    private bool isSameName;

    public UISprite m_sex;
    public GameObject m_print;

    protected string m_name = string.Empty;
    protected string m_score = string.Empty;

    void Start()
    {
        //微信头像
        filePath = "file:///" + Application.persistentDataPath + "/heading.jpg";//文件路径
        savePath = Application.persistentDataPath + "/heading.jpg";//保存在本地的路径
        m_hiscores = new string[20];
        userdata = new UserData();

        if (m_tex != null)
        { 
                if (File.Exists(savePath))
                {
                    StartCoroutine("LoadWWW");
                }
                else
                {
                    m_tex.mainTexture = head;
                    ValnoniaDebug.Log("heading is no exists!");
                }
            
        }
    }

    void Update()
    {
    }
   
    public bool IsEmail(string str_Email)
    {
        return System.Text.RegularExpressions.Regex.IsMatch(str_Email, "^([\\w-\\.]+)@((\\[[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.)|(([\\w-]+\\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\\]?)$");
  }
    public bool IsPasswLength(string str_Length)
    {
        return System.Text.RegularExpressions.Regex.IsMatch(str_Length, @"^\d{6,18}$");
    }
    public bool IsPassword(string str_password)
    {
        return System.Text.RegularExpressions.Regex.IsMatch(str_password, "[A-Za-z]+[0-9]");
    }
    private bool CheckString(string input)
    {
        return System.Text.RegularExpressions.Regex.IsMatch(input, "^[a-zA-Z_][A-Za-z0-9_]*$");
    }
    //验证手机号码，输入长度不对，或者开头不是1的都被认为无效的手机号码  
    public bool IsHandset(string str_handset)
    {
        return System.Text.RegularExpressions.Regex.IsMatch(str_handset, @"^1[3-9]\d{9}$");
    }
    public void Registered()
    {
        StartCoroutine(IsSameUsername(m_text[0].text));
    }

    /// <summary>
    /// 检查用户名
    /// </summary>
    /// <param name="username">用户名名字</param>
    /// <returns></returns>
    IEnumerator IsSameUsername(string username)
    {
        WWWForm form = new WWWForm();
        form.AddField("username", username);

        WWW www = new WWW(Config.LOGINPATH + "CheckLogin.php", form);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError(www.error);
            ErrorWork ew;
            ew.messsage = "失败！";
            ew.ea = ErrorAction.no;
            EventListener.dispatchEvent("ERROR_MESSAGE", ew);
        }
        else
        {
            string a = www.text;
            ValnoniaDebug.Log(www.text);

            //反序列化
            Dictionary<string, object> hiscoreData = MiniJSON2.Json.Deserialize(www.text) as Dictionary<string, object>;
            if (hiscoreData == null)
            {
                ValnoniaDebug.Log("failed");
                isSameName = false;
            }
            else
            {
                ValnoniaDebug.Log(hiscoreData.Count);
                if (hiscoreData.Count > 0)
                {
                    isSameName = true;
                    message = "该用户名已经存在!";
                    CloseWainig(true);
                }
                else
                {
                    isSameName = false;
                }
            }
        }
    }

    /// <summary>
    /// 检查用户名
    /// </summary>
    /// <param name="username">用户名名字</param>
    /// <returns></returns>
    IEnumerator IsSameUsername2(string username)
    {
        WWWForm form = new WWWForm();
        form.AddField("username", username);

        WWW www = new WWW(Config.LOGINPATH + "CheckLogin.php", form);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            string a = www.text;
            ValnoniaDebug.Log(www.text + " !!!!!!!!!!!!!");

            //反序列化
            Dictionary<string, object> hiscoreData = MiniJSON2.Json.Deserialize(www.text) as Dictionary<string, object>;
            if (hiscoreData == null)
            {
                ValnoniaDebug.Log("zhuce failed!!!");
                isSameName = false;
                //id自加判断
                message = string.Empty;
                int num = InforPHP.ScreenShotNumber++;


                bool _isEmail = IsEmail(m_text[3].text);

                if (m_text[0].text == string.Empty || m_text[1].text == string.Empty || m_text[3].text == string.Empty)
                {
                    message += "用户名，密码，邮箱,不能为空";
                    m_warningObj.SetActive(true);
                    m_warningtext.text = message;
                }
                else if (!_isEmail)
                {
                    message += "错误的邮箱格式";
                    m_warningObj.SetActive(true);
                    m_warningtext.text = message;
                }
                else
                {


                    ValnoniaDebug.Log(SystemInfo.deviceUniqueIdentifier + "_" + num.ToString());
                    userdata.id = SystemInfo.deviceUniqueIdentifier + "_" + num.ToString();
                    userdata.username = m_text[0].text;
                    userdata.weixinname = string.Empty;
                    userdata.weixinid = string.Empty;
                    userdata.photoimage = string.Empty;
                    userdata.password = m_text[1].text;
                    userdata.tel = m_text[2].text;
                    userdata.email = m_text[3].text;
                    userdata.address = string.Empty;
                    userdata.description = string.Empty;
                    userdata.scores = "0";
                    if (m_sex.alpha > 0.5f)
                    {
                        userdata.sex = "man";
                    }
                    else
                    {
                        userdata.sex = "woman";
                    }
                    userdata.country = string.Empty;
                    userdata.city = string.Empty;
                    userdata.province = string.Empty;
                    StartCoroutine(UploadScore());
                }
            }
            else
            {
                ValnoniaDebug.Log(hiscoreData.Count);
                if (hiscoreData.Count > 0)
                {
                    isSameName = true;
                    message = "该用户名已经存在!";
                    m_warningObj.SetActive(true);
                    m_warningtext.text = message;
                    ValnoniaDebug.Log("该用户名已经存在");
                }
                else
                {
                    isSameName = false;
                    //id自加判断
                    message = string.Empty;
                    int num = InforPHP.ScreenShotNumber++;



                    bool _isEmail = IsEmail(m_text[3].text);

                    if (m_text[0].text == string.Empty || m_text[1].text == string.Empty || m_text[3].text == string.Empty)
                    {
                        message += "用户名，密码，邮箱,不能为空";
                        m_warningObj.SetActive(true);
                        m_warningtext.text = message;
                    }
                    else if (!_isEmail)
                    {
                        message += "错误的邮箱格式";
                        m_warningObj.SetActive(true);
                        m_warningtext.text = message;
                    }
                    else
                    {


                        ValnoniaDebug.Log(SystemInfo.deviceUniqueIdentifier + "_" + num.ToString());
                        userdata.id = SystemInfo.deviceUniqueIdentifier + "_" + num.ToString();
                        userdata.username = m_text[0].text;
                        userdata.weixinname = string.Empty;
                        userdata.weixinid = string.Empty;
                        userdata.photoimage = string.Empty;
                        userdata.password = m_text[1].text;
                        userdata.tel = m_text[2].text;
                        userdata.email = m_text[3].text;
                        userdata.address = string.Empty;
                        userdata.description = string.Empty;
                        userdata.scores = "0";
                        if (m_sex.alpha > 0.5f)
                        {
                            userdata.sex = "man";
                        }
                        else
                        {
                            userdata.sex = "woman";
                        }
                        userdata.country = string.Empty;
                        userdata.city = string.Empty;
                        userdata.province = string.Empty;
                        StartCoroutine(UploadScore());
                    }
                }
            }
        }
    }

    /// <summary>
    /// 获取用户名记录分数
    /// </summary>
    /// <returns></returns>
    bool GetUserInforValue()
    {
        StartCoroutine(IsSameUsername(m_text[0].text));

        if (!isSameName)
        {
            ValnoniaDebug.Log("getuserinforvalue!!!!!!");
            //id自加判断
            message = string.Empty;
            int num = InforPHP.ScreenShotNumber++;
            if (m_text[0].text == string.Empty || m_text[1].text == string.Empty || m_text[3].text == string.Empty)
            {
                message += "用户名，密码，邮箱,不能为空";
                return false;
            }
            bool _isEmail = IsEmail(m_text[3].text);
            if (!_isEmail)
            {
                message += "错误的邮箱格式";
                return false;
            }

            ValnoniaDebug.Log(SystemInfo.deviceUniqueIdentifier + "_" + num.ToString());
            userdata.id = SystemInfo.deviceUniqueIdentifier + "_" + num.ToString();
            userdata.username = m_text[0].text;
            userdata.weixinname = string.Empty;
            userdata.weixinid = string.Empty;
            userdata.photoimage = string.Empty;
            userdata.password = m_text[1].text;
            userdata.tel = m_text[2].text;
            userdata.email = m_text[3].text;
            userdata.address = string.Empty;
            userdata.description = string.Empty;
            userdata.scores = "0";
            if (m_sex.alpha > 0.5f)
            {
                userdata.sex = "man";
            }
            else
            {
                userdata.sex = "woman";
            }
            userdata.country = string.Empty;
            userdata.city = string.Empty;
            userdata.province = string.Empty;
            return true;
        }

        return false;


    }

    /// <summary>
    /// 关闭警告提示
    /// </summary>
    public void CloseWainig(bool b)
    {
        m_warningObj.SetActive(b);
    }
    /// <summary>
    /// 上传用户信息
    /// </summary>
    public void InsertUserInfor()
    {
        StartCoroutine(InsertUserInforAfterCheck());
    }

    private IEnumerator InsertUserInforAfterCheck()
    {
        yield return StartCoroutine(IsSameUsername(m_text[0].text));
        if (!(CheckValue()))
        {
            m_warningtext.text = message;
            CloseWainig(true);
            yield break;
        }
        StartCoroutine(UploadScore());
    }

    public void InsertUserInfor2()
    {
        StartCoroutine(IsSameUsername2(m_text[0].text));
    }
    /// <summary>
    /// 更新排行榜
    /// </summary>
    public void UpdateValueFromMySQL()
    {
        StartCoroutine(DownloadScores(m_name, m_score));
    }
    /// <summary>
    /// 用户名登录
    /// </summary>
    public void CheckUserFromMySQL()
    {
        StartCoroutine(CheckUserName(shareShouquan.GetUserData().unionid, string.Empty));
    }


    private bool CheckValue()
    {
        if (!(GetUserInforValue()))
        {
            return false;
        }
        return true;

    }
    /// <summary>
    /// 上传数据库
    /// </summary>
    IEnumerator UploadScore()
    {
        Debug.Log("shang chuang shuju!");

        WWWForm form = new WWWForm();
        form.AddField("id", userdata.id);
        form.AddField("username", userdata.username);
        form.AddField("weixinid", userdata.weixinid);
        form.AddField("weixinname", userdata.weixinname);
        form.AddField("photoimage", userdata.photoimage);
        form.AddField("password", userdata.password);
        form.AddField("tel", userdata.tel);
        form.AddField("email", userdata.email);
        form.AddField("address", userdata.address);
        form.AddField("description", userdata.description);
        form.AddField("scores", userdata.scores);
        form.AddField("sex", userdata.sex);
        form.AddField("country", userdata.country);
        form.AddField("city", userdata.city);
        form.AddField("province", userdata.province);

        WWW www = new WWW(Config.LOGINPATH + "UploadScore.php", form);
        yield return www;
        ValnoniaDebug.Log(userdata.id);
        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            ValnoniaDebug.Log(www.text);
            if (www.text.Contains("successfully"))
            {
                ValnoniaDebug.Log("succed");
                information.SetActive(false);


                SucceedUnLock();
            }
            else
            {
                ValnoniaDebug.Log("failed~~~");
                m_warningtext.text = "注册失败，请重新注册";
                CloseWainig(true);
            }
        }
    }


    IEnumerator CheckUserName(string weixinid, string password)
    {
        ValnoniaDebug.Log(weixinid + " id :pwd" + password);

        WWWForm form = new WWWForm();
        form.AddField("weixinid", weixinid);


        WWW www = new WWW(Config.LOGINPATH + "DownloadScore.php", form);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            string a = www.text;
            ValnoniaDebug.Log(www.text);

            //反序列化
            Dictionary<string, object> hiscoreData = MiniJSON2.Json.Deserialize(www.text) as Dictionary<string, object>;
            if (hiscoreData == null)
            {
                ValnoniaDebug.Log("weixin failed!!!");
                m_progress.SetActive(false);
            }
            else
            {
                ValnoniaDebug.Log(hiscoreData.Count);
                if (hiscoreData.Count > 0)
                {
                    m_progress.SetActive(false);
                    ValnoniaDebug.Log("succed");
                    information.SetActive(false);
                    loginObject.SetActive(false);
                    //登陆成功无需提示
                    //只做成功后解锁
                    SucceedUnLock();
                }
                else
                {
                    ValnoniaDebug.Log("failed");
                    m_progress.SetActive(false);

                }
            }
        }
    }

    //登陆检查
    public void CheakLoginInformation()
    {
        string username = string.Empty;
        string password = string.Empty;
        if (m_username != null)
        {
            username = m_username.text;
        }
        if (m_password != null)
        {
            password = m_password.text;
        }
        StartCoroutine(CheckUserNameLogin(username, password));
    }

    IEnumerator CheckUserNameLogin(string username, string password)
    {
        ValnoniaDebug.Log(username + " id");

        WWWForm form = new WWWForm();
        form.AddField("username", username);


        form.AddField("password", password);


        WWW www = new WWW(Config.LOGINPATH + "CheckLogin.php", form);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            string a = www.text;
            ValnoniaDebug.Log(www.text);

            //反序列化
            Dictionary<string, object> hiscoreData = MiniJSON2.Json.Deserialize(www.text) as Dictionary<string, object>;
            string mysqlPassword = null;
            if (hiscoreData == null)
            {
                ValnoniaDebug.Log("failed");
                m_progress.SetActive(false);
                m_warningtext.text = "用户名或密码错误";
                CloseWainig(true);
            }
            else
            {
                foreach (object child in hiscoreData.Values)
                {
                    UserData data = new UserData();
                    MiniJSON2.Json.ToObject(data, child);
                    mysqlPassword = data.password;
                    break;
                }
                ValnoniaDebug.Log(username + " : password checked");
                if (!string.IsNullOrEmpty(mysqlPassword) && string.Equals(password, mysqlPassword, StringComparison.Ordinal))
                {
                    ValnoniaDebug.Log("succed");
                    loginObject.SetActive(false);
                    //登陆成功无需提示
                    //只做成功后解锁
                    SucceedUnLock();
                }
                else
                {
                    ValnoniaDebug.Log("failed");
                    m_warningtext.text = "用户名或密码错误";
                    CloseWainig(true);
                }
            }
        }
    }

    IEnumerator DownloadScores(string name, string score)
    {
        WWW www = new WWW(Config.LOGINPATH + "DownloadScores.php");
        yield return www;
        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            ValnoniaDebug.Log(www.text);

            Dictionary<string, object> topgaueData = MiniJSON2.Json.Deserialize(www.text) as Dictionary<string, object>;
            if (topgaueData == null)
            {
                ValnoniaDebug.Log("failed");
                yield break;
            }
            int i = 0;
            foreach (object child in topgaueData.Values)
            {
                UserData data = new UserData();
                MiniJSON2.Json.ToObject(data, child);
                ValnoniaDebug.Log(data.username + ":" + data.scores);
                m_hiscores[i] = data.username + ":" + data.scores;
                i++;
            }
        }
    }
    public static int ScreenShotNumber
    {
        get { return PlayerPrefs.GetInt("id"); }
        set { PlayerPrefs.SetInt("id", value); }
    }

    public void SucceedUnLock()
    {
        ValnoniaDebug.Log("********succeed unlocked the app");
        PlayerPrefs.SetInt("lock", 1);
        if (m_print != null)
        {
            m_print.SetActive(true);
        }
    }
    /// <summary>
    /// 设置头像
    /// </summary>
    public void SetHeadingImage()
    {
        StartCoroutine("GetImage");
    }

    IEnumerator GetImage()
    {
        string url = shareShouquan.GetUserData().headimgurl;
        PlayerPrefs.SetString("headingName", shareShouquan.GetUserData().nickname);//保存名字到玩家数据
        www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError(www.error);
            yield break;
        }
        newTexture = www.texture;
        byte[] pngData = newTexture.EncodeToPNG();
        File.WriteAllBytes(savePath, pngData);
        StartCoroutine("LoadWWW");//首先读取图片  
    }

    IEnumerator LoadWWW()
    {
        WWW www = new WWW(filePath);
        yield return www;
        if (www.error == null)
        {
            if (m_tex != null)
            {
                m_tex.mainTexture = www.texture;
            }
            if (m_headingName != null)
            {
                if (PlayerPrefs.HasKey("headingName"))
                {
                    m_headingName.text = PlayerPrefs.GetString("headingName");//名字
                }
            }
        }
        else
        {
            ValnoniaDebug.Log(www.error);
        }
    }
}

/*
 * Validates a sign-up form and talks to server scripts under Config.LOGINPATH. UploadInfor runs
 * the checks in GetUserInforValue and shows the first failure message in the warning panel.
 * Otherwise it starts a coroutine that posts the user fields and treats a reply without
 * "successfully" as a failed sign-up. Other coroutines post a name and password to test whether
 * the name is taken, or fetch a JSON object of users. Start has to run before any check, since it
 * creates the UserData the checks fill.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Text.RegularExpressions;

/// <summary>
/// Plain record of a user's fields, all kept as strings; DownloadScores fills one per JSON entry
/// through MiniJSON2.
/// </summary>
public class UserData {
    public string id;
    public string username;
    public string weixinid;
    public string weixinname;
    public string photoimage;
	public string password;
	public string tel;
	public string email;
	public string address;
	public string description;
	public string scores;
	public string sex;
	public string country;
	public string city;
	public string province;
}

public class InforPHP : MonoBehaviour {


    private string[] m_hiscores;

    /// <summary>
    /// Form fields by index: 0 user name, 1 password, 2 confirmation, 4 phone, 5 email, 6 address,
    /// 7 description; field 3 is only checked for being non-empty. At least eight fields are
    /// needed.
    /// </summary>
    public InputField[] m_text;

    public Text m_warningtext;

    public GameObject m_warningObj;

    private UserData userdata;

    private string message;

	// Use this for initialization
	void Start () {
 
        m_hiscores = new string[20];
        userdata = new UserData();
	}

    protected string m_name = string.Empty;
    protected string m_score = string.Empty;

	// Update is called once per frame
	void Update () {
	
	}

    public bool IsEmail(string str_Email)
    {
        return Regex.IsMatch(str_Email, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
    }

    public bool IsPasswLength(string str_Length)
    {
        // The whole string has to be 6 to 18 digits, so "123456" passes and "abc123" fails.
        return Regex.IsMatch(str_Length, @"^\d{6,18}$");
    }

    public bool IsPassword(string str_password)
    {
        // Matches anywhere a run of letters followed directly by a digit, such as "ab1" inside
        // "xab1".
        return Regex.IsMatch(str_password, @"[A-Za-z]+[0-9]");
    }

    private bool CheckString(string input)  
    {
        // Has to start with a letter or underscore, then letters, digits or underscores: "_tom2"
        // passes and "2tom" fails.
        return Regex.IsMatch(input, @"^[a-zA-Z_][A-Za-z0-9_]*$");
    }
   
   
    public bool IsHandset(string str_handset)
    {
        // For example, "13812345678" matches: the leading 1, then the 3, then nine digits.
        return Regex.IsMatch(str_handset, @"^1[3-9]\d{9}$");
    }

    /// <summary>
    /// Runs the checks in order and stops at the first failure, leaving its text in message; only
    /// when all pass are email, address and description copied into userdata. Together the two
    /// password checks accept only 6 to 18 digits.
    /// </summary>
    private bool GetUserInforValue()
    {
        message = string.Empty;

        // Post-increments the stored counter: if PlayerPrefs holds 4, num is 4 and 5 is saved, and
        // a missing key reads as 0. This happens on every check, including ones that fail.
        int num = ScreenShotNumber++;

        // The confirmation in field 2 is not tested for emptiness here but has to equal field 1
        // below.
        if (m_text[0].text.Length <= 0 || m_text[1].text.Length <= 0 || m_text[3].text.Length <= 0 || m_text[4].text.Length <= 0 || m_text[5].text.Length <= 0)
        {
            message +="带*项为必填项，不能为空";
            return false;
        }

        bool checkstring = CheckString(m_text[0].text);
        if(!checkstring)
        {
            message += "用户名中必须以字符开头";
            return false;
        }


        if (!String.Equals(m_text[1].text,m_text[2].text))
        {
            message += "密码与确认密码不相同，请重新输入";
            return false;
        }
        bool ispassword = IsPassword(m_text[1].text);
        if(ispassword)
        {
            message+="密码中不能包含非数字、字母及下划线的字符";
            return false;
        }
        bool ispassLength = IsPasswLength(m_text[1].text);
        if(!ispassLength)
        {
            message+="密码长度为6-18个字符字符";
            return false;
        }

        bool ishandset = IsHandset(m_text[4].text);
        if(!ishandset)
        {
            message+="错误的手机号码格式";
            return false;
        }

        bool email = IsEmail(m_text[5].text);
        if(!email)
        {
            message+="错误的邮箱格式";
            return false;
        }
     
        ValnoniaDebug.Log(SystemInfo.deviceUniqueIdentifier + "_" + num.ToString());  
        userdata.id = SystemInfo.deviceUniqueIdentifier + "_" + num;
        userdata.username = m_text[0].text;
        userdata.password = m_text[1].text;
        userdata.tel = m_text[4].text;
    	userdata.email = m_text[5].text;
    	userdata.address = m_text[6].text;
    	userdata.description = m_text[7].text;
       
         return true;
    }

    public void CloseWainig(bool b)
    {
        m_warningObj.SetActive(b);
    }

    /// <summary>
    /// Entry point for submitting the form; on failure the message goes to the warning panel and
    /// nothing is sent.
    /// </summary>
    public void UploadInfor()
    {  
        if (!CheckValue())
        {
            m_warningtext.text = message;
            CloseWainig(true);
            return;
        }

        StartCoroutine(UploadScore(m_name,m_score));
    }

    public void UpdateValueFromMySQL()
    {
        StartCoroutine(DownloadScores(m_name,m_score));
    }

    private bool CheckValue()
    {
        if (!GetUserInforValue())
            return false;

        return true;
    }

    /// <summary>
    /// Posts the userdata fields; a network error is only logged, while a reply without
    /// "successfully" shows a sign-up failed warning.
    /// </summary>
    private IEnumerator UploadScore(string name,string score)
    {

        WWWForm form = new WWWForm();
     
        form.AddField("id",userdata.id);
        form.AddField("username", userdata.username);
        form.AddField("password", userdata.password);
        form.AddField("tel",userdata.tel);
        form.AddField("email",userdata.email);
        form.AddField("address",userdata.address);
        form.AddField("description",userdata.description);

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
            }
            else
            {
                ValnoniaDebug.Log("failed");
                m_warningtext.text = "注册失败，请重新注册";
                CloseWainig(true);
            }
        }
    }

    /// <summary>
    /// Posts name and password; an empty JSON object in reply means the name is free, and any
    /// entries show a name-exists warning.
    /// </summary>
    private IEnumerator CheckUserName(string name,string password)
    {
        WWWForm form = new WWWForm();

        form.AddField("name", name);
        form.AddField("password", password);

        WWW www = new WWW(Config.LOGINPATH + "DownloadScore.php", form);
        yield return www;

        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            string result = www.text;
            ValnoniaDebug.Log(www.text);
            Dictionary<string, object> data = MiniJSON2.Json.Deserialize(www.text) as Dictionary<string, object>;
            if (data == null)
                yield break;
            if (data.Count <= 0)
            {
                ValnoniaDebug.Log("succed");
            }
            else
            {
                ValnoniaDebug.Log("failed");
                m_warningtext.text = "用户名已存在";
                CloseWainig(true);
            }
        }
    }


    /// <summary>
    /// Fetches all users as one JSON object and converts each value into a new UserData, counting
    /// them in i.
    /// </summary>
    private IEnumerator DownloadScores(string name, string score)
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
            Dictionary<string, object> data = MiniJSON2.Json.Deserialize(www.text) as Dictionary<string, object>;
            if (data == null)
            {
                ValnoniaDebug.Log("failed");
                yield break;
            }
            int i = 0;
            foreach (object value in data.Values)
            {
                UserData player = new UserData();
                MiniJSON2.Json.ToObject(player, value);
                i++;
            }
        }
    }

    /// <summary>
    /// Backed by the PlayerPrefs int key "id", so the value persists between sessions.
    /// </summary>
    public static int ScreenShotNumber
    {
        get { return PlayerPrefs.GetInt("id"); }
        set { PlayerPrefs.SetInt("id", value); }
    }
}

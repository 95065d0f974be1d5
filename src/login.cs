using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;



public class login : MonoBehaviour {
    public Text m_name;
    public InputField m_pasword;
    public Text m_warning;
    public GameObject m_warningObj;
    // Use this for initialization
    void Start () {
	
	}
	
	public void Checklogin()
    {
        StartCoroutine(DownloadScores(m_name.text, m_pasword.text));
    }

    // Update is called once per frame
    void Update () {

    }
    IEnumerator DownloadScores(string name,string password)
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
            var st = www.text;
            
            Dictionary<string,object> dict = MiniJSON2.Json.Deserialize(www.text) as Dictionary<string,object>;
            int i = 0;
            string testpassword = null;
            if (dict != null)
            foreach (object o in dict.Values)
            {
                UserData ud = new UserData();
                MiniJSON2.Json.ToObject(ud, o);
                testpassword = ud.password;
                break;
            }
            if (password == testpassword)
            {
                ValnoniaDebug.Log("succed");
            }
            else
            {
                ValnoniaDebug.Log("failed");
                m_warning.text = "用户名或密码错误";
                CloseWainig(true);
            }
            
        }
        www.Dispose();
    }

    public void CloseWainig(bool b)
    {
        m_warningObj.SetActive(b);
    }
}

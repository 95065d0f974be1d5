using cn.sharesdk.unity3d;
using System.IO;
using LitJson;
using UnityEngine;
using System.Collections;

public class Demo : MonoBehaviour
{
    private int reqID;
    public GUISkin demoSkin;
    public ShareSDK ssdk;

    private static string imagepath;
    private static string urlpath = "http://www.bearapp.example/2.png";

    public GameObject failedObj;
    public UILabel error;
    public GameObject m_progress;
    public GameObject m_login;

    void Start()
    {
        ssdk = gameObject.GetComponent<ShareSDK>();

        ssdk.authHandler = AuthResultHandler;
        ssdk.shareHandler = ShareResultHandler;
        ssdk.showUserHandler = GetUserInfoResultHandler;
        ssdk.getFriendsHandler = GetFriendsResultHandler;
        ssdk.followFriendHandler = FollowFriendResultHandler;
    }

    public bool IsClientValid()
    {
        if (ssdk.IsClientValid(PlatformType.WechatPlatform))
        {
            ValnoniaDebug.Log("存在微信客户端");
            return true;
        }
        else
        {
            ValnoniaDebug.Log("没有微信客户端");
            return false;
        }

    }

    void Update()
    {

    }

    public static void SetImagePath(string path)
    {
        imagepath = path;
    }

    public static void SetUrl(string path)
    {
        if (path.Length <= 0)
        {
            urlpath = "http://www.bearapp.example/2.png";
            return;
        }

        urlpath = path;
    }

    public void ShareWeixinZonePNG()
    {
        Hashtable content = new Hashtable();
        content["content"] = "欢迎使用我们的小熊比利app";


        if (File.Exists(imagepath))
        {
            content["image"] = imagepath;
        }
        else
        {
            ValnoniaDebug.Log("分享失败，找不到拍摄的照片");
            content["image"] = "http://www.bearapp.example/2.png";
        }
        content["title"] = "小熊比利";
        content["description"] = "圈圈书是基于AR增强现实的百科学习app，是宝宝学习娱乐的好工具！";
        content["url"] = urlpath;
        content["type"] = "2"; //图片类型
        content["siteUrl"] = "http://www.bearapp.example/index.html";
        content["site"] = "小熊比利";
        ssdk.ShareContent(reqID, PlatformType.WeChatMoments, content);
    }

    public void ShareWeixinFriendPNG()
    {
        Hashtable content = new Hashtable();
        content["content"] = "欢迎使用我们的小熊比利app";


        if (File.Exists(imagepath))
        {
            content["image"] = imagepath;
        }
        else
        {
            ValnoniaDebug.Log("分享失败，找不到拍摄的照片");
            content["image"] = "http://www.bearapp.example/2.png";
        }
        content["title"] = "小熊比利";
        content["description"] = "圈圈书是基于AR增强现实的百科学习app，是宝宝学习娱乐的好工具！";
        content["url"] = urlpath;
        content["type"] = "2"; //图片类型
        content["siteUrl"] = "http://www.bearapp.example/index.html";
        content["site"] = "小熊比利";
        ssdk.ShareContent(reqID, PlatformType.WeChat, content);
    }

    public void ShareWeixinQQPNG()
    {
        Hashtable content = new Hashtable();
        content["content"] = "欢迎使用我们的小熊比利app";
        if (File.Exists(imagepath))
        {
            content["image"] = imagepath;
        }
        else
        {
            ValnoniaDebug.Log("分享失败，找不到拍摄的照片");
            content["image"] = "http://www.bearapp.example/2.png";
        }
        content["title"] = "小熊比利";
        content["description"] = "小熊比利是基于AR增强现实的百科学习app，是宝宝学习娱乐的好工具！";
        content["url"] = urlpath;
        content["type"] = "2"; //图片类型
        content["siteUrl"] = "http://www.bearapp.example/index.html";
        content["site"] = "小熊比利";
        ssdk.ShareContent(reqID, PlatformType.QQ, content);
    }

    public void ShareWeixinSinaPNG()
    {
        Hashtable content = new Hashtable();
        content["content"] = "欢迎使用我们的小熊比利app";


        if (File.Exists(imagepath))
        {
            content["image"] = imagepath;
        }
        else
        {
            ValnoniaDebug.Log("分享失败，找不到拍摄的照片");
            content["image"] = "http://www.bearapp.example/2.png";
        }
        content["title"] = "小熊比利";
        content["description"] = "小熊比利是基于AR增强现实的百科学习app，是宝宝学习娱乐的好工具！";
        content["url"] = urlpath;
        content["type"] = "8";
        content["siteUrl"] = "http://www.bearapp.example/index.html";
        content["site"] = "小熊比利";
        ssdk.ShareContent(reqID, PlatformType.SinaWeibo, content);
    }


    public void GetUserInfor()
    {
        ValnoniaDebug.Log("GetUserInfor");
        m_progress.SetActive(true);
        ssdk.GetUserInfo(reqID, PlatformType.WeChat);

    }
    void AuthResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            ValnoniaDebug.Log("authorize success !");
        }
        else if (state == ResponseState.Fail)
        {
            ValnoniaDebug.Log("fail! error code = " + result["error_code"] +
                "; error msg = " + result["error_msg"]);

            error.text = "分享失败，请检查网络并稍后再试";
            failedObj.SetActive(true);

        }
        else if (state == ResponseState.Cancel)
        {
            ValnoniaDebug.Log("cancel !");
        }
    }

    void GetUserInfoResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {

            ValnoniaDebug.Log("get user info result :");
            ValnoniaDebug.Log(MiniJSON.jsonEncode(result));
            string str = MiniJSON.jsonEncode(result);
            JsonData output = JsonMapper.ToObject(str);
            // The signed-in WeChat user's fields, by name, become the app's user data.
            WeiXinUserData user = new WeiXinUserData();
            foreach (System.Reflection.FieldInfo field in typeof(WeiXinUserData).GetFields())
                if (output.Keys.Contains(field.Name)) field.SetValue(user, output[field.Name].ToString());
            shareShouquan.SetUserData(user);
            m_progress.SetActive(false);
        }
        else if (state == ResponseState.Fail)
        {
            ValnoniaDebug.Log("fail! error code = " + result["error_code"] +
                "; error msg = " + result["error_msg"]);

            error.text = "分享失败，" + result["error_code"] + result["error_msg"];
            failedObj.SetActive(true);
            m_progress.SetActive(false);
        }
        else if (state == ResponseState.Cancel)
        {

            m_progress.SetActive(false);
            ValnoniaDebug.Log("cancel !");
        }
    }

    public void SucceedUnLock()
    {
        Debug.Log("********succeed unlocked the app");
        PlayerPrefs.SetInt("lock", 1);
        if (m_login != null)
        {
            m_login.SetActive(false);
        }
    }
    void ShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            ValnoniaDebug.Log("share successfully - share result :");
            ValnoniaDebug.Log(MiniJSON.jsonEncode(result));
        }
        else if (state == ResponseState.Fail)
        {
            ValnoniaDebug.Log("fail! error code = " + result["error_code"] +
                "; error msg = " + result["error_msg"]);
            error.text = "分享失败，" + result["error_code"] + result["error_msg"];
            failedObj.SetActive(true);
        }
        else if (state == ResponseState.Cancel)
        {
            ValnoniaDebug.Log("cancel !");
        }
    }

    void GetFriendsResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            ValnoniaDebug.Log("get friend list result :");
            ValnoniaDebug.Log(MiniJSON.jsonEncode(result));
        }
        else if (state == ResponseState.Fail)
        {
            ValnoniaDebug.Log("fail! error code = " + result["error_code"] +
                "; error msg = " + result["error_msg"]);
            error.text = "分享失败，" + result["error_code"] + result["error_msg"];
            failedObj.SetActive(true);
        }
        else if (state == ResponseState.Cancel)
        {
            ValnoniaDebug.Log("cancel !");
        }
    }

    void FollowFriendResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            ValnoniaDebug.Log("Follow friend successfully !");
        }
        else if (state == ResponseState.Fail)
        {
            ValnoniaDebug.Log("fail! error code = " + result["error_code"] +
                "; error msg = " + result["error_msg"]);
            error.text = "分享失败，" + result["error_code"] + result["error_msg"];
            failedObj.SetActive(true);
        }
        else if (state == ResponseState.Cancel)
        {
            ValnoniaDebug.Log("cancel !");
        }
    }
}

using UnityEngine;
using System.Collections;
using System.IO;
public class ShotCameraNGUI : MonoBehaviour {
    public GameObject m_mainUI;
    public GameObject m_PhotoUICamera;
    
    public UnityEngine.UI.Text m_PhotoCameraText;
    public GameObject m_obj;
    public UITexture m_tex;
    private Camera camera;
    public GameObject m_sharepanel;
    public GameObject image;
    public GameObject slider;

    public Demo m_demo;
    public UISlider m_slider;

    public GameObject failedObj;
    public UILabel error;

    private Texture2D tex;
    
    private WWW www;
    public GameObject bottomMask;

    private bool m_IsImageUpload = false;
    private BoxBlurShaderCtrl m_boxblur;

    public GameObject shot_button, close_button, share;
    public GameObject wechat_sharebutton, wechatZone_sharebutton;
    
    void Start()
    {
        
        if (bottomMask != null)
        {
            bottomMask.SetActive(true);
        }
        if (m_mainUI != null)
        {
            m_mainUI.SetActive(true);
        }
        if (m_PhotoUICamera != null)
        {
          m_PhotoUICamera.SetActive(false);
        }
        m_obj.SetActive(false);
        camera = GameObject.Find("Camera").GetComponent<Camera>();
        m_boxblur = camera.GetComponent<BoxBlurShaderCtrl>();
        UIEventListener.Get(shot_button).onClick = shot;
        UIEventListener.Get(close_button).onClick = close;
        UIEventListener.Get(wechat_sharebutton).onClick = WeixinShareFriend;
        UIEventListener.Get(wechatZone_sharebutton).onClick = WeixinShareZone;
        UIEventListener.Get(share).onClick = ShowShare;
        

    }
    void Update()
    {

    }
    
    public void shot(GameObject button)
    {
        string goName = "AR";
        m_IsImageUpload = false;
        if (bottomMask != null)
        {
            bottomMask.SetActive(false);
        }
        if (m_mainUI != null)
        {
           m_mainUI.SetActive(false);

        }
       if (m_PhotoUICamera != null)
        {
            m_PhotoUICamera.SetActive(true);
        }
        string Date = System.DateTime.Now.ToString("dd-MM-yy");
        ValnoniaDebug.Log("shot camera");
        StartCoroutine(UpdateScreenShot(camera, goName, Date));
    }
    public void close(GameObject button)
    {
        m_obj.SetActive(false);
        m_IsImageUpload = false;
        m_boxblur.enabled = false;
    }

    private void savefinishedaction()
    {
        ValnoniaDebug.Log("finished saved");
        StartCoroutine(waitforendshot());
    }
    IEnumerator waitforendshot()
    {
        yield return new WaitForSeconds(1f);
    }
    IEnumerator UpdateScreenShot(Camera camera,string filename, string date)
    {
        yield return new WaitForEndOfFrame();//这个是必须要加的，这行代码作用：等到GUI绘制完毕一瞬间，不加会导致截取的为空白

        ScreenshotManager.ScreenShotNumber++;
        string ScreenshotFilename = filename+"_" + ScreenshotManager.ScreenShotNumber + "_" +date+".jpg";//设置截图文件名字
        ValnoniaDebug.Log("Save screenshot " + ScreenshotFilename);

        if (Application.platform == RuntimePlatform.Android)
        {
            string androidPath = Application.persistentDataPath + "/" + ScreenshotFilename;//截图保存路径字符串
            ShowShotImageNGUI(androidPath);
          }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            string androidPath = Application.persistentDataPath + "/" + ScreenshotFilename;//截图保存路径字符串
            ShowShotImageNGUI(androidPath);
        }
        else
        {
            string windowPnath = "D:/" + ScreenshotFilename;
            if(Application.platform == RuntimePlatform.OSXEditor)
            {
                windowPnath = Application.dataPath + ScreenshotFilename;
            }
            ShowShotImageNGUI(windowPnath);

        }
        yield return 0;
    }
    void ShowShotImageNGUI(string Path)
    {

        if (Application.platform == RuntimePlatform.Android)
        {
            StartCoroutine(ScreenshotManager.Save(Path,"Misabex",false));
            tex = ScreenshotManager.CaptureCamera(Path);
            ValnoniaDebug.Log("tex");
            Demo.SetImagePath(Path);
            StartCoroutine(UpdateNGUI(tex));
            ValnoniaDebug.Log("up");
            ValnoniaDebug.Log("over");
        }
        else
        {
            StartCoroutine(ScreenshotManager.Save(Path, "Misabex" , false));
            tex = ScreenshotManager.CaptureCamera(Path);
            Demo.SetImagePath(Path);
            StartCoroutine(UpdateNGUI(tex));
        }
    }
    IEnumerator UpdateNGUI(Texture2D tex)
    {
        yield return new WaitForSeconds(0f);
       
        if (bottomMask != null)
        {
            bottomMask.SetActive(true);
        }
        if (m_mainUI != null)
        {
            m_mainUI.SetActive(true);
        }
        if (m_PhotoUICamera != null)
        {
            m_PhotoUICamera.SetActive(false);
        }
        
        m_obj.SetActive(true);
        m_tex.mainTexture = tex;
        m_boxblur.enabled = true;
    }
    public void StartShare()
    {
        m_sharepanel.SetActive(true);
        image.SetActive(true);
    }
   
    public void WeixinShare(int n)
    {
        if (!this.m_IsImageUpload)
        {
            image.SetActive(false);
            slider.SetActive(true);
            UpLoadPhp(n);
        }else if (n == 0)
        {
            m_demo.ShareWeixinFriendPNG();
        }
        else
        {
            m_demo.ShareWeixinZonePNG();
        }
    }
    public void WeixinShareZone(GameObject button)
    {
        if (!m_IsImageUpload)
        {
            image.SetActive(false);
            slider.SetActive(true);
            UpLoadPhp(1);
        }
        else
        {
            m_demo.ShareWeixinZonePNG();
        }
        m_obj.SetActive(false);
        m_sharepanel.SetActive(false);
        m_boxblur.enabled = false;
    }
    public void WeixinShareFriend(GameObject button)
    {
        if (!m_IsImageUpload)
        {
            image.SetActive(false);
            slider.SetActive(true);
            UpLoadPhp(0);
        }
        else
        {
            m_demo.ShareWeixinFriendPNG();
        }
        m_obj.SetActive(false);
        m_sharepanel.SetActive(false);
        m_boxblur.enabled = false;
    }
    public void ShowShare(GameObject button)
    {
        m_sharepanel.SetActive(true);
    }
    void UpLoadPhp( int n)
    {
        StartCoroutine(UploadTexture(tex, n));
    }
    IEnumerator UploadTexture(Texture2D tex,int n)
    {
        ValnoniaDebug.Log("开始上传照片");
        byte[] bytes = tex.EncodeToJPG();
        yield return new WaitForEndOfFrame();
        string name = SystemInfo.deviceUniqueIdentifier + "_" + ScreenshotManager.ScreenShotNumber;
        ValnoniaDebug.Log(name);
        WWWForm form = new WWWForm();
        form.AddField("Name", name);
        form.AddBinaryData("post", bytes);

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            www = new WWW(Config.IOSWEB_URL, form);
        }
        else
        {
            www = new WWW(Config.WEB_URL, form);
        }

        ValnoniaDebug.Log(www.isDone);
        StartCoroutine(PostData(www,name,n));
       
    }
    IEnumerator PostData(WWW www,string name,int n)
    {
        int displayProgress = 0;
        int toProgress = 0;
     
        toProgress =  100;
        while (displayProgress < toProgress)
        {
            ++displayProgress;
            m_slider.value = displayProgress/100f;
            yield return new WaitForEndOfFrame();
        }
        yield return www;
        slider.SetActive(false);
        image.SetActive(true);
        m_sharepanel.SetActive(false);
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ValnoniaDebug.Log(Config.IOSIMAGEPATH + name + ".html");
        }else
        {
            ValnoniaDebug.Log(Config.IMAGEPATH + name + ".html");
        }

        if (www.error == null)
        {
            ValnoniaDebug.Log("upload  success");
            
            m_IsImageUpload = true;
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Demo.SetUrl(Config.IOSIMAGEPATH + name + ".html");
            }else
            {
                Demo.SetUrl(Config.IMAGEPATH + name + ".html");
            }

            if (n == 0)
            {
                m_demo.ShareWeixinFriendPNG();
            }
            else
            {
                m_demo.ShareWeixinZonePNG();
            }
           
        }
        else
        {
            error.text = "照片上传失败，请检查网络连接，并重新上传";
            failedObj.SetActive(true);
            ValnoniaDebug.Log(www.error);
        }
        www.Dispose();

    }
    IEnumerator SetSprite(string filepath)
    {
        while (true)
        {
            if (!File.Exists(filepath))
            {

                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                break;
            }
        }
        string path = "file:///" + filepath;
        WWW www = new WWW(path);
        yield return www;
        if (www.error != null)
        {
            ValnoniaDebug.Log(www.error);
            yield return null;
        }
        else
        {
            ValnoniaDebug.Log(www.texture.name);
            if (bottomMask != null)
            {
                bottomMask.SetActive(true);
            }
            if (m_mainUI != null)
            {
                m_mainUI.SetActive(true);
            }
            if (m_PhotoUICamera != null)
            {
                m_PhotoUICamera.SetActive(false);
            }

            m_obj.SetActive(true);
            m_tex.mainTexture = www.texture;
        }
    }
}

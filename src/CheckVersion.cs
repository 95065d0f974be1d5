/* 检查本地版本文件
 */

using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Net;

/// <summary>
/// Gates game startup on a privacy agreement, an app-version check against the server and an
/// asset-version check, then hands control to initgame.Startload. Awake restores the saved asset
/// version, Start shows the agreement panel until the user has agreed, and Update starts the check
/// once ConfigFile.EnterApp turns true. LoadWWW reads the server's app version; on an error or a
/// value of 10 or less it falls through to ReadJsonManager, which fills
/// UIManager.instance.jsonList, compares asset versions and either starts loading or launches one
/// download thread per JSON file. Update then polls that shared list through isUpateJson until
/// every file reports completion.
/// </summary>
public class checkversion : MonoBehaviour
{
    [SerializeField] private UILabel m_text;
    /// <summary>
    /// Update prompt panel, shown by LoadWWW when the server reports a newer client version and
    /// hidden again by loadnexttime.
    /// </summary>
    [SerializeField] private GameObject objcheckversion;
    public GameObject rootUI, progress;
    public InitGame initgame;
    /// <summary>
    /// Highest client version seen so far; it starts at 0, so the first reply above 10 always shows
    /// the prompt. OpenUrl writes it to the version pref.
    /// </summary>
    private int versionID = 0;
    /// <summary>
    /// Stays 0 when no version was saved, so any nonzero server asset version forces the JSON
    /// download.
    /// </summary>
    private float localAssetVersion = 0;
    private float serverAssetVersion = 0;
    private UISlider m_UISlider;
    public UILabel text, size;
    /// <summary>
    /// Set true only when downloads start; Update clears it before calling Startload, so the
    /// hand-off happens once.
    /// </summary>
    private bool isUpateJson = false;
    private float jsonSize = 0;

    public static string LOGINPATH = ConfigFile.ServerUrl("http://www.example-studio.example/");   

    string version = "version";
    string updatetip = "updatetip";
    /// <summary>
    /// Filled from the third field of the server reply; OpenUrl replaces it with a fixed address
    /// when it lacks "//".
    /// </summary>
    string url = string.Empty;
	/// <summary>
	/// One-shot latch so the startup branch in Update runs only on the first frame where EnterApp
	/// is true.
	/// </summary>
	private bool _enterApp = true;
    public GameObject UpdateServer;

    void Awake()
    {
		// Debug logging is on only in the Windows editor.
		if(Application.platform == RuntimePlatform.WindowsEditor) ValnoniaDebug.EnableDebug = true; else ValnoniaDebug.EnableDebug = false;
		
		if(Application.platform == RuntimePlatform.Android)  ValnoniaDebug.EnableDebug = false;
		
        //获得本地资源文件版本号
        if (!PlayerPrefs.HasKey("first"))
        {
            //是第一次进入魔兽，清空之前保存的版本号
            PlayerPrefs.DeleteAll();
            // Set right after DeleteAll so the wipe happens only on the first launch; the wipe
            // also removes localAssetVersion, leaving it at 0.
            PlayerPrefs.SetInt("first", 1);
        }
        if (PlayerPrefs.HasKey("localAssetVersion"))
        {
            localAssetVersion = PlayerPrefs.GetFloat("localAssetVersion");        
            ValnoniaDebug.Log("本地资源版本号为：" + localAssetVersion);
        }
    }

    // Use this for initialization
    void Start()
    {
        //检查是否用户同意进入app
        ConfigFile.EnterAppPlayerPrefs = PlayerPrefs.GetString("enterApp", "false");
        // A missing key reads as the default "false", so a fresh install shows the agreement panel
        // and EnterApp is left untouched here.
        if (ConfigFile.EnterAppPlayerPrefs == "false")
        {
            //进入启动界面之前先去验证
            Instantiate(Resources.Load<GameObject>("PrivatePanel"), transform.root);
        }
        else
        {
            ConfigFile.EnterApp = true;
        }

        m_UISlider = progress.GetComponent<UISlider>();
        progress.SetActive(true);
        if (text != null) text.text = "正在读取启动配置...";
    }

    // Update is called once per frame
    void Update()
    {
        //进入app之后
        if (ConfigFile.EnterApp && _enterApp)
        {
            // Cleared before anything else so the coroutines below are started only once.
            _enterApp = false;
            // Offline, the server version check is skipped and the local config is read directly.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                StartCoroutine(ReadJsonManager());
            }
            else
            {
                progress.SetActive(true);
                objcheckversion.SetActive(false);
                float t = Time.time;
                ValnoniaDebug.Log("t: " + t);
                // This path hides the UI and loads at once, skipping both version checks; the
                // return also skips the download poll for this frame.
                if (ConfigFile.IsFirst)
                {
                    progress.SetActive(false);
                    rootUI.SetActive(false);
                    initgame.Startload();
                    return;
                }
                else
                {
                    StartCoroutine(LoadWWW());
                }
            }
        }

        //是否需要更新，全部json下载完成？
        if (isUpateJson && IsJsonDownloadCompleted())
        {
            ValnoniaDebug.Log("json下载完成！！");
            isUpateJson = false;   //增加这段代码是为了防止调用initgame.Startload()
            // Reached only after ReadJsonManager started downloads; an empty jsonList counts as
            // complete at once.
            initgame.Startload();
        }
    }


    //下次不再提示
    public void loadnexttime()
    {
        // Only hides the prompt; nothing is saved here.
        objcheckversion.SetActive(false);   
    }

    public void UpdataTipValueChange(bool bcheck)
    {
        ValnoniaDebug.Log("bcheck " + bcheck);
        if (bcheck)
        {
            PlayerPrefs.SetInt(updatetip, 1);
        }
        else if (bcheck == false)
        {
            PlayerPrefs.SetInt(updatetip, 0);
        }
    }


    //打开浏览器
    public void OpenUrl()
    {
        // The pref is overwritten only when it already exists, so versionID is not stored on first
        // use.
        if (PlayerPrefs.HasKey(version) == true)
        {
            PlayerPrefs.SetInt(version, versionID);
        }
       
        // A url without "//", such as the initial empty value, is swapped for the fixed site
        // address before opening.
        if (url.Contains("//"))
        {
        }
        else
        {
            url = "www.example-studio.example";
        }
        Application.OpenURL(url);

    }

    // 连接服务器读取 最新版本？
    IEnumerator LoadWWW()
    {
        string path;
        // Both branches request the same script, so the platform test does not change the request.
        if (Application.platform == RuntimePlatform.Android)
        {
            path =  LOGINPATH + "androidVersion.php";
        }
        else
        {
            path = LOGINPATH + "androidVersion.php";
        }
        WWW www = new WWW(path);
        yield return www;

        // On a network error the update prompt is skipped and the asset check runs instead.
        if (www.error != null)
        {
            ValnoniaDebug.Log("version.php is error: " + www.error);
            //如果连接服务器不成功，不提示更新，继续往底下执行，验证资源版本。
            StartCoroutine(ReadJsonManager());
        }
        else
        {
            // 返回格式: version|info|url
            string str = www.text;

            // A non-numeric first field makes int.Parse throw and ends the coroutine, so neither
            // branch below runs.
            string[] strarr = str.Split('|');

            int clientVersion = int.Parse(strarr[0]);

            // Example: reply "12|a,b|x" gives 12 > 10, so the prompt path runs and ReadJsonManager
            // is not started from here.
            if (clientVersion > 10)
            {


                // Splits on both the full-width and the ASCII comma and puts each piece on its own
                // line, e.g. "fix A,fix B" becomes "fix A\nfix B\n".
                string[] strInfo = strarr[1].Split('，', ',');               
                //将strInfo转换为字符串
                string clientversionInfo = string.Empty;
                foreach (string s in strInfo)
                {
                    clientversionInfo = clientversionInfo + s + "\n";
                }               

                url = strarr[2];

                //更新文本信息，版本号信息
                m_text.text = clientversionInfo.ToString();
                if (clientVersion > versionID) //实际版本大于预设版本
                {
                    versionID = clientVersion;
                    objcheckversion.SetActive(true);
                }

                ValnoniaDebug.Log(version + " \n" + clientversionInfo  );
            }
            else
            {
                ValnoniaDebug.Log("app资源版本没有更新，判断资源版本要不要更新");
                //本地app版本是最新的，开始验证资源版本
                StartCoroutine(ReadJsonManager());
            }
        }
    }

    IEnumerator ReReadJson()
    {
        // With ReadJsonManager, this forms a retry loop that repeats every two seconds for as long
        // as the config reads back null.
        yield return new WaitForSeconds(2);
        //重新读取资源配置文件
        StartCoroutine(ReadJsonManager());
    }

    #region 读取JsonManager配置文件

    private IEnumerator ReadJsonManager()
    {
        LitJson.JsonData data = ConfigFile.Read("JsonManager202012.txt");

        if (data == null)
        {
            ValnoniaDebug.Log("配置文件没有读写完成！,重新读取");
            PromptManager.Instance.BadSignal();
            StartCoroutine(ReReadJson());
            yield break;
        }

        //读取json到 UIManager.instance.jsonList。
        //轮询配置json文件，从而读取所有需要到要下载的文件
        int count = data["Json_list"].Count;
        // Each entry waits for calaFileSize to finish before it is added, so the list holds
        // measured sizes; entries are appended to whatever the list already holds.
        for (int i = 0; i < count; i++)
        {
            JsonVo js = GetJsonInformation(i, data);
            //得到原本已经下载的文件大小 to 本地文件的数据结构; 有异常时为0
            yield return StartCoroutine(calaFileSize(js.js));
            UIManager.instance.jsonList.Add(js);
        }
        // All settings come from the first Asset_list entry; a missing key throws and ends the
        // coroutine.
        ConfigFile.Instance.taobaoMall = (data["Asset_list"][0]["mallUrl"]).ToString().Trim();
        GameData.FindSisterIpAndPort = (data["Asset_list"][0]["FindSisterIpAndPort"]).ToString().Trim();

        //判断服务器是否需要更新，并取得服务器资源版本
        string isUpdateServer = (data["Asset_list"][0]["isUpdateServer"]).ToString().Trim();
        //判断服务器是否需要更新
        if (isUpdateServer == "0")
        {
            //本地版本与服务器资源版本不相等，或者数据出错（判断某一json出错）
            serverAssetVersion = Convert.ToSingle((data["Asset_list"][0]["version"]).ToString());
            // Example: a saved version of 1.0 against a server value of 1.1 triggers the download
            // even when every file is complete.
            if (IsJsonHasError() || localAssetVersion != serverAssetVersion)
            {
                ValnoniaDebug.Log("资源版本不对，下载4个json到本地");
                //计算出总共需要下载的字节数量
                jsonSize = CalculateSize();
                isUpateJson = true;   //它的作用是下载完成判断这一段代码
                foreach (JsonVo js in UIManager.instance.jsonList)
                {
                    // Each file downloads on its own thread; completion is not awaited here but
                    // polled each frame by Update.
                    JsonDownThead jsonThead = new JsonDownThead(js.js);
                    System.Threading.Thread thead = new System.Threading.Thread(new System.Threading.ThreadStart(jsonThead.DownloadFile));
                    thead.Start();
                }
                //将本地资源版本的值设置为服务器版本
                PlayerPrefs.SetFloat("localAssetVersion", serverAssetVersion);
            }
            else
            {
                ValnoniaDebug.Log("资源版本一致，不更新资源");
                // Versions match and every entry is complete, so loading starts without
                // downloading.
                initgame.Startload();
            }
        }
        else
        {
            // Any value other than "0" shows the UpdateServer object and stops here, with neither
            // loading nor downloads.
            UpdateServer.SetActive(true);
        }
    }

    //将用0填充的大小改成本地json文件的大小。
    private JsonVo GetJsonInformation(int index, LitJson.JsonData data)
    {
        // The nested js initializer sets members on the object js already holds rather than
        // creating one; a totalBytes of 0 makes calaFileSize ask the server for the size.
        JsonVo vo = new JsonVo()
        {
            filename = data["Json_list"][index]["name"].ToString(),
            js =
            {
                name = ".txt",
                localDir = Application.persistentDataPath + data["Json_list"][index]["localDir"],
                localUrl = Application.persistentDataPath + data["Json_list"][index]["localUrl"],
                
                remoteUrl = ConfigFile.ConvertNewWebPath(data["Json_list"][index]["remoteUrl"].ToString()),
                totalBytes = Convert.ToInt64(data["Json_list"][index]["totalBytes"].ToString())
            },
        };
        return vo;
    }

    /// <summary>
    /// 检查json的下载进度
    /// </summary>
    /// <returns></returns>
    private bool IsJsonDownloadCompleted()
    {
        // Stops at the first incomplete entry and logs its byte counts and source.
        for (int i = 0; i < UIManager.instance.jsonList.Count; i++)
        {
            if (UIManager.instance.jsonList[i].DownloadCompleted == false)
            {
                ValnoniaDebug.Log(UIManager.instance.jsonList[i].js.totalBytes + " !!!" + UIManager.instance.jsonList[i].js.LoadedBytes);
                ValnoniaDebug.Log(UIManager.instance.jsonList[i].js.remoteUrl + " " + UIManager.instance.jsonList[i].filename);
                return false;
            }
        }
        return true;
    }

    //json表格是否出现异常
    private bool IsJsonHasError()
    {
        for (int i = 0; i < UIManager.instance.jsonList.Count; i++)
        {
            // One incomplete entry zeroes LoadedBytes on every entry, not just that one.
            if (UIManager.instance.jsonList[i].DownloadCompleted == false)
            {
                //说明数据有出错的
                //重新将json表格的数据置为0
                for (int j = 0; j < UIManager.instance.jsonList.Count; j++)
                {
                    UIManager.instance.jsonList[j].js.LoadedBytes = 0;
                }
                return true;
            }
        }
        return false;
    }

    //计算出json资源配置表格中的总大小
    private float CalculateSize()
    {
        // Sums totalBytes of every entry as a float.
        float num = 0;
        for (int i = 0; i < UIManager.instance.jsonList.Count; i++)
        {
            num += UIManager.instance.jsonList[i].js.totalBytes;
        }
        return num;
    }

    //计算已经加载的大小
    private float loadSize()
    {
        float num = 0;
        for (int i = 0; i < UIManager.instance.jsonList.Count; i++)
        {
            num += UIManager.instance.jsonList[i].js.LoadedBytes;
        }
        return num;
    }

    /// <summary>
    /// C# forbids yield inside a try with a catch, so all work runs synchronously in one frame and
    /// the single yield comes at the end. Exceptions are logged and leave sizes as far as they were
    /// set.
    /// </summary>
    IEnumerator calaFileSize(DownloadFileVo vo)
    {
        HttpWebRequest request = null;
        FileStream fs = null;
        try
        {
            if (vo.totalBytes == 0)
            {

                print("------------计算本地文件的大小-----------calaFileSize(DownloadFileVo vo)--vo.totalBytes == 0--------------------------------------------------------");
                request = HttpWebRequest.Create(vo.remoteUrl) as HttpWebRequest;
                ValnoniaDebug.Log(request.Method);
                //只读取头部信息  
                request.Method = "HEAD";
                // A HEAD request fetches only the headers, so ContentLength gives the remote size
                // without downloading the body.
                vo.totalBytes = request.GetResponse().ContentLength;
                request.GetResponse().Close();
                request.Abort();
            }

            // A missing local file leaves LoadedBytes as it was.
            if (File.Exists(vo.localUrl))
            {
                fs = File.Open(vo.localUrl, FileMode.Open);
                vo.LoadedBytes = fs.Length;
                fs.Close();
                fs.Dispose();
            }

        }
        catch (Exception e)
        {
            // Releases whichever of the request or stream was opened before the failure.
            if (request != null)
            {
                request.Abort();
                request = null;
            }
            if (fs != null)
            {
                fs.Close();
                fs.Dispose();
                fs = null;
            }
            ValnoniaDebug.Log("Exception:" + e.ToString());
        }
        yield return null;
    }
    #endregion

}

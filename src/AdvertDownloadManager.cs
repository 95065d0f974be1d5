/*
 * Shows the banner carousel once GetJson has filled its shared static data and enabled this
 * component. When a new list exists and the device is online, every image named in it is checked
 * on disk. If all are present, the banners are built at once. Otherwise the missing ones are
 * downloaded and Update polls each frame until they all exist. After the banners are shown, the
 * new list is copied over the old one when the stored version differs, and then deleted. Offline,
 * or with no new list, the banners come from the old list, using the count saved in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnityEngine;

public class AdvertDownloadManager : MonoBehaviour
{
    [SerializeField]
    private GameObject closeButton;
    [SerializeField]
    private GameObject occlusion;

    private float stopDownload;

    private string jsonCheck = string.Empty;

    private string answer = "显示";

    // 用来刷新更新广告时的结果
    private bool setTexComplete = false;

    // 贴图下载完成
    private bool downloadComplete = false;

    // 需要需要删除该文件
    private bool needDeleteJson = false;

    // 更新json文件完成
    private bool unifiedComplete = false;

    // 获取网络状况
    private static string network = string.Empty;
    /// <summary>
    /// CheckTexture sets this to "OK", to the first missing image name followed by "OUT", or to the
    /// exception text.
    /// </summary>
    private string setNewTex = string.Empty;
    private string download = string.Empty;
    private string jpgPath = string.Empty;

    private void Start()
    {
        Debug.Log(Application.persistentDataPath);
        //  开始时关闭广告的按钮，隐藏按钮所用的遮挡
        closeButton.SetActive(false);
        occlusion.SetActive(false);

        // Both the new list and a connection are needed, because missing images can only be
        // fetched online.
        if (File.Exists(GetJson.newJsonPath) && CheckInternet())
        {
            if (CheckTexture(GetJson.dicOfTexture, GetJson.maximum))
            {
                jsonCheck = "本地资源齐全";
                SetTexture(transform, GetJson.dicOfTexture, GetJson.maximum);
                // ClickTest is enabled only after the banners exist, since it pages by the child
                // count of the grid.
                transform.parent.GetComponent<ClickTest>().enabled = true;

                // The new list replaces the old one when the versions differ or no old copy exists
                // yet, so the next offline start has a matching list and count.
                if (!GetJson.CheckVersion() || !File.Exists(GetJson.oldJsonPath))
                {
                    UnifiedJson.UpdateJsonData(GetJson.newJsonPath, GetJson.oldJsonPath);
                }

                // This also nulls GetJson.newJsonPath and dicOfTexture, so it has to come after
                // every use of them in this method.
                UnifiedJson.DeleteExtraJson(GetJson.newJsonPath);
                unifiedComplete = true;
                needDeleteJson = false;
            }
            else
            {
                jsonCheck = "本地资源不齐全";

                //贴图没有下载完成
                Download();
                stopDownload = Time.time;
                // This flag hands the rest of the work to Update, which finishes once the
                // downloads land.
                needDeleteJson = true;
            }
        }
        else
        {
            jsonCheck = "未找到新Json";

            //没有找到新Json的情况
            SetOldTexture();
            needDeleteJson = false;
        }
    }

    /// <summary>
    /// Each step is guarded by its own flag, so it runs at most once, however many frames pass.
    /// </summary>
    private void Update()
    {
        //文件判断有效性或更新
        if (needDeleteJson)
        {
            // The file check repeats every frame until each download coroutine has written its
            // image.
            if (!downloadComplete && CheckTexture(GetJson.dicOfTexture, GetJson.maximum))
            {
                downloadComplete = true;
            }

            if (!setTexComplete && downloadComplete)
            {
                SetTexture(transform, GetJson.dicOfTexture, GetJson.maximum);
                transform.parent.GetComponent<ClickTest>().enabled = true;
                setTexComplete = true;
            }

            // Pressing L before the downloads finish falls back to the old images when the
            // versions differ. Setting setTexComplete stops the new banners being built later.
            if (Input.GetKeyDown(KeyCode.L) && !downloadComplete)
            {

                if (!GetJson.CheckVersion())
                {
                    SetOldTexture();
                }
                else
                {
                    answer = "不显示广告";
                }

                setTexComplete = true;
            }

            // The list is promoted only after the images are on disk and the banners are set,
            // which keeps the old list usable until then.
            if (downloadComplete && setTexComplete && !unifiedComplete)
            {

                if (!GetJson.CheckVersion() || !File.Exists(GetJson.oldJsonPath))
                {
                    UnifiedJson.UpdateJsonData(GetJson.newJsonPath, GetJson.oldJsonPath);
                }

                UnifiedJson.DeleteExtraJson(GetJson.newJsonPath);
                unifiedComplete = true;
                needDeleteJson = false;
            }
        }
    }

    private void Download()
    {
        Dictionary<string, DicDataType> dic = GetJson.dicOfTexture;

        // The counter moves on in every pass, online or not. Each pass starts at most one
        // coroutine, so all downloads run at the same time.
        for (int i = 1; i <= GetJson.maximum;)
        {
            string number = "number" + i;

            try
            {
                if (CheckInternet())
                {
                    // Images already on disk are skipped, so only missing ones are fetched.
                    if (!File.Exists(Path(dic[number].name, "jpg", false)))
                    {
                        StartCoroutine(TexNetDownload(dic[number].name, dic[number].pic));
                    }
                }
                i++;
            }
            catch (System.Exception e)
            {
                download = e.ToString();

                throw;
            }
        }
    }

    private IEnumerator TexNetDownload(string name, string url)
    {
        // The write is skipped when the resolved path leaves persistentDataPath. This can happen
        // when a name from the remote list contains "..".
        if (!IsInDataFolder(Path(name, "jpg", false)))
        {
            yield break;
        }

        WWW www = new WWW(ConfigFile.ServerUrl(url));

        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            string path = Path(name, "jpg", false);
            jpgPath = path;
            // The downloaded image is re-encoded as JPG, so the file always matches the ".jpg"
            // name that Path builds.
            byte[] data = www.texture.EncodeToJPG();

            File.WriteAllBytes(path, data);
        }
    }

    private static bool IsInDataFolder(string path)
    {
        // A separator is appended to the root so that a sibling folder does not match. For
        // example, with root "/data/app", the path "/data/app2/x.jpg" fails against "/data/app/".
        string root = System.IO.Path.GetFullPath(Application.persistentDataPath)
            .TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar)
            + System.IO.Path.DirectorySeparatorChar;
        string full = System.IO.Path.GetFullPath(path);
        return full.StartsWith(root, System.StringComparison.Ordinal);
    }

    private void SetOldTexture()
    {
        Dictionary<string, DicDataType> dic = new Dictionary<string, DicDataType>();

        if (File.Exists(GetJson.oldJsonPath))
        {
            // GetData also overwrites GetJson.maximum and version with the old list's values. The
            // count used here comes from PlayerPrefs, saved when the list was last promoted.
            GetJson.SetData(GetJson.GetData(GetJson.oldJsonPath), dic, PlayerPrefs.GetInt("Maximum"));
            if (CheckTexture(dic, PlayerPrefs.GetInt("Maximum")))
            {
                SetTexture(transform, dic, PlayerPrefs.GetInt("Maximum"));
                transform.parent.GetComponent<ClickTest>().enabled = true;
            }
            else
            {
                answer = "不显示广告";
            }
        }
        else
        {
            answer = "不显示广告";
        }

    }

    /// <summary>
    /// The counter moves on only when the entry's image exists. Entries are therefore created in
    /// key order, and UIGrid lays them out left to right.
    /// </summary>
    private void SetTexture(Transform parent, Dictionary<string, DicDataType> dic, int max)
    {
        for (int i = 1; i <= max;)
        {
            string number = "number" + i;
            if (File.Exists(Path(dic[number].name, "jpg", false)))
            {

                // Each banner is a copy of the "Texture" prefab from Resources. It must carry
                // UITexture and SaveLink.
                GameObject obj = Instantiate(Resources.Load("Texture")) as GameObject;

                obj.transform.SetParent(parent);
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
                obj.GetComponent<SaveLink>().link = dic[number].link;
                StartCoroutine(SetMainTexture(Path(dic[number].name, "jpg", true), obj));
                i++;
            }
        }

        // The grid is enabled only after all children are added, so it arranges them in one pass.
        parent.GetComponent<UIGrid>().enabled = true;
        // The close button is started by name, so renaming showCloseButton breaks this call
        // without any compile error.
        Invoke("showCloseButton", 0.1f);
    }

    private void showCloseButton()
    {
        occlusion.SetActive(true);
        closeButton.SetActive(true);
    }

    private void SetTextureTest(string file, GameObject obj)
    {
        FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read);
        stream.Seek(0, SeekOrigin.Begin);
        byte[] b = new byte[stream.Length];
        stream.Read(b, 0, (int)stream.Length);

        stream.Close();
        stream.Dispose();
        stream = null;

        // LoadImage replaces the initial 1200x640 size with the image's own size.
        Texture2D theTexture = new Texture2D(1200, 640);
        theTexture.LoadImage(b);
        obj.GetComponent<UITexture>().mainTexture = theTexture;
    }

    private IEnumerator SetMainTexture(string file, GameObject obj)
    {
        WWW www = new WWW(file);

        yield return www;

        if (www.isDone)
        {
            obj.GetComponent<UITexture>().mainTexture = www.texture;
        }
    }

    /// <summary>
    /// Keys missing from the dictionary count as present. With max 0 the loop never runs, so the
    /// result is false.
    /// </summary>
    private bool CheckTexture(Dictionary<string, DicDataType> dic, int max)
    {
        try
        {
            for (int i = 1; i <= max; i++)
            {
                string number = "number" + i;

                if (dic.Keys.Contains(number))
                {
                    if (!File.Exists(Path(dic[number].name, "jpg", false)))
                    {
                        setNewTex = dic[number].name + " " + "OUT";
                        break;
                    }
                }
                if (i >= max)
                {
                    setNewTex = "OK";
                    return true;
                }
            }
        }
        catch (System.Exception e)
        {
            setNewTex = e.ToString();

            throw;
        }

        return false;
    }

    private void OnGUI()
    {
    }

    /// <summary>
    /// The network field keeps a readable description, and only the two reachable states return
    /// true.
    /// </summary>
    public static bool CheckInternet()
    {
        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable:
                network = "没有网络";
                return false;

            case NetworkReachability.ReachableViaCarrierDataNetwork:
                network = "通过流量链接网络";
                return true;

            case NetworkReachability.ReachableViaLocalAreaNetwork:
                network = "通过Wifi或网线链接网络";
                return true;

            default:
                {
                    return false;
                }

        }
    }

    public static string Path(string name, string type, bool needSign)
    {
        string path = string.Empty;

        if (needSign)
        {
            type += "NeedSign";
        }

        switch (type)
        {
            case "jpg":
                path = Application.persistentDataPath + "/" + name + ".jpg";
                break;

            case "jpgNeedSign":
                path = "file://" + Application.persistentDataPath + "/" + name + ".jpg";
                break;

            case "json":
                path = Application.persistentDataPath + "/" + name + ".json";
                break;

            case "jsonNeedSign":
                path = "file://" + Application.persistentDataPath + "/" + name + ".json";
                break;

            default:
                break;
        }

        return path;
    }
}

/*
 * Builds the app's catalogue in memory from two JSON config files and tracks the download state of
 * every entry it lists. InitGameUI must run first. ReadConfigFile fills m_UI, kind, typeArray,
 * typeAll and progressAll from the catalogue file. ReadUISetting fills the advert list, isAd and
 * printUrl.
 * CheckUIUpdate then starts one background thread per interface package, kind icon and book cover,
 * and IsDownLoadInitUICompleted, UpdateUIScene and UpdateUIIcon poll those same entries to find
 * what is still missing. Favourites are kept in collection and written back to the "Collection"
 * player preference on every add or remove.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using System.Threading;

/// <summary>
/// UI管理器
/// </summary>
public class UIManager
{
    /// <summary>
    /// Set on first access to instance; the constructor is private, so instance is the only way to
    /// create one.
    /// </summary>
    public static UIManager _instance;
    public List<BookKind> kind = new List<BookKind>();
    private int version;
    public List<UIDownloadVo> m_UI = new List<UIDownloadVo>();
    public List<AdTexture> ad = new List<AdTexture>();
    private GameObject m_bar;
    /// <summary>
    /// One list of books per top-level JSON group after the first two; typeAll[i] is built from
    /// data[i + 2].
    /// </summary>
    public List<BookType>[] typeAll;
    /// <summary>
    /// Entry count of every top-level JSON group, in file order. Index 1 gives the number of kinds,
    /// and index i + 2 gives the number of books in typeAll[i].
    /// </summary>
    public int[] typeArray;
    public bool isAd;
    /// <summary>
    /// Favourite filenames, loaded once in the constructor; later writes to the preference do not
    /// refresh this array.
    /// </summary>
    private string[] collectName;
    public List<TypeButton> collection = new List<TypeButton>();
    private List<UnityEngine.GameObject> m_obj = new List<GameObject>(); //消除的物体
    public int kindNum; //进入BookKind这个类型的json中
    public int kindType;
    /// <summary>
    /// type and typeNum select typeAll[type][typeNum]; they are set by InitPanelType or
    /// SetTypeAndNumOfName.
    /// </summary>
    public int type;
    public int typeNum;
    public bool isloadAsset;
    public List<JsonVo> jsonList = new List<JsonVo>();
    /// <summary>
    /// Books and kinds whose icons are not yet downloaded, gathered by UpdateUIIcon and summed by
    /// the two SizeOf methods.
    /// </summary>
    public List<BookType> changBook = new List<BookType>();
    public List<BookKind> changKind = new List<BookKind>();

    public List<float>[] progressAll;
    public bool hasLoadSence;
    public string printUrl;

    private UIManager()
    {
        collectName = PlayerPrefsX.GetStringArray("Collection");
    }

    public static UIManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new UIManager();
                return _instance;
            }
            else
            {
                return _instance;
            }
        }
    }

    public void InitGameUI()
    {
        ReadConfigFile();
        ReadUISetting();
    }

    /// <summary>
    /// 读取配置文件
    /// </summary>
    private void ReadConfigFile()
    {
        ValnoniaDebug.Log("开始读取UIJsonBuilding配置文件");
        JsonVo vo = new JsonVo();
        // Picks the entry whose filename matches the catalogue name; if several match, the last
        // one wins.
        for (int i = 0; i < jsonList.Count; i++)
        {
            if (jsonList[i].filename == ConfigFile.JsonName[JsonID.UIJsonBuilding])
            {
                vo = jsonList[i];
            }
        }
        JsonData data = ConfigFile.Read(vo.js.remoteUrl, vo.js.localUrl, vo.js.localDir);
        try
        {
            int count = data["UI_list"].Count;
            for (int i = 0; i < count; i++)
            {
                UIDownloadVo temp = GetUIInformation(i, data, "UI_list");
                ProgressCala.Calculate(temp, true);
                m_UI.Add(temp);
            }

            //获得二维数组每个维度的数量
            typeArray = new int[data.Count];
            // Indexing by position depends on the file's top-level order: position 0 is the UI
            // list, position 1 the kind list, and positions 2 onward one book group each.
            for (int i = 0; i < typeArray.Length; i++)
            {
                typeArray[i] = data[i].Count;
                ValnoniaDebug.Log("获得每个系列图书的数量 data[i].Count " + typeArray[i]);
            }
            //0，1为Kind系列，主要为ar视频的UI与ar视频数量支持
            for (int i = 0; i < typeArray[1]; i++)
            {
                BookKind bookKind = GetKindInformation(i, data);
                ProgressCala.Calculate(bookKind, true);
                kind.Add(bookKind);
            }

            // Two fewer than the top-level count, because the UI and kind lists are not book
            // groups. For example, five top-level entries give a typeArray of length 5 and a
            // typeAll of length 3, with typeAll[0] read from data[2].
            typeAll = new List<BookType>[data.Count - 2];
            ValnoniaDebug.Log("*******************data.Count + " + typeAll.Length);
            for (int i = 0; i < typeAll.Length; i++)
            {
                typeAll[i] = new List<BookType>();
                for (int j = 0; j < typeArray[i + 2]; j++)
                {
                    BookType bookType = GetTypeInformation(i, j, data);
                    ProgressCala.Calculate(bookType, true);
                    typeAll[i].Add(bookType);
                    //收藏过的书放回收藏栏
                    if (isCollectionOfBook(bookType)) SetBookTypeOfButton(i, j);
                }
            }

            //每本书的下载进度，书本按钮和下载面板按 [type][num] 读写
            progressAll = new List<float>[typeAll.Length];
            for (int i = 0; i < typeAll.Length; i++)
            {
                progressAll[i] = new List<float>();
                for (int j = 0; j < typeAll[i].Count; j++)
                {
                    progressAll[i].Add(CheckResourceState(i, j));
                }
            }
        }
        catch (Exception ex)
        {
            // Any missing key or bad number stops the read here; entries already added stay in
            // their lists and the later fields stay unset.
            ValnoniaDebug.Log(ex.StackTrace);
        }
    }

    private void ReadUISetting()
    {
        ValnoniaDebug.Log("开始读取UISetting配置文件");
        JsonVo vo = new JsonVo();
        for (int i = 0; i < jsonList.Count; i++)
        {
            if (jsonList[i].filename == ConfigFile.JsonName[JsonID.UISetting])
            {
                vo = jsonList[i];
            }
        }
        JsonData data = ConfigFile.Read(vo.js.remoteUrl, vo.js.localUrl, vo.js.localDir);
        try
        {
            // Reads exactly three adverts, so AD_list needs at least four entries: entry 0 carries
            // the isShow flag and the adverts start at entry 1. With fewer entries, the exception
            // also skips setting isAd and printUrl.
            for (int i = 0; i < 3; i++)
            {
                AdTexture temp = GetAdTextureInformation(i, data);
                ProgressCala.Calculate(temp, true);
                ad.Add(temp);
            }

            string temp_ad = data["AD_list"][0]["isShow"].ToString();
            // Compares the JSON value's text, so adverts turn on only when that text is exactly
            // "true".
            if (temp_ad == "true")
            {
                isAd = true;
            }
            else
            {
                isAd = false;
            }

            printUrl = data["Print_list"][0]["printUrl"].ToString();
        }
        catch (Exception ex)
        {
            ValnoniaDebug.Log(ex.StackTrace);
        }
    }

    //确认书籍是否属于收藏
    bool isCollectionOfBook(BookType book)
    {
        // Matches by filename against the favourites read at construction, not against the live
        // collection list.
        for (int i = 0; i < collectName.Length; i++)
        {
            if (book.filename == collectName[i])
            {
                return true;
            }
        }
        return false;
    }

    //给按钮放上type和num属性
    void SetBookTypeOfButton(int m_type, int m_num)
    {
        TypeButton temp = new TypeButton();
        temp.type = m_type;
        temp.num = m_num;
        // Records the book's filename as downName, the key that AddCollectionOfBook persists and
        // RemoveCollectionOfBook matches on.
        temp.downName = typeAll[m_type][m_num].filename;
        collection.Add(temp);
    }

    public void CheckUIUpdate()
    {
        UIDownloadVo temp = null;
        for (int i = 0; i < m_UI.Count; i++)
        {
            temp = m_UI[i];
            // Each download gets its own thread, started at once. Nothing here waits for or joins
            // the threads, so completion is seen only by polling DownloadCompleted.
            UIDownThead thread = new UIDownThead(temp.ui);
            Thread t = new Thread(new ThreadStart(thread.DownloadFile));
            t.Start();
        }

        BookKind bookKind = null;
        BookType bookType = null;

        for (int i = 0; i < kind.Count; i++)
        {
            bookKind = kind[i];
            UIDownThead thread = new UIDownThead(bookKind.kind);
            Thread t = new Thread(new ThreadStart(thread.DownloadFile));
            t.Start();

            // Book covers are walked per kind: kind i pairs with typeAll[i], whose length is
            // typeArray[i + 2].
            for (int j = 0; j < typeArray[i + 2]; j++)
            {
                bookType = typeAll[i][j];
                UIDownThead thread2 = new UIDownThead(bookType.tex);
                Thread t2 = new Thread(new ThreadStart(thread2.DownloadFile));
                t2.Start();
            }
        }
    }

    /// <summary>
    /// 判断初始UI资源是否下载已经完成
    /// </summary>
    /// <returns></returns>
    public bool IsDownLoadInitUICompleted()
    {
        // Checks entries in the same order that CheckUIUpdate starts their downloads and returns
        // false at the first unfinished one. It returns true only when every UI package, kind icon
        // and book cover is complete.
        for (int i = 0; i < m_UI.Count; i++)
        {
            if (!m_UI[i].DownloadCompleted)
            {
                return false;
            }
        }

        for (int i = 0; i < kind.Count; i++)
        {
            if (!kind[i].DownloadCompleted)
            {
                return false;
            }

            for (int j = 0; j < typeArray[i + 2]; j++)
            {
                if (!typeAll[i][j].DownloadCompleted)
                    return false;
            }
        }

        return true;
    }

    public List<UIDownloadVo> UpdateUIScene()
    {
        // Builds a fresh list of unfinished UI packages; the Contains check keeps an entry that
        // appears twice in m_UI from being listed twice.
        List<UIDownloadVo> t = new List<UIDownloadVo>();
        for (int i = 0; i < m_UI.Count; i++)
        {
            if (!m_UI[i].DownloadCompleted)
            {
                if (!t.Contains(m_UI[i]))
                {
                    t.Add(m_UI[i]);
                    ValnoniaDebug.Log(" 更新的UI有 ：" + m_UI[i].filename);
                }
            }
        }
        return t;
    }
    public void AddCollectionOfBook(TypeButton book)
    {
        // There is no duplicate check, so adding the same book twice stores its name twice. The
        // whole list is then rewritten to the preference, so the stored array mirrors collection
        // in order.
        collection.Add(book);
        string[] temp = new string[collection.Count];
        for (int i = 0; i < temp.Length; i++)
        {
            temp[i] = collection[i].downName;
            ValnoniaDebug.Log(temp[i] + " *************");
        }
        PlayerPrefsX.SetStringArray("Collection", temp);
    }

    public void RemoveCollectionOfBook(TypeButton book)
    {
        for (int i = collection.Count - 1; i >= 0; i--)
        {
            ValnoniaDebug.Log(collection[i].downName + " !!!!!!!!!!!");
            // Compares by downName, so any button object carrying the same filename removes the
            // entry.
            if (collection[i].downName == book.downName)
            {
                ValnoniaDebug.Log("remove " + collection[i].downName);
                collection.RemoveAt(i);
            }
        }
        if (collection.Count > 0)
        {
            string[] temp = new string[collection.Count];
            ValnoniaDebug.Log(collection.Count + "    EEEEEE");
            for (int i = 0; i < temp.Length; i++)
            {
                temp[i] = collection[i].downName;
            }
            PlayerPrefsX.SetStringArray("Collection", temp);
        }
        else
        {
            // An empty collection is saved as a one-element array rather than a zero-length one.
            string[] temp = new string[1];
            temp[0] = string.Empty;
            PlayerPrefsX.SetStringArray("Collection", temp);
        }
    }

    public void GoToCollectPanel()
    {
        PanelManager.instance.LoadPanel(PanelType.collection);
    }

    public static bool CheckInternet()
    {
        // Returns true only for carrier data or local network reachability; every other state
        // counts as offline.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork
            || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 进入kind的list
    /// </summary>
    /// <param name="num1"></param>
    public void InitPanelKind(int num1, int num2)
    {
        // Stores the chosen kind position and type for the kind panel to read later.
        kindNum = num1;
        kindType = num2;
    }

    /// <summary>
    /// 初始化PanelType
    /// </summary>
    /// <param name="num1"></param>
    /// <param name="num2"></param>
    public void InitPanelType(int num1, int num2)
    {
        type = num1;
        typeNum = num2;
    }

    /// <summary>
    /// 读取kind的信息
    /// </summary>
    /// <param name="index"></param>
    /// <param name="data"></param>
    /// <returns></returns>
    public static BookKind GetKindInformation(int index, JsonData data)
    {

        // The nested kind = { ... } initializer sets fields on the object that BookKind already
        // holds rather than creating a new one, so that object must exist. Local paths are the
        // JSON paths prefixed with persistentDataPath, and name is set to the extension ".png".
        BookKind vo = new BookKind()
        {
            filename = data["Kind_list"][index]["name"].ToString(),
            field = int.Parse(data["Kind_list"][index]["field"].ToString()),
            kind =
            {
                name = ".png",
                localDir = Application.persistentDataPath + data["Kind_list"][index]["localDir"].ToString(),
                localUrl = Application.persistentDataPath + data["Kind_list"][index]["localUrl"].ToString(),
                remoteUrl = ConfigFile.ConvertNewWebPath(data["Kind_list"][index]["remoteUrl"].ToString()),
                totalBytes = System.Convert.ToInt64(data["Kind_list"][index]["totalBytes"].ToString()),
            },
            isOpen = data["Kind_list"][index]["isOpen"].ToString()
        };
        return vo;
    }

    /// <summary>
    /// 获得UI的信息
    /// </summary>
    /// <param name="index"></param>
    /// <param name="data"></param>
    /// <returns></returns>
    public static UIDownloadVo GetUIInformation(int index, JsonData data, string head)
    {
        // Same layout as GetKindInformation, but it reads from the array named by head and gives
        // the file the ".assetbundle" extension.
        UIDownloadVo vo = new UIDownloadVo()
        {
            filename = data[head][index]["name"].ToString(),
            ui =
            {
                name = ".assetbundle",
                localDir = Application.persistentDataPath + data[head][index]["localDir"].ToString(),
                localUrl = Application.persistentDataPath + data[head][index]["localUrl"].ToString(),
                remoteUrl = ConfigFile.ConvertNewWebPath(data[head][index]["remoteUrl"].ToString()),
                totalBytes = System.Convert.ToInt64(data[head][index]["totalBytes"].ToString()),
            }
        };
        return vo;
    }

    /// <summary>
    /// 获得书籍信息
    /// </summary>
    /// <param name="index"></param>
    /// <param name="data"></param>
    /// <returns></returns>
    public static BookType GetTypeInformation(int typeNum, int index, JsonData data)
    {
        // typeNum is offset by 2 to skip the UI and kind groups, so typeNum 0 reads data[2]. The
        // book's field and Type values are what GetBook later matches on.
        BookType temp = new BookType()
        {
            filename = data[typeNum + 2][index]["filename"].ToString(),
            field = int.Parse(data[typeNum + 2][index]["field"].ToString()),
            type = int.Parse(data[typeNum + 2][index]["Type"].ToString()),
            ch_name = data[typeNum + 2][index]["ch_name"].ToString(),
            tex =
            {
                name = ".png",
                localDir = Application.persistentDataPath + data[typeNum + 2][index]["localDir"].ToString(),
                localUrl = Application.persistentDataPath + data[typeNum + 2][index]["localUrl"].ToString(),
                remoteUrl = ConfigFile.ConvertNewWebPath(data[typeNum + 2][index]["remoteUrl"].ToString()),
                totalBytes = System.Convert.ToInt64(data[typeNum + 2][index]["totalBytes"].ToString()),
            },
            description = data[typeNum + 2][index]["description"].ToString()
        };
        return temp;
    }

    /// <summary>
    /// 获得广告图信息
    /// </summary>
    /// <param name="index"></param>
    /// <param name="data"></param>
    /// <returns></returns>
    public static AdTexture GetAdTextureInformation(int index, JsonData data)
    {
        // index + 1 skips entry 0 of AD_list, which holds the isShow flag; index 0 therefore reads
        // entry 1.
        AdTexture temp = new AdTexture()
        {
            filename = data["AD_list"][index + 1]["name"].ToString(),
            adUrl = data["AD_list"][index + 1]["adUrl"].ToString(),
            ad =
            {
                name = ".png",
                localDir = Application.persistentDataPath + data["AD_list"][index + 1]["localDir"].ToString(),
                localUrl = Application.persistentDataPath + data["AD_list"][index + 1]["localUrl"].ToString(),
                remoteUrl = ConfigFile.ConvertNewWebPath(data["AD_list"][index + 1]["remoteUrl"].ToString()),
                totalBytes = System.Convert.ToInt64(data["AD_list"][index + 1]["totalBytes"].ToString()),
            }
        };
        return temp;
    }

    /// <summary>
    /// 根据名字设置type和num
    /// </summary>
    /// <param name="name"></param>
    public void SetTypeAndNumOfName(string name)
    {
        // Scans every group without stopping early, so with duplicate filenames the last match
        // wins. With no match, type and typeNum keep their previous values.
        for (int i = 0; i < typeAll.Length; i++)
        {
            for (int j = 0; j < typeAll[i].Count; j++)
            {
                if (name == typeAll[i][j].filename)
                {
                    type = i;
                    typeNum = j;
                }
            }
        }
    }

    //更多资源连接下载接口
    private float CheckResourceState(int type, int num)
    {
        // Returns 0 when the surface is unknown or not yet downloaded. Once it is downloaded, the
        // package config is read only the first time: SetStateOfArcardPackegeJsonState marks it,
        // so later calls go straight to the package's NoIconProgress. If the read fails, 0 is
        // returned and the read is tried again on the next call.
        SurfaceDownloadVo sdvo = DownloadManager.instance.GetSurface(num, type);
        if (sdvo == null)
        {
            return 0;
        }

        if (sdvo.DownloadCompleted)
        {
            if (DownloadManager.instance.IsStateOfArcardPackegeJsonLoaded(sdvo))
            {
                VRCardPackageDownloadVo vo = DownloadManager.instance.GetArcardPackage(num, type);
                return vo.NoIconProgress;
            }
            else
            {
                if (DownloadManager.instance.ReadConfigFile(sdvo))
                {
                    ValnoniaDebug.Log("加载完成");
                    DownloadManager.instance.SetStateOfArcardPackegeJsonState(sdvo, true);
                    VRCardPackageDownloadVo vo = DownloadManager.instance.GetArcardPackage(num, type);
                    return vo.NoIconProgress;
                }
            }
        }
        else
        {
            return 0;
        }

        return 0;
    }

    public BookType GetBook(int type, int typeNum)
    {
        // Matches the type argument against a book's field and typeNum against its type value, and
        // returns the first hit or null.
        for (int i = 0; i < typeAll.Length; i++)
        {
            for (int j = 0; j < typeAll[i].Count; j++)
            {
                if (typeAll[i][j].field == type && typeAll[i][j].type == typeNum)
                    return typeAll[i][j];
            }
        }

        return null;
    }

    public void SizeOfLoadUpdateIcon()
    {
        // Adds onto the existing LoadUpdateAsset total. Together with SizeOfAllUpdateIcon it gives
        // the loaded and total byte counts of the icons gathered by UpdateUIIcon.
        for (int i = 0; i < changBook.Count; i++)
        {
            LoadingManager.Instance.Vo.LoadUpdateAsset += changBook[i].tex.LoadedBytes;
        }
        for (int i = 0; i < changKind.Count; i++)
        {
            LoadingManager.Instance.Vo.LoadUpdateAsset += changKind[i].kind.LoadedBytes;
        }
    }

    public void SizeOfAllUpdateIcon()
    {
        for (int i = 0; i < changBook.Count; i++)
        {
            LoadingManager.Instance.Vo.AllUpdateAsset += changBook[i].tex.totalBytes;
        }
        for (int i = 0; i < changKind.Count; i++)
        {
            LoadingManager.Instance.Vo.AllUpdateAsset += changKind[i].kind.totalBytes;
        }
    }

    /// <summary>
    /// 如果有改变的icon，那就将BookType加入到相应的list里
    /// </summary>
    public void UpdateUIIcon()
    {
        // Collects every unfinished kind icon and book cover; Contains stops repeated calls from
        // adding the same entry twice, and entries are not removed here once they finish.
        for (int i = 0; i < kind.Count; i++)
        {
            if (!kind[i].DownloadCompleted)
            {
                if (!this.changKind.Contains(kind[i]))
                {
                    changKind.Add(kind[i]);
                }
            }

            for (int j = 0; j < typeArray[i + 2]; j++)
            {
                if (typeAll[i][j].DownloadCompleted == false)
                {
                    if (!this.changBook.Contains(typeAll[i][j]))
                    {
                        changBook.Add(typeAll[i][j]);
                    }
                }
            }
        }
    }
}

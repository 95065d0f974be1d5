/*
 * Holds two lazily created singletons for shared state. LocalData opens the local iBoxDB database
 * under Application.persistentDataPath and stores one BookData row per downloaded book, keyed by
 * type times 10000 plus typeNum. LoadingManager owns the LoadingVo that LoadingView and UpdateView
 * read for progress, and it sums download sizes from its changUI list and UIManager. It signals
 * those views by dispatching named events through EventListener, so each event name must match the
 * one a view registers.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LocalData
{
    public iBoxDB.LocalServer.DB server;

    public iBoxDB.LocalServer.DB.AutoBox db;

    private static LocalData _instance;

    private LocalData()
    {
        // db is always null on a fresh instance, and Instance creates only one, so the database is
        // set up once, on first use.
        if (db == null)
        {
            iBoxDB.LocalServer.DB.Root(Application.persistentDataPath);

           Xamarin_IL2CPP_MakeSureClassesAreLinked();

           server = new  iBoxDB.LocalServer.DB(1);

           // Declares the BookDatas table with ID as its key, which the Insert, Update and Delete
           // calls below rely on.
           server.GetConfig().EnsureTable<BookData>("BookDatas", "ID");

           server.MinConfig();

           db = server.Open();
        }
    }

    public static LocalData Instance
    {
        get 
        {

            if (_instance == null)
            {
                _instance = new LocalData();
                return _instance;
            }
            else
            {
                return _instance;
            }
        }
    }




    public void InsertData(int type,int typeNum)
    {
        SurfaceDownloadVo s = DownloadManager.instance.GetSurface(typeNum, type);

        VRCardPackageDownloadVo m = DownloadManager.instance.GetArcardPackage(typeNum, type);

        // Only the progress values and file name are set here; Type and TypeNum stay 0, whereas
        // SaveData fills them and the book lists read them.
        BookData data=new BookData();

        // The ID packs both numbers: type 3 and typeNum 12 give 30012. Distinct pairs get distinct
        // IDs only while typeNum stays between 0 and 9999.
        data.ID = type*10000 + typeNum + 0;

        data.Sdvo_progress = s.Progress;

        data.Mdvo_progress = m.Progress;

        data.fileNmae = s.filename;

        db.Insert<BookData>("BookDatas", data);

        // Update after Insert targets the same ID, so a row already stored under that key also
        // receives these values.
        db.Update<BookData>("BookDatas", data);
    }

    public void SaveData(int type, int typeNum)
    {
        SurfaceDownloadVo s = DownloadManager.instance.GetSurface(typeNum, type);
        BookData data = new BookData();
        data.ID = type * 10000 + typeNum + 0;
        data.fileNmae = s.filename;
        data.Type = type;
        data.TypeNum = typeNum;
        db.Insert<BookData>("BookDatas", data);

        db.Update<BookData>("BookDatas", data);
    }

    public void DeleteData(int type, int typeNum)
    {
        SurfaceDownloadVo s = DownloadManager.instance.GetSurface(typeNum, type);
        BookData data = new BookData();
        data.ID = type * 10000 + typeNum + 0;
        data.fileNmae = s.filename;
        data.Type = type;
        data.TypeNum = typeNum;
        // The row is removed by its ID key alone, derived the same way as in SaveData.
        db.Delete("BookDatas", data.ID);

        db.Update<BookData>("BookDatas", data);
    }



    /// <summary>
    /// The Ticks check is not expected to hold at run time, so these calls do not run; they only
    /// reference file and thread members so that IL2CPP's code stripping keeps them.
    /// </summary>
    private static void Xamarin_IL2CPP_MakeSureClassesAreLinked()
    {
        if (DateTime.Now.Ticks == 0)
        {
            new System.IO.FileStream("", System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite, 1);
            new System.IO.FileStream("", System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite, 1, false);
            System.IO.File.Delete(System.IO.FileAccess.ReadWrite.ToString());
            System.IO.File.Exists(System.IO.FileShare.ReadWrite.ToString());
            string.Intern(System.IO.FileOptions.None.ToString());
            System.Threading.Thread.Sleep(System.IO.FileMode.OpenOrCreate.GetHashCode());
        }


    }
}

/// <summary>
/// One stored row per downloaded book; ID is the table key, and Type and TypeNum are the values the
/// book views use.
/// </summary>
public class BookData
{
    public int ID;
    public float Sdvo_progress;
    public float Mdvo_progress;
    public string fileNmae;
    public Boolean isCollection;
    public int Type;
    public int TypeNum;
}


public class LoadingManager
{

    private static LoadingManager _instance;

    /// <summary>
    /// Created once in the constructor. The views copy this reference in their Awake, so assigning
    /// Vo later leaves them reading the old object.
    /// </summary>
    private LoadingVo _vo;

    public List<UIDownloadVo> changUI=new List<UIDownloadVo>();

    private LoadingManager()
    {
        _vo = new LoadingVo();
    }

    public LoadingVo Vo
    {
        get
        {
            return _vo;
        }

        set
        {
            _vo = value;
        }
    }

    public static LoadingManager Instance
    {
        get 
        {
            if (_instance == null)
            {
                _instance = new LoadingManager();
                return _instance;
            }
            else
            {
                return _instance;
            }
        }
    }

    

    public void SetLoadProgress(float progress)
    {
        _vo.LoadProgress = progress;
    }



    public void StartUpdateAsset()
    {
        ValnoniaDebug.Log("$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$");
        // changUI must be set before the dispatch below, because UpdateView's START_UPDATE_ASSET
        // handler sums it through SizeOfAllUpdateAsset.
        changUI = UIManager.instance.UpdateUIScene();

        UIManager.instance.UpdateUIIcon();

        EventListener.dispatchEvent("START_UPDATE_ASSET",new object());
    }

    public void CloseUpdateAsset()
    {

        // Zeroing both totals here is what lets the next SizeOfAllUpdateAsset start from zero.
        Vo.LoadUpdateAsset = 0;
        Vo.AllUpdateAsset = 0;
        changUI.Clear();

        UIManager.instance.changBook.Clear();
        UIManager.instance.changKind.Clear();

        EventListener.dispatchEvent("CLOSE_UPDATE_ASSET",new object());
    }

    public void StartLoadSence()
    {
        EventListener.dispatchEvent("START_LOAD_SENCE", new object());
    }

    public void CloseLoadSence()
    {
        // Progress is reset before the event so the next scene load starts its bar at 0.
        _vo.LoadProgress = 0;
        EventListener.dispatchEvent("CLOSE_LOAD_SENVE", new object());
    }

    public void StartLoadCongfig()
    {
        EventListener.dispatchEvent("START_LOAD_CONFIG", new object());
    }

    public void CloseLoadCongfig()
    {
        EventListener.dispatchEvent("CLOSE_LOAD_CONFIG", new object());
    }


    /// <summary>
    /// 该函数返回的是已下载资源的大小
    /// </summary>
    /// <returns></returns>
    public float SizeOfLoadUpdateAsset()
    {
        // Recomputed from zero on each call; UpdateView makes this call every frame while an
        // update runs.
        Vo.LoadUpdateAsset = 0;

        for (int i = 0; i < changUI.Count;i++)
        {
            Vo.LoadUpdateAsset += changUI[i].LoadedBytes;
        }

        UIManager.instance.SizeOfLoadUpdateIcon();

        return Vo.LoadUpdateAsset;
    }

    /// <summary>
    /// 需要更新的总资源大小
    /// </summary>
    /// <returns></returns>
    public float SizeOfAllUpdateAsset()
    {
        // Adds to the existing total instead of resetting it, so the result is the real total only
        // when CloseUpdateAsset or a new LoadingVo has zeroed it first.
        for (int i = 0; i < changUI.Count;i++)
        {
            Vo.AllUpdateAsset += changUI[i].TotalBytes; 
        }


        
        UIManager.instance.SizeOfAllUpdateIcon();
        return Vo.AllUpdateAsset; 
    }

    /// <summary>
    /// 将整形字节转换为保留小数点后1位的浮点型
    /// </summary>
    /// <param name="b"></param>
    /// <returns></returns>
    public float ConversionMB(float b)
    {
        // Truncates to one decimal place: 5,000,000 bytes is 4.77 MB, times 10 is 47.7, cast to
        // 47, returned as 4.7.
        int size = (int)((b / 1024 / 1024)*10);

        return ((float)size)/10;
    }

    public void SetLoadingObj()
    {
        _vo.IsLoad = true;

        EventListener.dispatchEvent("SET_LOADING_OBJ",new object());
    }

    public void ChangeGeneralBg()
    {
        EventListener.dispatchEvent("CHANGE_GENRRAL_BG",new object());
    }
}

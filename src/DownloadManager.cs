#region System.Namespace
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
#endregion
#region UnityEngine.Namespace
using UnityEngine;
#endregion
#region System.Security.Cryptography
using System.Security.Cryptography;
#endregion
#region LtiJson

using LitJson;

#endregion
public class DownloadManager
{
    #region Construct

    private DownloadManager()
    {
        downloadList = new List<DownThread>();
        waitList = new List<DownloadVo>();
        reloadList = new List<DownloadVo>();
        tempDownloadComplete = new List<DownloadVo>();
        alldataList = new List<DownloadVo>();
        arcardData = new List<VRCardDownloadVo>();
        startcardData = new List<FaceDownloadVo>();
        facecardData = new List<SurfaceDownloadVo>();
        fieldcardData = new List<FieldDownloadVo>();
        arcardpackageData = new List<VRCardPackageDownloadVo>();
        arcardstate = new List<ArCardState>();
        jsoncardstate = new List<ArCardState>();
        Config.pathofpersisternt = Application.persistentDataPath;
        Config.pathoftemporaryCachePath = Application.persistentDataPath;
        UnityEngine.Object.DontDestroyOnLoad(new GameObject("DownloadManager", typeof(Driver)));

        EventListener.dispatchEvent("DOWNLOADMGR_INIT", this);
    }

    //DownloadManager 不是 MonoBehaviour：这个常驻物体把 Unity 的 Update 和 OnApplicationQuit 转给它
    private class Driver : MonoBehaviour
    {
        void Update() { DownloadManager.instance.Update(); }
        void OnApplicationQuit() { DownloadManager.instance.OnApplicationQuit(); }
    }

    #endregion
    #region Static
    public static DownloadManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DownloadManager();
                return _instance;
            }
            else
            {
                return _instance;
            }
        }
    }
    public static bool CheckInternet()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GameObject wifiwiarning = GameObject.Find("NoInternetWarning(Clone)");
            if (wifiwiarning != null)
            {
                return false;
            }
            ValnoniaDebug.Log("没网");

            return false;
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ||
           Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            ValnoniaDebug.Log("有网");
            return true;
        }
        else
        {
            return false;
        }
    }
    public static bool InitCheckInternet()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ||
            Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion

    #region Member

    #region Unity
    void OnApplicationQuit()
    {
        ValnoniaDebug.Log("OnApplicationQuit");
        for (int i = 0; i < downloadList.Count; i++)
        {
            DownThread thread = (DownThread)downloadList[i];
            thread.Destory(false);
        }
    }
    void OnDestory()
    {
        ValnoniaDebug.Log("OnDestory");
        for (int i = 0; i < downloadList.Count; i++)
        {
            DownThread thread = (DownThread)downloadList[i];
            thread.Destory(false);
        }
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    void Update()
    {
        delay -= Time.deltaTime;
        if (delay <= 0)
        {
            delay = DELAY_TIME;
            for (int i = reloadList.Count - 1; i >= 0; i--)
            {
                DownloadVo vo = (DownloadVo)reloadList[i];
                if (vo.error == DownloadVo.Error.download_reload)
                {

                    vo.reloadcount--;
                    if (vo.reloadcount == 0)
                    {
                        vo.reloadcount = DownloadVo.RELOAD_COUNT;
                        vo.error = DownloadVo.Error.download_error;
                        Debug.LogWarning("******************重试多次下载仍然错误:" + vo.name + "*********************");
                    }
                    else
                    {
                        vo.error = DownloadVo.Error.no;
                        Debug.LogWarning("******************重新下载:" + vo.name + "*********************");
                        reloadList.Remove(vo);
                        AddLoad(vo);
                    }
                }
            }

            while (tempDownloadComplete.Count > 0)
            {
                tempDownloadComplete.RemoveAt(0);
            }
        }
    }
    #endregion
    #region Private
    private DownThread FindThread(DownloadVo vo)
    {
        for (int i = 0; i < downloadList.Count; i++)
        {
            DownThread temp = (DownThread)downloadList[i];
            if (vo == temp.data)
            {
                return temp;
            }
        }
        return null;
    }
    #endregion
    #region Public
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void OnDownloadError(DownThread dThread)
    {
        //单个文件的下载线程（DownloadFile）不在下载队列里，没有可重新下载的 data
        if (dThread.data == null)
        {
            return;
        }
        //出错的线程下载完其余文件后仍调用 OnDownloadComplete，由它退出下载队列；这里只记下重新下载
        ValnoniaDebug.Log("添加到重新下载列表");
        dThread.data.error = DownloadVo.Error.download_reload;
        if (!reloadList.Contains(dThread.data))
        {
            reloadList.Add(dThread.data);
        }
        Debug.LogWarning("******************下载出错:" + dThread.data.name + "*********************");
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void OnDownloadComplete(DownThread dThread)
    {
        dThread.data.start = false;
        dThread.data.loading = false;
        tempDownloadComplete.Add(dThread.data);
        if (tempThread == dThread)
        {
            tempThread = null;
        }
        else
        {
            if (dThread != null)
            {
                downloadList.Remove(dThread);
            }
            curDownloadCount--;
            if (curDownloadCount < MAX_DOWNLOAD)
            {
                if (waitList.Count > 0)
                {
                    DownloadVo vo = waitList[0];
                    waitList.RemoveAt(0);
                    AddLoad(vo);
                }
            }
        }
    }


    public DownloadVo AddLoad(string name, bool tempDown = false)
    {
        DownloadVo downloadvo = null;
        for (int i = 0; i < arcardData.Count; i++)
        {
            if (arcardData[i].filename == name)
            {
                downloadvo = arcardData[i];
                break;
            }
        }
        AddLoad(downloadvo, tempDown);
        return downloadvo;
    }

    public DownloadVo GetSurfaceFaceVoByName(string name)
    {
        DownloadVo downloadvo = null;
        for (int i = 0; i < facecardData.Count; i++)
        {
            if (downloadvo == null)
            {
                if (facecardData[i].filename == name)
                {
                    downloadvo = facecardData[i];
                    break;
                }
            }
        }
        return downloadvo;
    }

    public string GetFaceByName(string name)
    {
        string str = string.Empty;
        for (int i = 0; i < facecardData.Count; i++)
        {
            if (facecardData[i].filename == name)
            {
                ValnoniaDebug.Log(facecardData[i].filename + " $$$$$$$$$$$$$$$$$$$$ " + facecardData[i].json.cardType);
                str = facecardData[i].json.cardType;
                break;
            }
        }
        return str;
    }

    public void SetTypeAndNumOfName(string name)
    {
        for (int i = 0; i < facecardData.Count; i++)
        {
            if (facecardData[i].filename == name)
            {
                this.type = facecardData[i].field;
                this.typeNum = facecardData[i].type;
                this.fileName = facecardData[i].filename;
            }
        }
    }

    /// <summary>
    /// 根据素材图的名字添加到下载队列
    /// </summary>
    public DownloadVo AddSurfaceLoad(string name, bool tempDown = false)
    {
        DownloadVo downloadvo = null;
        for (int i = 0; i < facecardData.Count; i++)
        {
            if (downloadvo == null)
            {
                if (facecardData[i].filename == name)
                {
                    downloadvo = facecardData[i];
                    ValnoniaDebug.Log(facecardData[i].dat.remoteUrl);
                    ValnoniaDebug.Log(facecardData[i].xml.remoteUrl);
                    ValnoniaDebug.Log(facecardData[i].json.remoteUrl);
                    ValnoniaDebug.Log(facecardData[i].icon.remoteUrl);
                    break;
                }
            }
        }
        AddLoad(downloadvo, tempDown);
        return downloadvo;
    }


    /// <summary>
    /// 下载资源
    /// </summary>
    public void AddSurfaceLoadByName(string name)
    {
        SurfaceDownloadVo downloadvo = null;
        for (int i = 0; i < facecardData.Count; i++)
        {
            if (downloadvo == null)
            {
                if (facecardData[i].filename == name)
                {
                    downloadvo = facecardData[i];
                    ValnoniaDebug.Log("封面对应的识别图数据的路径：" + facecardData[i].dat.remoteUrl);
                }
            }
        }
        if (downloadvo == null)
        {
            ValnoniaDebug.Log("找不到这个类型");
            return;
        }
        ValnoniaDebug.Log("加载或下载" + downloadvo.ChName + "的识别图数据");
        DownThread dThread1 = new DownThread(downloadvo.dat);
        Thread thread = new Thread(dThread1.DownloadFile);
        thread.Start();

        DownThread dThread2 = new DownThread(downloadvo.xml);
        Thread thread2 = new Thread(dThread2.DownloadFile);
        thread2.Start();

        DownThread dThread3 = new DownThread(downloadvo.json);
        Thread thread3 = new Thread(dThread3.DownloadFile);
        thread3.Start();

        DownThread dThread4 = new DownThread(downloadvo.icon);
        Thread thread4 = new Thread(dThread4.DownloadFile);
        thread4.Start();
    }

    public bool IsSurfaceCompleted(string name)
    {
        SurfaceDownloadVo downloadVo = null;
        for (int i = 0; i < facecardData.Count; i++)
        {
            if (downloadVo == null)
            {
                if (facecardData[i].filename == name)
                {
                    downloadVo = facecardData[i];
                    break;
                }
            }
        }
        if (downloadVo != null && downloadVo.DownloadCompleted) return true;
        else return false;
    }
    public string GetARCardJsonPathFromFaceByName(string name)
    {
        SurfaceDownloadVo downloadvo = null;
        string path = string.Empty;
        for (int i = 0; i < facecardData.Count; i++)
        {
            if (downloadvo == null)
            {
                if (facecardData[i].filename == name)
                {
                    downloadvo = facecardData[i];
                    path = downloadvo.json.localUrl;
                    break;
                }
            }
        }
        return path;
    }

    public string GetArcardDownloadPathByName(string name)
    {
        VRCardDownloadVo downloadvo = null;
        string path = string.Empty;
        for (int i = 0; i < arcardData.Count; i++)
        {
            if (downloadvo == null)
            {
                if (arcardData[i].filename == name && arcardData[i].field == type
                    && arcardData[i].type == typeNum)
                {
                    downloadvo = arcardData[i];
                    path = downloadvo.data.fileLocalUrl;
                    break;
                }
            }
        }
        if (downloadvo == null)
        {
            ValnoniaDebug.Log("vo is  null");
        }
        return path;
    }




    public DownloadVo AddLoad(ArcardType type, int index, bool tempDown = false)
    {
        if (index >= arcardData.Count) return null;
        VRCardDownloadVo downloadvo = arcardData[index];
        AddLoad(downloadvo, tempDown);
        return downloadvo;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddLoad(DownloadVo vo, bool tempDown = false)
    {
        ValnoniaDebug.Log("add load");
        if (vo != null)
        {
            vo.error = DownloadVo.Error.download_error;
            if (waitList.Contains(vo))
            {
                ValnoniaDebug.Log("此下载已放入缓冲列表:" + vo.name);
                return;
            }
            if (FindThread(vo) != null)
            {
                ValnoniaDebug.Log("重复下载:" + vo.name);
                return;
            }
            if (curDownloadCount < MAX_DOWNLOAD || tempDown)
            {
                ValnoniaDebug.Log("当前Ar卡下载数量 " + MAX_DOWNLOAD);
                DownThread dThread = new DownThread(vo);
                if (tempThread == null && tempDown)
                {
                    ValnoniaDebug.Log("this.tempThread = dThread;:" + vo.name);
                    tempThread = dThread;
                }
                else
                {
                    ValnoniaDebug.Log("downloadList.Add(dThread);:" + vo.name);
                    downloadList.Add(dThread);
                    curDownloadCount++;
                }
                Thread thread = new Thread(dThread.Down);
                thread.Start();
            }
            else
            {
                ValnoniaDebug.Log("等待下载:" + vo.name);
                waitList.Add(vo);
            }
        }
        else
        {
            ValnoniaDebug.Log("add load is null");
        }
    }
    public List<SurfaceDownloadVo> GetSurfaceDownLoadVoList()
    {
        return facecardData;
    }
    public List<FieldDownloadVo> GetFieldDownLoadVoList()
    {
        return fieldcardData;
    }


    public bool IsDownLoadInitFaceCompleted(bool down)
    {
        if (startcardData != null)
        {
            if (startcardData[0].DownloadCompleted)
            {
                return true;
            }
        }
        return false;
    }
    public DownloadVo GetInitFaceVo()
    {
        return startcardData[0];
    }
    public DownloadVo GetSurfaceVoByName(string name)
    {
        SurfaceDownloadVo downloadvo = null;
        for (int i = 0; i < facecardData.Count; i++)
        {
            if (facecardData[i].filename == name)
            {
                downloadvo = facecardData[i];
                break;
            }
        }
        return downloadvo;
    }
    public float ProgressOfDownloadInitFace()
    {
        return startcardData[0].Progress;
    }
    public void DownLoadInitFace()
    {
        DownThread dThread1 = new DownThread(startcardData[0].dat);
        Thread thread = new Thread(dThread1.DownloadFile);
        thread.Start();
        DownThread dThread2 = new DownThread(startcardData[0].xml);
        Thread thread2 = new Thread(dThread2.DownloadFile);
        thread2.Start();
    }
    public void DownLoadModelByName(DownloadVo vo)
    {
        VRCardDownloadVo dUrldVo = vo as VRCardDownloadVo;
        if (dUrldVo == null)
        {
            ValnoniaDebug.Log("DownLoadModelByName is null");
            return;
        }
        AddLoad(dUrldVo, true);
        ValnoniaDebug.Log(" 启动下载 " + dUrldVo.filename);
    }

    public void SetStateOfArcardPackegeDatState(DownloadVo vo, bool b)
    {
        string name = string.Empty;
        if (vo is FaceDownloadVo)
        {
            name = (vo as FaceDownloadVo).filename;
        }
        else if (vo is SurfaceDownloadVo)
        {
            name = (vo as SurfaceDownloadVo).filename;
        }
        bool isCreate = false;
        for (int i = 0; i < arcardstate.Count; i++)
        {
            ValnoniaDebug.Log(arcardstate[i].m_name);
            if (arcardstate[i].m_name == name)
            {
                ArCardState temp = arcardstate[i];
                temp.m_start = b;
                arcardstate[i] = temp;
                isCreate = true;
                break;
            }
        }
        if (!isCreate)
        {
            ArCardState state = new ArCardState();
            state.m_name = name;
            state.m_start = b;
            arcardstate.Add(state);
        }
    }

    public void ResetDat()
    {
        arcardstate.Clear();
    }
    public void SetStateOfArcardPackegeJsonState(DownloadVo vo, bool b)
    {
        string name = string.Empty;
        if (vo is FaceDownloadVo)
        {
            name = (vo as FaceDownloadVo).filename;
        }
        else if (vo is SurfaceDownloadVo)
        {
            name = (vo as SurfaceDownloadVo).filename;
        }
        bool isCreate = false;
        for (int i = 0; i < jsoncardstate.Count; i++)
        {
            if (jsoncardstate[i].m_name == name)
            {
                ArCardState temp = jsoncardstate[i];
                temp.m_start = b;
                jsoncardstate[i] = temp;
                isCreate = true;
                break;
            }
        }
        if (!isCreate)
        {
            ArCardState state = new ArCardState();
            state.m_name = name;
            state.m_start = b;
            jsoncardstate.Add(state);
        }
    }
    public void SetStateOfArcardPackegeJsonState(string name, bool b)
    {
        bool isCreate = false;
        for (int i = 0; i < jsoncardstate.Count; i++)
        {
            if (jsoncardstate[i].m_name == name)
            {
                ArCardState temp = jsoncardstate[i];
                temp.m_start = b;
                jsoncardstate[i] = temp;
                isCreate = true;
                break;
            }
        }
        if (!isCreate)
        {
            ArCardState state = new ArCardState();
            state.m_name = name;
            state.m_start = b;
            jsoncardstate.Add(state);
        }
    }
    public bool IsStateOfArcardPackegeJsonLoaded(string name)
    {
        for (int i = 0; i < jsoncardstate.Count; i++)
        {
            ValnoniaDebug.Log(jsoncardstate[i].m_name + name);
            if (jsoncardstate[i].m_name == name)
            {
                return true;
            }
        }
        return false;
    }
    public int GetCountOfDataLoaded()
    {
        return this.arcardstate.Count;
    }
    public bool IsStateOfArcardPackegeDatLoaded(DownloadVo vo)
    {
        string name = string.Empty;
        if (vo is FaceDownloadVo)
        {
            name = (vo as FaceDownloadVo).filename;
        }
        else if (vo is SurfaceDownloadVo)
        {
            name = (vo as SurfaceDownloadVo).filename;
        }
        for (int i = 0; i < arcardstate.Count; i++)
        {
            if (arcardstate[i].m_name == name)
            {
                return true;
            }
        }

        return false;
    }
    public bool IsStateOfArcardPackegeJsonLoaded(DownloadVo vo)
    {
        string name = string.Empty;
        if (vo is FaceDownloadVo)
        {
            name = (vo as FaceDownloadVo).filename;
        }
        else if (vo is SurfaceDownloadVo)
        {
            name = (vo as SurfaceDownloadVo).filename;
        }
        for (int i = 0; i < jsoncardstate.Count; i++)
        {
            if (jsoncardstate[i].m_name == name)
            {
                return true;
            }
        }

        return false;
    }

    public bool AllArcardDownloadComplete()
    {
        int i;
        for (i = 0; i < arcardData.Count; i++) {
            if (!arcardData[i].DownloadCompleted) {
                break;
            }
        }
        return i == arcardData.Count;
    }



    public void Pause(DownloadVo vo)
    {
        DownThread dThread = FindThread(vo);
        if (dThread != null)
        {
            dThread.Destory(false);
            //停下的线程不再属于这个下载，继续（Resume/AddLoad）时从已下载的位置开新线程
            downloadList.Remove(dThread);
            if (vo is VRCardPackageDownloadVo)
            {
                VRCardPackageDownloadVo pvo = vo as VRCardPackageDownloadVo;
            }
        }
    }
    public void Resume(DownloadVo vo)
    {
        DownThread dThread = FindThread(vo);
        if (dThread != null)
        {
            dThread.Resume();
            if (vo is VRCardPackageDownloadVo)
            {
                VRCardPackageDownloadVo pvo = vo as VRCardPackageDownloadVo;
            }
        }
        else
        {
            AddLoad(vo);
            if (vo is VRCardPackageDownloadVo)
            {
                VRCardPackageDownloadVo pvo = vo as VRCardPackageDownloadVo;
            }
        }
    }
    public void Delete(DownloadVo vo)
    {
        if (vo == null) return;
        DownThread dThread = FindThread(vo);

        if (dThread != null)
        {
            ValnoniaDebug.Log("线程不为空!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            dThread.Destory(true);
            downloadList.Remove(dThread);
        }
        else
        {
            if (vo is VRCardDownloadVo)
            {
                VRCardDownloadVo dVo = vo as VRCardDownloadVo;
                if (File.Exists(dVo.data.localUrl))
                {
                    File.Delete(dVo.data.localUrl);
                }
            }
            else if (vo is VRCardPackageDownloadVo)
            {
                VRCardPackageDownloadVo pVo = vo as VRCardPackageDownloadVo;
                ValnoniaDebug.Log("删除文件!!!!!!!!!!!!!!!");
                for (int i = 0; i < pVo.downloads.Count; i++)
                {
                    if (File.Exists(pVo.downloads[i].data.localUrl))
                    {
                        File.Delete(pVo.downloads[i].data.localUrl);
                    }
                }
            }
            else if (vo is FieldDownloadVo)
            {
                FieldDownloadVo pVo = vo as FieldDownloadVo;

                if (File.Exists(pVo.icon.localUrl))
                {
                    File.Delete(pVo.icon.localUrl);
                }
            }
            else if (vo is FaceDownloadVo)
            {
                FaceDownloadVo pVo = vo as FaceDownloadVo;

                if (File.Exists(pVo.dat.localUrl))
                {
                    File.Delete(pVo.dat.localUrl);
                }
                if (File.Exists(pVo.xml.localUrl))
                {
                    File.Delete(pVo.xml.localUrl);
                }
            }
            else if (vo is SurfaceDownloadVo)
            {
                SurfaceDownloadVo pVo = vo as SurfaceDownloadVo;
                if (File.Exists(pVo.icon.localUrl))
                {
                    File.Delete(pVo.icon.localUrl);
                }
                if (File.Exists(pVo.xml.localUrl))
                {
                    File.Delete(pVo.xml.localUrl);
                }
                if (File.Exists(pVo.dat.localUrl))
                {
                    File.Delete(pVo.dat.localUrl);
                }
                if (File.Exists(pVo.json.localUrl))
                {
                    File.Delete(pVo.json.localUrl);
                }
            }
        }
        vo.Clear();
    }
    public void DeleteAllArcard()
    {
        for (int i = 0; i < arcardData.Count; i++)
        {
            VRCardDownloadVo vo = (VRCardDownloadVo)arcardData[i];
            Delete(vo);
        }
        arcardData.Clear();
    }
    public void DeleteinitFace()
    {
        for (int i = 0; i < fieldcardData.Count; i++)
        {
            FieldDownloadVo vo = (FieldDownloadVo)fieldcardData[i];
            Delete(vo);
            vo.icon.LoadedBytes = 0;
        }
        fieldcardData.Clear();
    }
    public void DeleteAllSurface()
    {
        for (int i = 0; i < facecardData.Count; i++)
        {
            SurfaceDownloadVo vo = (SurfaceDownloadVo)facecardData[i];
            Delete(vo);
            vo.dat.LoadedBytes = 0;
        }
        facecardData.Clear();
    }
    public VRCardDownloadVo GetArcardDownloadByName(string name)
    {
        for (int i = 0; i < arcardData.Count; i++)
        {
            if (arcardData[i].filename == name && arcardData[i].field == this.type
                && arcardData[i].type == this.typeNum)
            {
                return arcardData[i];
            }
        }
        return null;
    }
    public string GetPathOfSurfaceTypeByFieldAndType(int field, int type)
    {
        string path = string.Empty;
        for (int i = 0; i < facecardData.Count; i++)
        {
            if (type == facecardData[i].type && field == facecardData[i].field)
            {
                path = facecardData[i].icon.fileLocalUrl;
                break;
            }
        }
        return path;
    }
    public void Updata(DownloadVo vo)
    {
        Delete(vo);
        AddLoad(vo);
    }
    public bool CanTrackableTypeLoadModel(string name)
    {
        for (int i = 0; i < facecardData.Count; i++)
        {
            if (facecardData[i].filename == name)
            {
                return false;
            }
        }
        return true;
    }
    #region 私有成员
    public static string getFileHash(string filePath)
    {
        FileStream fileStream = null;
        try
        {
            fileStream = new FileStream(filePath, FileMode.Open);
            int length = (int)fileStream.Length;
            byte[] buffer = new byte[length];
            fileStream.Read(buffer, 0, length);
            fileStream.Close();
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] buffer2 = md5.ComputeHash(buffer);
            string text = string.Empty;

            byte[] array = buffer2;
            foreach (byte b in array)
            {
                text = text + b.ToString("x2");
            }
            return text;
        }
        catch (FileNotFoundException ex)
        {
            System.Console.WriteLine(ex.Message);
            return string.Empty;
        }
    }
    public bool ReadConfigFile(DownloadVo vo)
    {
        ValnoniaDebug.Log("开始读取配置文件" + (vo as SurfaceDownloadVo).filename);
        string localcfgFile = (vo as SurfaceDownloadVo).json.localUrl;
        string jstr = string.Empty;
        ValnoniaDebug.Log("config读取本地JsonBuilder :" + localcfgFile);
        try
        {
            jstr = ReadLocalCfg(localcfgFile);
            ValnoniaDebug.Log("读到的json: " + jstr);
            JsonData data = JsonMapper.ToObject(jstr);
            int num = data["AR_list"].Count;
            int fieldNum = 0;
            int typeNum = 0;
            VRCardPackageDownloadVo vrCardPackageData = new VRCardPackageDownloadVo();

            for (int i = 0; i < num; i++)
            {
                VRCardDownloadVo vo1 = CreateVRCardDown(i, data);
                fieldNum = vo1.field;
                typeNum = vo1.type;
                vrCardPackageData.downloads.Add(vo1);
            }
            vrCardPackageData.name = typeNum.ToString() + fieldNum.ToString();
            vrCardPackageData.type = typeNum;
            vrCardPackageData.field = fieldNum;

            ValnoniaDebug.Log("配置文件读取完成");

            //同一本书的包只登记一次，卡片也只随它登记一次
            if (!hasVoOfName(vrCardPackageData.name))
            {
                foreach (VRCardDownloadVo vo1 in vrCardPackageData.downloads)
                {
                    ProgressCala.Calculate(vo1, false);//* 计算每个字节流中对应的进度
                    arcardData.Add(vo1);
                    alldataList.Add(vo1);
                }

                arcardpackageData.Add(vrCardPackageData);
                ValnoniaDebug.Log(vrCardPackageData.name + " @@@@");
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError("json 文件错误");
            ErrorWork work;
            work.messsage = "文件错误,请删除该类，并重新下载！";
            work.ea = ErrorAction.no;
            EventListener.dispatchEvent("ERROR_MESSAGE", work);
        }
        return true;
    }

    /// <summary>
    /// 是否已经有这个包了
    /// </summary>
    /// <param name="name">名字</param>
    /// <returns>返回</returns>
    public bool hasVoOfName(string name)
    {
        for (int i = 0; i < arcardpackageData.Count; i++)
        {
            if (arcardpackageData[i].name == name)
                return true;
        }
        return false;
    }
    /// <summary>
    /// 下载后获取数据
    /// </summary>
    /// <param name="type">种类</param>
    /// <param name="field">领域</param>
    /// <returns>获取pVO</returns>
    public VRCardPackageDownloadVo GetArcardPackage(int type, int field)//* type大类 field小类
    {
        VRCardPackageDownloadVo pVo = null;
        for (int i = 0; i < arcardpackageData.Count; i++)
        {
            if (type == arcardpackageData[i].type && field == arcardpackageData[i].field)
            {
                pVo = arcardpackageData[i];
            }
        }
        if (pVo == null)
        {
            ValnoniaDebug.Log("空的" + type + " : " + field);
        }
        return pVo;
    }
    /// <summary>
    /// 下载后获取数据
    /// </summary>
    /// <param name="field">领域</param>
    /// <returns>获取pVO list</returns>
    public List<SurfaceDownloadVo> GetSurfaceList(int field)
    {
        List<SurfaceDownloadVo> downloadVoList = new List<SurfaceDownloadVo>();
        for (int i = 0; i < facecardData.Count; i++)
        {
            if (field == (facecardData[i] as SurfaceDownloadVo).field)
            {
                downloadVoList.Add(facecardData[i]);
            }
        }
        return downloadVoList;
    }
    /// <summary>
    /// 下载后获取数据
    /// </summary>
    /// <param name="type">种类</param>
    /// <param name="field">领域</param>
    /// <returns>获取pVO</returns>
    public SurfaceDownloadVo GetSurface(int type, int field)
    {
        SurfaceDownloadVo pVo = null;
        for (int i = 0; i < facecardData.Count; i++)
        {
            if (type == (facecardData[i] as SurfaceDownloadVo).type && field == (facecardData[i] as SurfaceDownloadVo).field)
            {
                pVo = facecardData[i];
            }
        }
        return pVo;
    }
    public SurfaceDownloadVo GetSurface(string filename)
    {
        SurfaceDownloadVo pVo = null;
        for (int i = 0; i < facecardData.Count; i++)
        {
            if (facecardData[i].filename == filename)
            {
                pVo = facecardData[i];
                break;
            }
        }
        return pVo;
    }
    public void ReadInitFile()
    {
        ValnoniaDebug.Log("开始读取InitJson配置文件");
        JsonVo jsVo = new JsonVo();
        for (int i = 0; i < UIManager.instance.jsonList.Count; i++)
        {
            if (UIManager.instance.jsonList[i].filename == ConfigFile.JsonName[JsonID.InitJson])
            {
                jsVo = UIManager.instance.jsonList[i];
            }
        }
        JsonData data = ConfigFile.Read(jsVo.js.remoteUrl, jsVo.js.localUrl, jsVo.js.localDir);
        try
        {
            ValnoniaDebug.Log("开始解析json");
            int num = data["Start_list"].Count;
            ValnoniaDebug.Log(data);
            for (int i = 0; i < num; i++)
            {
                FaceDownloadVo vo = CreateInitDownVo(i, data, "Start_list");
                ProgressCala.Calculate(vo, true);
                startcardData.Add(vo);
                alldataList.Add(vo);
            }
            SetStateOfArcardPackegeJsonState("InitFile", true);
            ValnoniaDebug.Log("配置文件InitJson读取完成");
        }
        catch (System.Exception ex)
        {
            ValnoniaDebug.Log(ex.StackTrace);
            Debug.LogError("json 文件错误");
            ErrorWork work;
            work.messsage = "文件错误,请删除该类，并重新下载！";
            work.ea = ErrorAction.no;
            EventListener.dispatchEvent("ERROR_MESSAGE", work);
        }
    }
    public void ReadFaceFile()
    {
        ValnoniaDebug.Log("开始读取JsonBuildingFace配置文件 ");
        JsonVo jsVo = new JsonVo();
        for (int i = 0; i < UIManager.instance.jsonList.Count; i++)
        {
            if (UIManager.instance.jsonList[i].filename == ConfigFile.JsonName[JsonID.JsonBuildingFace])
            {
                jsVo = UIManager.instance.jsonList[i];
            }
        }
        JsonData data = ConfigFile.Read(jsVo.js.remoteUrl, jsVo.js.localUrl, jsVo.js.localDir);
        try
        {
            int num = (data["Face_list"] as JsonData).Count;
            for (int i = 0; i < num; i++)
            {
                SurfaceDownloadVo vo = CreateSurfaceDownVo(i, data, "Face_list");
                ProgressCala.Calculate(vo, false);
                facecardData.Add(vo);
                alldataList.Add(vo);
            }
            num = (data["Field_list"] as JsonData).Count;
            for (int i = 0; i < num; i++)
            {
                FieldDownloadVo vo = CreateFieldDownVo(i, data, "Field_list");
                ProgressCala.Calculate(vo, true);
                fieldcardData.Add(vo);
                alldataList.Add(vo);
            }
            SetStateOfArcardPackegeJsonState("FaceFile", true);
            ConfigReaded = true;
            ValnoniaDebug.Log("配置文件JsonBuildingFace读取完成");
        }
        catch (System.Exception ex)
        {
            ValnoniaDebug.Log(ex.StackTrace);
            Debug.LogError("json 文件错误");
            ErrorWork work;
            work.messsage = "文件错误,请删除该类，并重新下载！";
            work.ea = ErrorAction.no;
            EventListener.dispatchEvent("ERROR_MESSAGE", work);
        }
    }
    private string ReadJsonText(string localpath, string webpath, string cachpath, string filename)
    {
        string data = string.Empty;
        //* 本地暂时无网络直接读本地文件
        if (!InitCheckInternet())
        {
            ValnoniaDebug.Log("***读取本地JsonBuilder" + localpath);
            data = ReadLocalCfg(localpath);
        }
        else
        {
            ValnoniaDebug.Log("读取网络配置文件并写入本地");
            StreamWriter sw = null;
            FileStream fStream = null;
            string filePath = string.Empty;
            filePath = cachpath + filename;
            ValnoniaDebug.Log(filePath);
            if (!File.Exists(filePath))
            {
                Directory.CreateDirectory(cachpath);
                fStream = new FileStream(filePath, FileMode.Create);
            }
            else
            {
                fStream = File.OpenWrite(filePath);
            }
            try
            {
                ValnoniaDebug.Log("读取网络JsonBuilder" + webpath);
                data = GetUrltoHtml(webpath + "?v" + UnityEngine.Random.Range(0, 1.0f));
                if (data == null || data == string.Empty)
                {
                    if (fStream.Length > 0)
                    {
                        ValnoniaDebug.Log("读取本地JsonBuilder###############" + filePath);
                        data = ReadLocalCfg(filePath);
                    }
                    else
                    {
                        ValnoniaDebug.Log("读取本地JsonBuilder" + localpath);
                        data = ReadLocalCfg(localpath);
                    }
                }
                sw = new StreamWriter(fStream);
                sw.Write(data);
                sw.Flush();
                fStream.SetLength(fStream.Position);
                sw.Close();
                sw.Dispose();
                fStream.Close();
                fStream.Dispose();
            }
            catch (Exception ex)
            {
                //* 保证能读取到配置文件
                ValnoniaDebug.Log("下载配置文件超时，改为读取本地文件:" + ex.StackTrace);
                PromptManager.Instance.BadSignal();
                if (sw != null)
                {
                    sw.Close();
                    sw.Dispose();
                }
                if (fStream != null)
                {
                    fStream.Close();
                    fStream.Dispose();
                }
                data = ReadLocalCfg(filePath);
            }
        }
        ValnoniaDebug.Log(data);
        return data;
    }
    private static VRCardDownloadVo CreateVRCardDown(int index, JsonData data)
    {
        VRCardDownloadVo vo = new VRCardDownloadVo();
        try
        {
            vo.name = (data["AR_list"][index]["englishname"]).ToString().ToLower();
            vo.filename = (data["AR_list"][index]["filename"]).ToString().ToLower();
            vo.chname = (data["AR_list"][index]["name"]).ToString();
            vo.type = System.Convert.ToInt32((data["AR_list"][index]["type"]).ToString());
            vo.field = System.Convert.ToInt32((data["AR_list"][index]["field"]).ToString());
            vo.description = (data["AR_list"][index]["description"]).ToString();
            vo.actioncount = System.Convert.ToInt32((data["AR_list"][index]["actioncount"]).ToString());
            vo.cardtype = System.Convert.ToInt32((data["AR_list"][index]["cardtype"]).ToString());
            vo.soundtype = System.Convert.ToInt32((data["AR_list"][index]["soundtype"]).ToString());
            vo.data.version = (int)System.Convert.ToInt64((data["AR_list"][index]["assetbundle_version"]).ToString());
            vo.data.totalBytes = System.Convert.ToInt64((data["AR_list"][index]["assetbundle_totalBytes"]).ToString());
            vo.data.remoteUrl = ConfigFile.ConvertNewWebPath((data["AR_list"][index]["assetbundle_remoteUrl"]).ToString());
            vo.data.localUrl = CacheFilePath(data["AR_list"][index]["assetbundle_localUrl"]);
            vo.data.localDir = CacheFilePath(data["AR_list"][index]["assetbundle_localDir"]);
            vo.data.name = (data["AR_list"][index]["assetbundle_name"]).ToString();
            vo.data.md5 = (data["AR_list"][index]["assetbundle_loadedBytes"]).ToString();
            vo.icon.version = (int)System.Convert.ToInt64((data["AR_list"][index]["icon_version"]).ToString());
            vo.icon.totalBytes = System.Convert.ToInt64((data["AR_list"][index]["icon_totalBytes"]).ToString());
            vo.icon.remoteUrl = ConfigFile.ConvertNewWebPath((data["AR_list"][index]["icon_remoteUrl"]).ToString());
            vo.icon.localUrl = CacheFilePath(data["AR_list"][index]["icon_localUrl"]);
            vo.icon.localDir = CacheFilePath(data["AR_list"][index]["icon_localDir"]);
            vo.icon.name = (data["AR_list"][index]["icon_name"]).ToString();
            vo.icon.md5 = (data["AR_list"][index]["icon_loadedBytes"]).ToString();
        }
        catch (System.Exception ex)
        {
            Debug.LogError("json 文件错误");
            ErrorWork work;
            work.messsage = "文件错误,请删除该类，并重新下载！";
            work.ea = ErrorAction.no;
            EventListener.dispatchEvent("ERROR_MESSAGE", work);
        }
        return vo;
    }
    private static FaceDownloadVo CreateInitDownVo(int index, JsonData data, string head)
    {
        FaceDownloadVo vo = new FaceDownloadVo();
        try
        {
            vo.filename = (data[head][index]["filename"]).ToString();
            vo.name = (data[head][index]["filename"]).ToString();
            vo.dat.version = System.Convert.ToInt32((data[head][index]["dat_version"]).ToString());
            vo.dat.totalBytes = System.Convert.ToInt64((data[head][index]["dat_totalBytes"]).ToString());
            vo.dat.remoteUrl = ConfigFile.ConvertNewWebPath((data[head][index]["dat_remoteUrl"]).ToString());
            vo.dat.localUrl = CacheFilePath(data[head][index]["dat_localUrl"]);
            vo.dat.localDir = CacheFilePath(data[head][index]["dat_localDir"]);
            vo.dat.name = (data[head][index]["dat_name"]).ToString();
            vo.dat.md5 = (data[head][index]["dat_loadedBytes"]).ToString();

            vo.xml.version = System.Convert.ToInt32((data[head][index]["xml_version"]).ToString());
            vo.xml.totalBytes = System.Convert.ToInt64((data[head][index]["xml_totalBytes"]).ToString());
            vo.xml.remoteUrl = ConfigFile.ConvertNewWebPath(ConfigFile.ConvertNewWebPath((data[head][index]["xml_remoteUrl"]).ToString()));
            vo.xml.localUrl = CacheFilePath(data[head][index]["xml_localUrl"]);
            vo.xml.localDir = CacheFilePath(data[head][index]["xml_localDir"]);
            vo.xml.name = (data[head][index]["xml_name"]).ToString();
            vo.xml.md5 = (data[head][index]["xml_loadedBytes"]).ToString();
        }
        catch (System.Exception ex)
        {
            Debug.LogError("json 文件错误");
            ErrorWork work;
            work.messsage = "文件错误,请删除该类，并重新下载！";
            work.ea = ErrorAction.no;
            EventListener.dispatchEvent("ERROR_MESSAGE", work);
        }
        return vo;
    }
    private static FieldDownloadVo CreateFieldDownVo(int index, JsonData data, string head)
    {
        FieldDownloadVo vo = new FieldDownloadVo();
        try
        {
            vo.name = (data[head][index]["name"]).ToString();
            vo.chname = (data[head][index]["name"]).ToString();
            vo.description = (data[head][index]["description"]).ToString();
            vo.field = System.Convert.ToInt32((data[head][index]["field"]).ToString());
            vo.icon.version = System.Convert.ToInt32((data[head][index]["icon_version"]).ToString());
            vo.icon.totalBytes = System.Convert.ToInt64((data[head][index]["icon_totalBytes"]).ToString());
            vo.icon.remoteUrl = ConfigFile.ConvertNewWebPath((data[head][index]["icon_remoteUrl"]).ToString());
            vo.icon.localUrl = CacheFilePath(data[head][index]["icon_localUrl"]);
            vo.icon.localDir = CacheFilePath(data[head][index]["icon_localDir"]);
            vo.icon.name = ".png";
        }
        catch (System.Exception ex)
        {
            Debug.LogError("json 文件错误");
            ErrorWork work;
            work.messsage = "文件错误,请删除该类，并重新下载！";
            work.ea = ErrorAction.no;
            EventListener.dispatchEvent("ERROR_MESSAGE", work);
        }
        return vo;
    }
    private static SurfaceDownloadVo CreateSurfaceDownVo(int index, JsonData data, string head)
    {
        SurfaceDownloadVo vo = new SurfaceDownloadVo();
        try
        {
            vo.name = (data[head][index]["filename"]).ToString();
            vo.filename = (data[head][index]["filename"]).ToString();
            vo.ChName = (data[head][index]["ChName"]).ToString();
            vo.description = (data[head][index]["description"]).ToString();
            vo.type = System.Convert.ToInt32((data[head][index]["Type"]).ToString());
            vo.field = System.Convert.ToInt32((data[head][index]["field"]).ToString());
            vo.dat.version = System.Convert.ToInt32((data[head][index]["dat_version"]).ToString());
            vo.dat.totalBytes = System.Convert.ToInt64((data[head][index]["dat_totalBytes"]).ToString());
            vo.dat.remoteUrl = ConfigFile.ConvertNewWebPath((data[head][index]["dat_remoteUrl"]).ToString());
            vo.dat.localUrl = CacheFilePath(data[head][index]["dat_localUrl"]);
            vo.dat.localDir = CacheFilePath(data[head][index]["dat_localDir"]);
            vo.dat.name = (data[head][index]["dat_name"]).ToString();
            vo.dat.md5 = (data[head][index]["dat_loadedBytes"]).ToString();

            vo.json.version = System.Convert.ToInt32((data[head][index]["json_version"]).ToString());
            vo.json.totalBytes = System.Convert.ToInt64((data[head][index]["json_totalBytes"]).ToString());
            vo.json.remoteUrl = ConfigFile.ConvertNewWebPath((data[head][index]["json_remoteUrl"]).ToString());
            vo.json.localUrl = CacheFilePath(data[head][index]["json_localUrl"]);
            vo.json.localDir = CacheFilePath(data[head][index]["json_localDir"]);
            vo.json.md5 = (data[head][index]["json_loadedBytes"]).ToString();
            vo.json.cardType = (data[head][index]["json_cardType"]).ToString();
            vo.json.name = (data[head][index]["json_name"]).ToString();
            ValnoniaDebug.Log(vo.name + " : "+vo.json.totalBytes);

            vo.xml.version = System.Convert.ToInt32((data[head][index]["xml_version"]).ToString());
            vo.xml.totalBytes = System.Convert.ToInt64((data[head][index]["xml_totalBytes"]).ToString());
            vo.xml.remoteUrl = ConfigFile.ConvertNewWebPath((data[head][index]["xml_remoteUrl"]).ToString());
            vo.xml.localUrl = CacheFilePath(data[head][index]["xml_localUrl"]);
            vo.xml.localDir = CacheFilePath(data[head][index]["xml_localDir"]);
            vo.xml.name = (data[head][index]["xml_name"]).ToString();
            vo.xml.md5 = (data[head][index]["xml_loadedBytes"]).ToString();

            vo.icon.version = System.Convert.ToInt32((data[head][index]["icon_version"]).ToString());
            vo.icon.totalBytes = System.Convert.ToInt64((data[head][index]["icon_totalBytes"]).ToString());
            vo.icon.remoteUrl = ConfigFile.ConvertNewWebPath((data[head][index]["icon_remoteUrl"]).ToString());
            vo.icon.localUrl = CacheFilePath(data[head][index]["icon_localUrl"]);
            vo.icon.localDir = CacheFilePath(data[head][index]["icon_localDir"]);
            vo.icon.name = (data[head][index]["icon_name"]).ToString();
            vo.icon.md5 = (data[head][index]["icon_loadedBytes"]).ToString();
        }
        catch (System.Exception ex)
        {
            Debug.LogError("json 文件错误");
            ErrorWork work;
            work.messsage = "文件错误,请删除该类，并重新下载！";
            work.ea = ErrorAction.no;
            EventListener.dispatchEvent("ERROR_MESSAGE", work);
        }
        return vo;
    }
    private static string CacheFilePath(JsonData relative)
    {
        string basePath = Config.pathoftemporaryCachePath;
        string path = basePath + relative;
        string root = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath)
            .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        string full = Path.GetFullPath(path.Length == 0 ? "." : path);
        if (full != root && !full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.Ordinal))
        {
            throw new IOException("Path is outside the cache folder: " + path);
        }
        return path;
    }
    private string ReadLocalCfg(string path)
    {
        FileStream fStream = File.OpenRead(path);
        if (fStream == null)
        {
            ValnoniaDebug.Log("ReadLocalCfg 读取不到该文件 " + path);
        }
        StreamReader sr = new StreamReader(fStream);
        string text = sr.ReadToEnd();
        sr.Close();
        sr.Dispose();
        fStream.Close();
        fStream.Dispose();
        return text;
    }
    public long GetBytesOfLocalFile(DownloadFileVo downloadVo)
    {
        FileStream fStream = null;
        long length = 0;
        if (!File.Exists(downloadVo.localUrl))
        {
            ValnoniaDebug.Log("不存在此文件");
            return length;
        }
        ValnoniaDebug.Log("读取文件");
        fStream = File.OpenRead(downloadVo.localUrl);
        length = fStream.Length;
        fStream.Close();
        fStream.Dispose();
        fStream = null;
        return length;
    }
    public static string GetUrltoHtml(string Url)
    {
        try
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
            request.Timeout = 5000;
            request.ReadWriteTimeout = 5000;
            WebResponse response = request.GetResponse();
            Stream stream = response.GetResponseStream();
            using (StreamReader reader = new StreamReader(stream))
            {
                string html = reader.ReadToEnd();
                if (html == null)
                {
                    throw new Exception("网络访问超时");
                }
                return html;
            }
        }
        catch (Exception ex)
        {
            ValnoniaDebug.Log("GetUrltoHtml Error" + ex.Message);
        }
        return null;
    }
    #endregion
    #endregion
    #endregion
    #region Datas
    public List<VRCardDownloadVo> arcardData;

    public List<VRCardPackageDownloadVo> arcardpackageData;
    public List<FaceDownloadVo> startcardData;
    public List<SurfaceDownloadVo> facecardData;
    public List<FieldDownloadVo> fieldcardData;
    #endregion
    #region Var
    private List<DownloadVo> reloadList;
    private List<DownloadVo> tempDownloadComplete;
    private List<DownThread> downloadList;
    private List<DownloadVo> waitList;//同时只能下载3个，未下载的在这里等待
    private List<DownloadVo> alldataList;
    private const int MAX_DOWNLOAD = 3;
    private int curDownloadCount = 0;
    public static DownloadManager _instance;
    private float delay = 0;
    private const float DELAY_TIME = 1f;
    private DownThread tempThread;
    //控制是否进入主界面
    [HideInInspector]
    public bool ConfigReaded;
    private List<ArCardState> arcardstate;
    private List<ArCardState> jsoncardstate;
    #endregion

    public int type;
    public int typeNum;
    public string fileName;



    public string GetArcardDownloadChineseNameByName(string name) {
        string chineseName = string.Empty;
        DownloadVo downloadvo = null;
        for (int i = 0; i < arcardData.Count; i++) {
            if (downloadvo == null) {
                if (arcardData[i].filename == name){
                    downloadvo = arcardData[i];
                    break;
                }
            }
        }
        if (downloadvo != null){
            chineseName = (downloadvo as VRCardDownloadVo).chname;
        }
        return chineseName;
    }

    public string GetArcardDownloadEnglishNameByName(string name)
    {
        string englishName = string.Empty;
        DownloadVo downloadvo = null;
        for (int i = 0; i < arcardData.Count; i++)
        {
            if (downloadvo == null)
            {
                if (arcardData[i].filename == name)
                {
                    ValnoniaDebug.Log("********************name:"+name);
                    downloadvo = arcardData[i];
                    break;
                }
            }
        }
        if (downloadvo != null)
        {
            var tempName = (downloadvo as VRCardDownloadVo).name;
            englishName = tempName.Replace("55", string.Empty);
        }
        return englishName;
    }
}

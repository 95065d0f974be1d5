/*
 * Holds the AR scan screen's state in one ARUIVo and announces each change through EventListener,
 * so views read Vo after the matching event. A scan normally runs SetBookName, then
 * IsShowDownPanel, which either opens the download panel or goes straight to DownloadIdentify;
 * DownAllAsset and DownModel switch the panels to progress bars. IsLoad, set through IsLoadAsset,
 * gates the flow: while it is true new cover names are ignored, and only then does ScanFace fire
 * its event. Type, TypeNum and Sdvo are copied from DownloadManager so later calls such as
 * ShowDownModel use the same book.
 */
using UnityEngine;

public class ARUIManager
{
    private static ARUIManager _instance;

    private ARUIVo _vo;

    private SettingVo setVo;//设置参数

    private ARUIManager()
    {
        _vo = new ARUIVo();
        // Taken once at construction; SetTextState consults ShowText on it.
        setVo = SettingManager.Instance.Vo;
    }

    public ARUIVo Vo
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

    public static ARUIManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ARUIManager();
                return _instance;
            }
            else
            {
                return _instance;
            }
        }
    }

    /// <summary>
    /// 设置封面名字！
    /// </summary>
    /// <param name="bookName"></param>
    public void SetBookName(string bookName)
    {
        // While a recognition set is loaded, new cover names are ignored until IsLoadAsset(false)
        // clears the flag.
        if (_vo.IsLoad == false)
        {
            _vo.BookName = bookName;
            _vo.ScanObjectActive = false;
            _vo.TextPrompt = false;
            // DownloadManager resolves the book's type, number and file from the name;
            // IsShowDownPanel reads them back.
            DownloadManager.instance.SetTypeAndNumOfName(bookName);
            EventListener.dispatchEvent("SET_BOOK_NAME", new System.Object());
        }
        else
        {
            ValnoniaDebug.Log("已经加载过封面的识别图!");
        }
    }

    public void Init()
    {
        _vo.ScanObjectActive = true;
        _vo.TextPrompt = true;
        _vo.OldBookName = string.Empty;
        EventListener.dispatchEvent("ARUI_INIT", new System.Object());
    }

    /// <summary>
    /// 是否要显示识别图下载面板
    /// </summary>
    public void IsShowDownPanel()
    {
        _vo.TypeNum = DownloadManager.instance.typeNum;
        _vo.Type = DownloadManager.instance.type;
        _vo.Sdvo = DownloadManager.instance.GetSurface(DownloadManager.instance.fileName);
        // Any progress other than exactly 1 counts as unfinished. For example, at 0.6 the download
        // panel opens when online, and offline it warns and resets the scan through Init.
        if (Vo.Sdvo.Progress != 1)
        {
            ValnoniaDebug.Log("识别图没有下载完成 :" + Vo.Sdvo.Progress);
            if (UIManager.CheckInternet())
            {
                SetDownPanelActive(DownPanel.downPanel_all, true);
            }
            else
            {
                PromptManager.Instance.NoInternetWarn();
                Init();
            }
        }
        else
        {
            ValnoniaDebug.Log("该封面识别图已经下载完成####");
            DownloadIdentify();
                        
        }
    }

    private void SetDownPanelActive(DownPanel panel, bool b)
    {
        _vo.DownPanelActive = b;
        _vo.DownPanelType = panel;
        EventListener.dispatchEvent("DOWN_PANEL_ACTIVE", new System.Object());
    }

    /// <summary>
    /// 加载2D图片
    /// </summary>
    public void DownloadIdentify()
    {
        // The "base_" + filename preference marks a surface already matched; without it, the
        // surface is queued for loading by name.
        if (!PlayerPrefs.HasKey("base_" + _vo.Sdvo.filename))
        {
            ValnoniaDebug.Log("没有" + _vo.Sdvo.filename + " 这个识别图标记");
            DownloadManager.instance.AddSurfaceLoadByName(_vo.Sdvo.filename);
        }
        else
        {
            ValnoniaDebug.Log("识别图下载标志已经完成，没有必要去匹配识别图资源");
        }

        // Hides the download panel before turning on the identify progress bar.
        SetDownPanelActive(DownPanel.downPanel_all, false);
        _vo.IdentifyProgressActive = true;
        EventListener.dispatchEvent("DOWN_IDENTIFY", new System.Object());
    }

    /// <summary>
    /// 设置识别图进度条状态
    /// </summary>
    /// <param name="b"></param>
    public void SetIdentifyProgress( bool b)
    {
        _vo.IdentifyProgressActive = b;
        EventListener.dispatchEvent("DOWN_IDENTIFY_PROGRESS", new System.Object());
    }

    public void SetModelProgress(bool b)
    {
        _vo.ModelProgressActive = b;
        EventListener.dispatchEvent("DOWN_MODEL_PROGRESS", new System.Object());
    }

    public void DownModel()
    {
        _vo.DownPanelActive = false;
        _vo.ModelProgressActive = true;
        EventListener.dispatchEvent("DOWN_MODEL", new System.Object());
    }

    public void DownAllAsset()
    {
        _vo.DownPanelActive = false;
        _vo.IdentifyProgressActive = true;
        EventListener.dispatchEvent("DOWN_ALL_ASSET", new System.Object());
    }
    public void CloseDownAllAsset()
    {
        ValnoniaDebug.Log("关闭下载面板1");
        SetDownPanelActive(DownPanel.downPanel_all, false);
        // Sets the current, shown and previously tracked numbers to one common value before the
        // scan is reinitialised.
        GameManage.instance.SetCurrentShowNum(100000);
        GameManage.instance.currnum = 100000;
        GameManage.instance.oldtrackednum = 100000;
        if (_vo.IsLoad == false)
        {
            Init();
        }    
    }

    //找已经下载好的资源里的模型，弹出下载面板
    public void ShowDownModel()
    {
        VRCardPackageDownloadVo vo = DownloadManager.instance.GetArcardPackage(_vo.TypeNum, _vo.Type);
        // Opens the model panel only while the package's progress is below 1.
        if (vo.NoIconProgress < 1)
        {
            SetDownPanelActive(DownPanel.downPanel_model, true);
        }
    }
    public void CloseDownModel()
    {
        SetDownPanelActive(DownPanel.downPanel_model, false);
    }

    public void CameraDeviceChange()
    {
        EventListener.dispatchEvent("CAMERA_DEVICE_CHANGE", new System.Object());
    }

    public void SetWaitIconActive( bool wait)
    {
        _vo.WaitActie = wait;
        EventListener.dispatchEvent("SET_WAIT_ACTIVE", new System.Object());
    }

    public void IsLoadAsset(bool isload)
    {
        // No event is dispatched; this flag only gates SetBookName, ScanFace and
        // CloseDownAllAsset.
        _vo.IsLoad = isload;
    }

    /// <summary>
    /// 扫描识别图
    /// </summary>
    public void ScanFace()
    {
        if (_vo.IsLoad)
        {
            EventListener.dispatchEvent("SACN_FACE", new System.Object());
        }
        else
        {
            ValnoniaDebug.Log("还没有加载识别图！！");
        }
    }


    /// <summary>
    /// 设置文本状态
    /// </summary>
    /// <param name="state"></param>
    public void SetTextState(bool state)
    {
        // When ShowText is off, TextActive is forced to false, but the event still fires so views
        // hide the text.
        if (setVo.ShowText)
        {
            _vo.TextActive = state;
            EventListener.dispatchEvent("TEXT_STATE", new System.Object());
        }
        else
        {
            _vo.TextActive = false;
            EventListener.dispatchEvent("TEXT_STATE", new System.Object());
        }
    }
    /// <summary>
    /// 设置识别图名字
    /// </summary>
    /// <param name="n"></param>
    public void SetTextName( string n)
    {
        ValnoniaDebug.Log("文本的内容是 $$$ " + n);
        // No event is dispatched, so views see the new name only when they next read Vo.
        _vo.TextName = n;
    }

    /// <summary>
    /// 显示百科界面
    /// </summary>
    public void SetBaiKeState(bool state)
    {
        _vo.BaiKeActive = state;
        EventListener.dispatchEvent("BAIKE_STATE", new System.Object());
    }

    /// <summary>
    /// 实时显示加载模型的进度
    /// </summary>
    /// <param name="modelVo"></param>
    public void ShowModelProgress(DownloadVo modelVo)
    {
        _vo.ModelVo = modelVo;
        EventListener.dispatchEvent("MODEL_DOING_PROGRESS", new System.Object());
    }

    /// <summary>
    /// 是否在遮罩状态
    /// </summary>
    /// <param name="b"></param>
    public void ShowMoedlMask(bool b)
    {
        // Sets IsModel without an event, so views see it only when they next read Vo.
        _vo.IsModel = b;
    }
}

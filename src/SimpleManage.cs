/*
 * Runs one card-model download at a time and hands the card to Modelmanage when the download
 * finishes. StartDownLoad looks up the download record by name, shows the progress display, wait
 * icon and mask, and sets m_DownLoading. Update then polls the record every frame. On a data or
 * icon error it dispatches ERROR_MESSAGE with a restart action; on completion it hides the UI and
 * calls Modelmanage.instance.LoadModel with the stored ShowObject. The ARCORD_DOWNLOAD_COMPLETE
 * event hides the same UI and clears the flag without loading.
 */
using UnityEngine;

public class SimpleManage : MonoBehaviour {
    private LoadBundles m_componetLoadBundles;

    /// <summary>
    /// Update casts this to VRCardDownloadVo, so only card download records may be stored here.
    /// </summary>
    private DownloadVo data;

    private bool m_DownLoading = false;
    public static SimpleManage instance;
    /// <summary>
    /// The card handed to Modelmanage once the download completes.
    /// </summary>
    private ShowObject m_obj;

    void Awake()
    {
        instance = this;
        EventListener.registerEvent("ARCORD_DOWNLOAD_COMPLETE", OnCGFComplete);
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (m_DownLoading && data != null)
        {
            VRCardDownloadVo tmpvo = (data as VRCardDownloadVo);
            // On error the message is dispatched once and m_DownLoading is cleared.
            if (tmpvo.data.error==DownloadVo.Error.download_error||tmpvo.icon.error==DownloadVo.Error.download_error)
            {
                ValnoniaDebug.Log("错误");
                ErrorWork w;
                w.messsage = "文件错误,服务器已更新此类，请后台关闭app，并重新打开！！";
                w.ea = ErrorAction.ReStart;
                m_DownLoading = false;
                EventListener.dispatchEvent("ERROR_MESSAGE", w);
            }
            else 
            {
                ValnoniaDebug.Log(data.Progress+" 模型下载百分比");
                if (data.DownloadCompleted)
                {
                    ValnoniaDebug.Log("文件下载完成");
                    ARUIManager.Instance.SetWaitIconActive(false);
                    m_DownLoading = false;
                    ARUIManager.Instance.ShowMoedlMask(false);
                    ValnoniaDebug.Log("加载");
                    // Modelmanage may still refuse the load if a bundle is held or its time window
                    // has not passed.
                    Modelmanage.instance.LoadModel(m_obj);
                }
            }
        }
	}

    private void OnCGFComplete(object data)
    {
        ValnoniaDebug.Log("文件下载完成");
        ARUIManager.Instance.SetWaitIconActive(false);
        m_DownLoading = false;
        ARUIManager.Instance.ShowMoedlMask(false);
    }

    /// <summary>
    /// Returns true without starting anything when a download is already running. Returns false
    /// when no record exists for the name; the progress display is still shown first.
    /// </summary>
    public bool StartDownLoad(string name,ShowObject obj)
    {
        if (m_DownLoading)
        {
            return true;
        }

        m_obj = obj;
        DownloadVo vo = DownloadManager.instance.GetArcardDownloadByName(name);
        data = vo;
        ARUIManager.Instance.ShowModelProgress(data);
        DownloadManager.instance.Pause(vo);
        DownloadManager.instance.DownLoadModelByName(vo);
        if (vo == null)
        {
            ValnoniaDebug.Log("vo is null");
            return false;
        }
        else
        {
            //vo 不为空，有download
            ValnoniaDebug.Log("vo is Yes");
            ARUIManager.Instance.SetWaitIconActive(true);
        }
        // Set only when a record was found, so Update starts polling only then.
        m_DownLoading = true;
        ARUIManager.Instance.ShowMoedlMask(true);

        return true;
    }

    public bool IsDownLoadingArcard()
    {
        return m_DownLoading;
    }


    /// <summary>
    /// True only when a record exists for the name and it reports the download as complete.
    /// </summary>
    public bool IsArcardDownLoaded(string name)
    {
        ValnoniaDebug.Log(name);
        VRCardDownloadVo vo = DownloadManager.instance.GetArcardDownloadByName(name);
        if (vo != null)
        {
            if (vo.DownloadCompleted)
            {
                return true;
            }
        }

        ValnoniaDebug.Log(vo);
        return false;
    }

    //  暂停当前下载
    public void PauseCurrentDownLoad()
    {
        // Stops polling, so a paused download never triggers LoadModel.
        m_DownLoading = false;
        DownloadManager.instance.Pause(data);
        ARUIManager.Instance.SetWaitIconActive(false);
    }

    /// <summary>
    /// Returns false for every type.
    /// </summary>
    public bool AllArcardOfTypeDownLoadCompleted(ArcardType type)
    {
        return false;
    }
}

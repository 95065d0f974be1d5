/*
 * Drives one download row in the UI for a DownloadVo: its buttons start, pause, resume, delete or
 * update the item through DownloadManager, and Update moves the progress bar and refreshes the
 * buttons about twice a second. The vo's loading and start flags are the row's state: neither set
 * means not started, start without loading means paused, and loading means in progress. Down also
 * runs a ProgressCala scan in the background, so the row picks up bytes that are already on disk.
 */
using UnityEngine;


public class LoadBundles : MonoBehaviour
{
    public UIButton downButton;
    public UIButton pauseButton;
    public UIButton deleteButton;
    public UIButton updateButton;
    public UIButton resumeButton;
    public UILabel nameLabel;
    public UILabel infoLabel;
    public DownloadVo vo;
    private float refreshDelay = 0f;
    /// <summary>
    /// While loading, loadTime and loadBytes add up the seconds and bytes seen by Update;
    /// lastLoadBytes holds LoadedBytes as of the previous frame.
    /// </summary>
    private float loadTime;
    private float loadBytes;
    private float lastLoadBytes;
    public DownloadType types;
    public ArcardType arcardType;
    public StoryType storyType;
    public UISlider progressBar;

    private bool _selected = false;
    // Use this for initialization
    void Start()
    {
        
    }

    /// <summary>
    /// Only VRCardDownloadVo and StoryDownloadVo reach DownloadManager.AddLoad, because the two
    /// package helpers have empty bodies. The byte baseline is taken here so that Update only
    /// counts bytes that arrive after this call.
    /// </summary>
    public void Down()
    {
        if (vo is VRCardPackageDownloadVo)
        {
            DownloadVRCardPackage();
        }
        else if (vo is StoryPackageDownloadVo)
        {
            DownloadStoryPackage();
        }
        else if (vo is StoryDownloadVo)
        {
            DownloadStory();
        }
        else if (vo is VRCardDownloadVo)
        {
            DownloadArcard();
        }

        lastLoadBytes = vo.LoadedBytes;
        vo.loading = true;
        vo.start = true;
        show();
        refreshUI();
    }

    public void Pause()
    {
        DownloadManager.instance.Pause(vo);
        vo.loading = false;
        vo.start = true;
        refreshUI();
    }

    public void Resume()
    {
        DownloadManager.instance.Resume(vo);
        vo.loading = true;
        vo.start = false;

        refreshUI();
    }

    public void Delete()
    {
        vo.loading = false;
        vo.start = false;
        DownloadManager.instance.Delete(vo);

        refreshUI();
    }

    public void Updata()
    {
        DownloadManager.instance.Updata(vo);

        refreshUI();
    }

    public void show()
    {
        // Starts a background ProgressCala scan unless the vo is already marked Read.
        if (vo != null && !vo.Read)
        {
            ProgressCala.Calculate(vo, true);
        }
    }

    public void refreshIcon()
    {
        if (vo != null)
        {
        }
    }

    private void refreshUI()
    {
        if (vo == null) return;
        var svo = vo as StoryDownloadVo;
        // comp is true only for a StoryDownloadVo whose NoIconProgress equals 1. It hides the
        // download, resume and pause buttons and allows the update button when vo.Version is set.
        bool comp = (svo != null && svo.NoIconProgress == 1);
        nameLabel.text = vo.name;

        if (vo.LoadedBytes > 0)
        {
        }

        bool isDown = !comp && !vo.start && !vo.loading;
        downButton.gameObject.SetActive(isDown);

        bool isResume = !comp && !vo.loading && vo.start;
        resumeButton.gameObject.SetActive(isResume);

        bool isPuase = !comp && vo.loading;
        pauseButton.gameObject.SetActive(isPuase);

        // Delete is shown when the item is idle or complete and more than 3% is loaded; for
        // example, 4,000,000 of 100,000,000 bytes gives 0.04.
        bool isDelete = (comp || !vo.loading) && (vo.LoadedBytes / (float)vo.TotalBytes) > 0.03f;
        deleteButton.gameObject.SetActive(isDelete);

        bool isUpdata = comp && vo.Version;
        updateButton.gameObject.SetActive(isUpdata);

        // The buttons' shared parent must carry a UIGrid; Reposition lays the buttons out again
        // after their visibility changes.
        UIGrid grid = downButton.transform.parent.GetComponent<UIGrid>();
        grid.Reposition();
    }

    public bool Selected
    {
        get
        {
            return _selected;
        }
        set
        {
            _selected = value;
        }
    }

    private void DownloadArcard()
    {       
        DownloadManager.instance.AddLoad(vo, true);
    }

    private void DownloadStory()
    {
        DownloadManager.instance.AddLoad(vo, false);
    }

    private void DownloadVRCardPackage()
    {

    }

    private void DownloadStoryPackage()
    {
        
    }
    // Update is called once per frame
    void Update()
    {

        if (progressBar != null && vo != null)
        {
            progressBar.enabled = vo.Read;
            if (vo is StoryDownloadVo)
            {
                StoryDownloadVo svo = vo as StoryDownloadVo;
                // Story items show the mean of icon and video progress; for example, 0.4 and 0.8
                // give 0.6.
                var pro = (svo.iconBiggerData.Progress + svo.videoData.Progress) / 2;
                progressBar.value = pro;
            }
            else
            {
                progressBar.value = vo.Progress;
            }

            if (vo.loading) {
                // For a moment lastLoadBytes holds this frame's delta: with 1000 before and 1500
                // now, 500 is added to loadBytes and lastLoadBytes is then set to 1500.
                lastLoadBytes = vo.LoadedBytes - lastLoadBytes;
                loadBytes = loadBytes + lastLoadBytes;
                lastLoadBytes = vo.LoadedBytes;
                loadTime = loadTime + Time.deltaTime;
            }
        }

        // refreshDelay starts at 0, so the first frame refreshes; after that refreshUI runs
        // roughly every 0.5 seconds.
        if (refreshDelay <= 0)
        {
            
            refreshUI();
            refreshDelay = 0.5f;
        }

        refreshDelay -= Time.deltaTime;
    }
    
    private void OnDownloadProgress(object data)
    {
        // The signature matches EventListener.Callback; this local vo hides the field and comes
        // from the event data.
        DownloadVo vo = data as DownloadVo;
        if (vo != null)
        {
            ValnoniaDebug.Log("文件下载中：" + vo.LoadedBytes + "/" + vo.TotalBytes);
            ValnoniaDebug.Log(progressBar.value);
        }
    }

    private void OnDownloadComplete(object data)
    {
        DownloadVo vo = data as DownloadVo;
        if (vo != null)
        {            
            ValnoniaDebug.Log("文件下载完成：" + vo.LoadedBytes + "/" + vo.TotalBytes);
        }
    }
}

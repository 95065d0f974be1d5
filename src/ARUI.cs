/*
 * Drives the per-book AR screen. When a book is chosen, it looks up that book's surface download
 * by type and number, offers to download it if unfinished, and polls its progress every frame.
 * When progress reaches 1, loaddataset reads the package config and the tracking data set, each at
 * most once per book. It then fetches the card package, shows the cover texture and, on request,
 * queues the model download. Model progress is mirrored into UIManager.instance.progressAll and
 * into a mask sprite that empties as the models finish. The language and narration buttons only
 * dispatch events.
 */
using System;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vuforia;


public class ARUI : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened ARUI.
    /// </summary>
    public static ARUI instance;

    //每个界面root上都会有downPrompt， modelDownPromp两个对象 因为在第一个界面上就会检测是否有下载过数据和是否有下载过3D模型数据
    public GameObject downPrompt;
    public GameObject modelDownPromp;
    public GameObject downIdentify;
    public GameObject downModel;
    public GameObject noDownIdentify;
    public GameObject noDownModel;
    public GameObject downProgess;
    public GameObject downAllModelProgress;
    public GameObject back;
    public GameObject setting;
    //bool 是否判断进度条，一旦有对象进度条还在走就为真
    private bool isprogess = false;

    //surface的下载对象
    private SurfaceDownloadVo m_sdvo;
    //AR卡包下载对象
    private VRCardPackageDownloadVo m_vrvo;

    private UISlider m_progress;
    private UISlider m_modelProgress;
    private string localUrl;
    private string path;
    public UITexture m_UITexture;
    private UISprite m_UISprite;
    public GameObject mask;

    /// <summary>
    /// The last book handled. SelectBook ignores a repeat of it, and it is reset to empty when a
    /// download is declined or there is no connection, so the same book can be chosen again.
    /// </summary>
    private string oldBookName = string.Empty;
    public string bookName = string.Empty;
    //书名

    //num and type
    public int num;
    public int type;

    public GameObject chineseLanguage;
    public GameObject englishLanguage;
    public GameObject baikereading;
    public GameObject downmodel;
    //是否开始
    private bool m_start = false;

    public GameObject textPrompt;
    public GameObject scanObject;
    public GameObject texObj;
    private UILabel m_text;
    public GameObject model_downing;

    //下载图片和模型的预制体
    public GameObject downALLAsset;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    private void Start()
    {
        // Components are fetched here because Update reads m_progress, m_modelProgress and
        // m_UISprite from the first frame on.
        m_UISprite = mask.GetComponent<UISprite>();

        m_progress = downProgess.GetComponent<UISlider>();
        m_modelProgress = downAllModelProgress.GetComponent<UISlider>();

        m_text = texObj.GetComponent<UILabel>();
        // When UIManager reports isloadAsset, the current book is checked at once instead of
        // waiting for SelectBook.
        if (UIManager.instance.isloadAsset)
        {
            IsDownloadIdentifyPicture();
        }

        UIEventListener.Get(downIdentify).onClick = DownloadIdentifyPicture;
        UIEventListener.Get(downModel).onClick = DownloadIdentifyModel;
        UIEventListener.Get(noDownIdentify).onClick = NoDownloadIdentifyPicture;
        UIEventListener.Get(noDownModel).onClick = NoDownloadIdentifyModel;
        UIEventListener.Get(back).onClick = BackToMainMenu;
        UIEventListener.Get(setting).onClick = BackToSetting;
        UIEventListener.Get(chineseLanguage).onClick = PlayChineseLanguage;
        UIEventListener.Get(englishLanguage).onClick = PlayEnglishLanguage;
        UIEventListener.Get(downmodel).onClick = DownloadModel;

        UIEventListener.Get(downALLAsset).onClick = DownloadPictureAndModel;

        UIEventListener.Get(baikereading).onClick = PlayBaikeReading;
    }


    // Update is called once per frame
    void Update()
    {
        // Two polling paths share the surface slider. The isprogess path (picture only) ends in
        // loaddataset(false); the m_start path (picture and model) ends in loaddataset(true). Each
        // flag clears itself, so loaddataset starts only once per download.
        if (isprogess)
        {
            m_progress.value = m_sdvo.Progress;
            // The exact comparison means completion is acted on only when Progress is exactly 1.
            if (m_progress.value == 1)
            {
                isprogess = false;
                downProgess.SetActive(false);
                StartCoroutine(loaddataset(false));
            }
        }
        // Runs every frame once loaddataset has set m_vrvo. The mask fill is the inverse of
        // progress: progress 0.25 gives fillAmount 0.75, so the mask is empty when the models are
        // done.
        if (m_vrvo != null && m_UISprite != null)
        {
            m_UISprite.fillAmount = 1 - m_vrvo.NoIconProgress;
            m_modelProgress.value = m_vrvo.NoIconProgress;
            // Stored per book so that LoadTexture can restore the mask fill when this book's cover
            // is shown again.
            UIManager.instance.progressAll[type][num] = m_vrvo.NoIconProgress;
            if (m_vrvo.NoIconProgress == 1)
            {
                downAllModelProgress.SetActive(false);
            }
        }

        if (m_start)
        {
            m_progress.value = m_sdvo.Progress;
            if (m_progress.value == 1)
            {
                m_start = false;
                downProgess.SetActive(false);
                StartCoroutine(loaddataset(true));
            }
        }
    }

    public void SelectBook(string name)
    {
        // Picking the current book again does nothing. A new name hides the scan prompt, has
        // UIManager resolve its type and number, and then runs the download check.
        if (name != oldBookName)
        {
            ValnoniaDebug.Log(name);
            oldBookName = name;
            scanObject.SetActive(false);
            textPrompt.SetActive(false);
            UIManager.instance.SetTypeAndNumOfName(name);
            IsDownloadIdentifyPicture();
        }
    }


    public void IsDownloadIdentifyPicture()
    {
        num = UIManager.instance.typeNum;
        type = UIManager.instance.type;
        m_vrvo = null;

        m_sdvo = DownloadManager.instance.GetSurface(num, type);
        // An unfinished surface shows the download prompt when online. When offline, it raises
        // INTERNET_CLOSE, restores the scan prompt and clears oldBookName so the book can be
        // retried.
        if (m_sdvo.Progress != 1)
        {
            if (UIManager.CheckInternet())
            {
                downPrompt.SetActive(true);
            }
            else
            {
                EventListener.dispatchEvent("INTERNET_CLOSE", new object());
                oldBookName = string.Empty;
                scanObject.SetActive(true);
                textPrompt.SetActive(true);
            }
        }
        else
        {
            downPrompt.SetActive(false);
            // A surface that is already complete skips the prompt. Going through
            // DownloadIdentifyPicture sets isprogess, so the next Update sees progress 1 and calls
            // loaddataset(false).
            DownloadIdentifyPicture(gameObject);
        }
    }

    /// <summary>
    /// 下载识别图
    /// </summary>
    public void DownloadIdentifyPicture(GameObject button)
    {
        ValnoniaDebug.Log("???" + m_sdvo.filename);
        // Queues the surface download by file name; setting isprogess below hands completion over
        // to Update.
        DownloadManager.instance.AddSurfaceLoadByName(m_sdvo.filename);
        downPrompt.SetActive(false);

        downProgess.SetActive(true);
        isprogess = true;
    }

    /// <summary>
    /// 不下载识别图
    /// </summary>
    public void NoDownloadIdentifyPicture(GameObject button)
    {
        downPrompt.SetActive(false);
        oldBookName = string.Empty;
        scanObject.SetActive(true);
        textPrompt.SetActive(true);
    }

    /// <summary>
    /// 下载识别图模型
    /// </summary>
    public void DownloadIdentifyModel(GameObject button)
    {
        // Relies on m_vrvo having been set by loaddataset for the current book.
        DownloadManager.instance.AddLoad(m_vrvo, false);

        modelDownPromp.SetActive(false);
        downAllModelProgress.SetActive(true);
        ValnoniaDebug.Log("开始下载模型！！！");
    }

    /// <summary>
    /// 下载图片跟模型
    /// </summary>
    public void DownloadPictureAndModel(GameObject button)
    {
        ValnoniaDebug.Log("debug " + m_sdvo.filename);
        downPrompt.SetActive(false);
        // Like DownloadIdentifyPicture, but sets m_start, so Update calls loaddataset(true) and
        // the model download is queued as soon as the picture finishes.
        DownloadManager.instance.AddSurfaceLoadByName(m_sdvo.filename);
        m_start = true;
        downProgess.SetActive(true);
    }

    /// <summary>
    /// 不下载模型
    /// </summary>
    public void NoDownloadIdentifyModel(GameObject button)
    {
        modelDownPromp.SetActive(false);
    }

    IEnumerator loaddataset(bool isloadModel)
    {
        yield return new WaitForSeconds(1);
        if (m_sdvo.field == 10)
        {
            ValnoniaDebug.Log("ARUI");
            if (SettingManager.Instance.Vo.SetChinese)
            {
            }
        }
        else
        {
            // The surface's download record keys the once-per-book flags below, so returning to a
            // book skips rereading its JSON config and data set.
            DownloadVo vo = DownloadManager.instance.GetSurfaceFaceVoByName(m_sdvo.filename);

            if (DownloadManager.instance.IsStateOfArcardPackegeJsonLoaded(vo) == true)
            {
                ValnoniaDebug.Log("已经读过JSON");
            }
            else
            {
                DownloadManager.instance.ReadConfigFile(m_sdvo);

                //将状态设置为已经加载过Json
                DownloadManager.instance.SetStateOfArcardPackegeJsonState(vo, true);
            }

            ValnoniaDebug.Log("load data set" + SurfaceSceneManage.shared().GetDataSurface());
            ValnoniaDebug.Log("开始加载 arui dat");

            if (DownloadManager.instance.IsStateOfArcardPackegeDatLoaded(vo) == true)
            {
                ValnoniaDebug.Log("已经读过JSON");
            }
            else
            {
                // Loads the data set from local storage through the record, marks it loaded, then
                // records this surface as the current one in SurfaceSceneManage.
                SDCardDataSetLoader.share().LoadDataSetByPath(vo);
                //将状态设置为已经加载过Dat
                DownloadManager.instance.SetStateOfArcardPackegeDatState(vo, true);
                SurfaceSceneManage.shared().SetDataSurface(m_sdvo.filename);
            }

            // Assigning m_vrvo here also switches on Update's model-progress polling.
            m_vrvo = DownloadManager.instance.GetArcardPackage(num, type);

            StartCoroutine("LoadTexture");
            // The cover load runs as its own coroutine, and the model download is queued right
            // after it without waiting for it.
            if (isloadModel)
            {
                DownloadManager.instance.AddLoad(m_vrvo, false);
                downAllModelProgress.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 返回主菜单
    /// </summary>
    /// <param name="button">Button.</param>
    public void BackToMainMenu(GameObject button)
    {
        SceneManager.LoadLastScene();
    }

    /// <summary>
    /// 回到设置
    /// </summary>
    public void BackToSetting(GameObject button)
    {
        SceneManager.LoadScene("Setting");
    }

    /// <summary>
    /// Reloads the cover for the current num and type; m_sdvo must already be set.
    /// </summary>
    public void SetTexture()
    {
        StartCoroutine("LoadTexture");
    }

    //协同程序
    IEnumerator LoadTexture()
    {
        // The mask is first restored from this book's stored progress (0.4 stored gives fill 0.6)
        // before Update takes over.
        m_UISprite.fillAmount = 1 - UIManager.instance.progressAll[type][num];

        mask.SetActive(true);
        localUrl = m_sdvo.icon.localUrl;
        path = "file:///" + localUrl;
        WWW www = new WWW(path);

        yield return www;
        // An error is only logged, and the button keeps its texture.
        if (www.error != null)
        {
            ValnoniaDebug.Log(www.error);
        }
        else if (www.isDone)
        {
            m_UITexture.mainTexture = www.texture;
        }
        www.Dispose();
        // Asks Unity to release assets that are no longer referenced after the texture swap.
        Resources.UnloadUnusedAssets();
    }


    /// <summary>
    /// 播放百科朗读
    /// </summary>
    /// <param name="button">Button.</param>
    public void PlayBaikeReading(GameObject button)
    {
        // Narration is requested only by event, with payload true; no field of this class changes.
        EventListener.dispatchEvent("RESOURCE_PLAY_BAIKE", true);
    }

    /// <summary>
    /// 设置为中文
    /// </summary>
    /// <param name="button">Button.</param>
    public void PlayChineseLanguage(GameObject button)
    {
        // Both language buttons dispatch RESOURCE_PLAY_ISCHINESE: this one with false, the English
        // one with true.
        EventListener.dispatchEvent("RESOURCE_PLAY_ISCHINESE", false);
    }

    /// <summary>
    /// 设置为英文
    /// </summary>
    /// <param name="button">Button.</param>
    public void PlayEnglishLanguage(GameObject button)
    {
        EventListener.dispatchEvent("RESOURCE_PLAY_ISCHINESE", true);
    }

    public void DownloadModel(GameObject button)
    {
        // fillAmount 0 means model progress has reached 1, so the prompt appears only while the
        // models are incomplete.
        if (m_UISprite.fillAmount != 0)
        {
            modelDownPromp.SetActive(true);
        }
    }

    //如果没有下载对应模型，将文字显示去除
    public void SetTextObjActive(bool b)
    {
        // The null check lets this be called even when no text object is assigned.
        if (texObj != null)
        {
            texObj.SetActive(b);
        }
    }

    //设置切换文字显示
    public void SetTextObjLanguage(string language)
    {
        if (m_text != null)
        {
            m_text.text = language;
        }
    }

    //设置"正在下载模型"文字显示
    public void SetModelDownIconActive(bool b)
    {
        model_downing.SetActive(b);
    }
}

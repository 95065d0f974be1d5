/*
 * Runs the AR download and progress UI. It reacts to EventListener events whose payload it ignores
 * and reads all of its state from the shared ARUIVo that Start takes from ARUIManager.Instance.Vo.
 * Downloads are polled each frame in Update through flags that the event handlers set. An
 * identify-only download starts loaddataset when it completes. A combined download maps the
 * identify progress onto the first fifth of one slider; loaddatasetAll then sets isAssetOfModel,
 * and from that point the remaining four fifths follow the model package in m_vrvo. When either
 * path finishes, LoadTexture shows the cover image, and lastBookName is saved to PlayerPrefs so
 * that InitArGame can restore it next time.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 功能：硬件设备显示的总演示UI
/// </summary>
public class ARUIView : MonoBehaviour
{
    /// <summary>
    /// The bookMask sprite; its fillAmount is set to 1 minus the model progress, so the mask
    /// shrinks as the model downloads.
    /// </summary>
    private UISprite m_UISprite;

    public GameObject bookMask;

    #region 下载识别图标
    /// <summary>
    /// One slider serves both the identify-only download and the combined identify-plus-model
    /// download.
    /// </summary>
    private UISlider m_identifyProgress;
    public GameObject downIdentifyProgess;
    public GameObject downModelProgress;

    public GameObject downPanel_all;
    public GameObject downPanel_model;
    #endregion

    #region 下载模型等待
    public GameObject model_doing;
    public GameObject model_doingText;
    private UILabel m_modelDoingText;
    #endregion

    #region UI描述
    public GameObject text_describe;
    private UILabel m_text;
    #endregion

    /// <summary>
    /// Model package for vo.TypeNum and vo.Type, set in loaddataset, loaddatasetAll or by the P
    /// key; the model branch of Update and DownModel both depend on it.
    /// </summary>
    private VRCardPackageDownloadVo m_vrvo;
    private ARUIVo vo;

    #region Update()限制词
    /// <summary>
    /// Set by DownloadIdentify; Update polls vo.Sdvo.Progress while it is true and clears it when
    /// progress reaches exactly 1.
    /// </summary>
    private bool isIdentify;
    /// <summary>
    /// Set by DownAllAsset for the combined download and cleared together with isAssetOfModel and
    /// m_switch when the combined slider reaches 1.
    /// </summary>
    private bool isAssetOfIdentify;
    /// <summary>
    /// Set by loaddatasetAll; switches Update from the identify-only 0.2 scale to the combined 0.2
    /// plus 0.8 formula.
    /// </summary>
    private bool isAssetOfModel;
    private bool isModel;
    #endregion
    private UISlider m_modelProgress;

    // UI文字切换
    private bool m_switch;
    /// <summary>
    /// Set by MODEL_DOING_PROGRESS; while true, Update writes vo.ModelVo.Progress as a percentage
    /// into the wait label.
    /// </summary>
    private bool isShowModelProgress;
    public GameObject textPrompt;
    public GameObject scanObject;

    /// <summary>
    /// localUrl and path are rewritten on every LoadTexture call from vo.Sdvo.icon.
    /// </summary>
    private string localUrl;
    private string path;
    public UITexture m_UITexture;
    public GameObject baike;

    /// <summary>
    /// Local copy of the last accepted book name, written by Init and SetBookName.
    /// </summary>
    private string oldBookName = string.Empty;

    /// <summary>
    /// The component lookups here must succeed before any handler or Update runs, because they
    /// dereference these cached fields. All 14 events registered below are removed again in
    /// OnDestroy.
    /// </summary>
    void Start()
    {
        vo = ARUIManager.Instance.Vo;
        m_UISprite = bookMask.GetComponent<UISprite>();
        m_identifyProgress = downIdentifyProgess.GetComponent<UISlider>();
        m_modelProgress = downModelProgress.GetComponent<UISlider>();
        m_text = text_describe.GetComponent<UILabel>();
        m_modelDoingText = model_doingText.GetComponent<UILabel>();
        BgAudioManage.instance.SetBgAudio(new object());

        EventListener.registerEvent("SET_BOOK_NAME", SetBookName);
        EventListener.registerEvent("ARUI_INIT", Init);
        EventListener.registerEvent("DOWN_PANEL_ACTIVE", SetDownPanelActive);
        EventListener.registerEvent("DOWN_IDENTIFY", DownloadIdentify);
        EventListener.registerEvent("DOWN_MODEL", DownModel);
        EventListener.registerEvent("DOWN_ALL_ASSET", DownAllAsset);
        EventListener.registerEvent("DOWN_IDENTIFY_PROGRESS", SetIdentifyProgress);
        EventListener.registerEvent("DOWN_MODEL_PROGRESS", SetModelProgress);
        EventListener.registerEvent("SET_WAIT_ACTIVE", SetWaitActive);
        EventListener.registerEvent("SACN_FACE", ReScanFace);
        EventListener.registerEvent("TEXT_STATE", SetTextState);
        EventListener.registerEvent("BAIKE_STATE", SetBaikeState);
        EventListener.registerEvent("MODEL_DOING_PROGRESS", ShowModelProgress);
        EventListener.registerEvent("UPDATE_IDENTIFY", UpdateIdentify);
        // The text name is cleared before InitArGame can restore a saved book.
        ARUIManager.Instance.SetTextName(string.Empty);
        InitArGame();
    }
    /// <summary>
    /// Restores the last recognised book from PlayerPrefs into Record and ARUIManager; without the
    /// key nothing is restored and the scan starts fresh.
    /// </summary>
    private void InitArGame()
    {
        if (PlayerPrefs.HasKey("lastBookName"))
        {
            Record.lastBookName = PlayerPrefs.GetString("lastBookName");
            ARUIManager.Instance.SetBookName(Record.lastBookName);
        }
    }

    void Update()
    {

        // The P key deletes the saved book name and the model package for the current TypeNum and
        // Type. m_vrvo keeps pointing at the deleted package.
        if (Input.GetKeyDown(KeyCode.P))
        {
            PlayerPrefs.DeleteKey("lastBookName");

            ValnoniaDebug.Log(vo.TypeNum + " " + vo.Type);
            m_vrvo = DownloadManager.instance.GetArcardPackage(vo.TypeNum, vo.Type);
            ValnoniaDebug.Log(m_vrvo.name);
            DownloadManager.instance.Delete(m_vrvo);
        }

        // 下载识别图
        if (isIdentify)
        {
            m_identifyProgress.value = vo.Sdvo.Progress;
            // Completion requires Progress to equal 1 exactly. Clearing isIdentify first makes the
            // completion steps run only once.
            if (vo.Sdvo.Progress == 1)
            {
                isIdentify = false;
                ValnoniaDebug.Log("识别图已经下载完成！！" + isIdentify);
                ARUIManager.Instance.SetIdentifyProgress(false);
                // false means the dataset is loaded without queueing a model download.
                StartCoroutine(loaddataset(false));
                // When field is 10, SaveData is skipped; every other value records Type and
                // TypeNum in LocalData.
                if (vo.Sdvo.field == 10)
                {

                }
                else
                {

                    LocalData.Instance.SaveData(vo.Type, vo.TypeNum);
                }

            }
            else
            {
                // While incomplete, logs the progress of the json, dat, xml and icon parts of the
                // surface download.
                ValnoniaDebug.Log("进度 " + vo.Sdvo.json.Progress + " " + vo.Sdvo.dat.Progress + " " + vo.Sdvo.xml.Progress + " " + vo.Sdvo.icon.Progress);
                ValnoniaDebug.Log(vo.Sdvo.json.LoadedBytes + " " + vo.Sdvo.json.totalBytes);

            }
        }

        // 下载模型
        if (m_vrvo != null && m_UISprite != null && vo.IsModel)
        {
            // Example: NoIconProgress 0.25 gives a mask fill of 0.75 and a slider value of 0.25.
            m_UISprite.fillAmount = 1 - m_vrvo.NoIconProgress;
            m_modelProgress.value = m_vrvo.NoIconProgress;

            if (m_vrvo.NoIconProgress == 1)
            {
                ARUIManager.Instance.SetModelProgress(false);
                PromptManager.Instance.SuccessDownModel();
                ARUIManager.Instance.ShowMoedlMask(false);
            }
        }

        // 下载识别图和模型
        if (isAssetOfIdentify)
        {
            if (!isAssetOfModel)
            {
                // In the identify phase the slider covers 0 to 0.2: Progress 0.5 shows 0.1, and a
                // finished identify download shows 0.2.
                m_identifyProgress.value = vo.Sdvo.Progress * (float)0.2;
            }


            // m_switch keeps loaddatasetAll from starting again during its one-second wait, before
            // isAssetOfModel turns true and ends this branch.
            if (m_identifyProgress.value == 0.2f && !isAssetOfModel && !m_switch)
            {
                m_switch = true;
                StartCoroutine(loaddatasetAll(true));
                if (vo.Sdvo.field == 10)
                {

                }
                else
                {

                    LocalData.Instance.SaveData(vo.Type, vo.TypeNum);
                }
            }



            if (isAssetOfModel)
            {
                // Example: identify finished (1 × 0.2 = 0.2) with the model half done (0.5 × 0.8 =
                // 0.4) shows 0.6.
                m_identifyProgress.value = vo.Sdvo.Progress * (float)0.2 + m_vrvo.NoIconProgress * (float)0.8;
                // At exactly 1, all three flags are cleared, a face prompt is chosen by
                // GetFaceByName, the cover is loaded, and lastBookName is saved unless the file
                // name contains "story".
                if (m_identifyProgress.value == 1)
                {
                    ValnoniaDebug.Log("wwwwwwww " + vo.Sdvo.filename);
                    isAssetOfIdentify = false;
                    isAssetOfModel = false;
                    m_switch = false;
                    ARUIManager.Instance.SetIdentifyProgress(false);

                    string myNum = DownloadManager.instance.GetFaceByName(vo.Sdvo.filename);
                    if (myNum == "1")
                    {
                        PromptManager.Instance.FindFace();
                    }
                    else
                    {
                        PromptManager.Instance.DoubleFace();
                    }

                    StartCoroutine(LoadTexture());

                    if (!vo.Sdvo.filename.Contains("story"))
                    {
                        PlayerPrefs.SetString("lastBookName", vo.Sdvo.filename);
                    }

                }
            }
        }

        // Example: Progress 0.456 becomes (int)45.6 = 45, so the label shows "45%".
        if (isShowModelProgress)
        {
            m_modelDoingText.text = ((int)(vo.ModelVo.Progress * 100)).ToString() + "%";
            if (vo.ModelVo.Progress == 1)
            {
                isShowModelProgress = false;
            }
        }
    }

    /// <summary>
    /// The load flag is cleared before the event handlers are removed.
    /// </summary>
    void OnDestroy()
    {
        ARUIManager.Instance.IsLoadAsset(false);
        EventListener.deleteEvent("SET_BOOK_NAME", SetBookName);
        EventListener.deleteEvent("ARUI_INIT", Init);
        EventListener.deleteEvent("DOWN_PANEL_ACTIVE", SetDownPanelActive);
        EventListener.deleteEvent("DOWN_IDENTIFY", DownloadIdentify);
        EventListener.deleteEvent("DOWN_MODEL", DownModel);
        EventListener.deleteEvent("DOWN_ALL_ASSET", DownAllAsset);
        EventListener.deleteEvent("DOWN_IDENTIFY_PROGRESS", SetIdentifyProgress);
        EventListener.deleteEvent("DOWN_MODEL_PROGRESS", SetModelProgress);
        EventListener.deleteEvent("SET_WAIT_ACTIVE", SetWaitActive);
        EventListener.deleteEvent("SACN_FACE", ReScanFace);
        EventListener.deleteEvent("TEXT_STATE", SetTextState);
        EventListener.deleteEvent("BAIKE_STATE", SetBaikeState);
        EventListener.deleteEvent("MODEL_DOING_PROGRESS", ShowModelProgress);
        EventListener.deleteEvent("UPDATE_IDENTIFY", UpdateIdentify);
    }

    /// <summary>
    /// Copies the scan prompt and text prompt visibility from vo.
    /// </summary>
    private void Init(object data)
    {
        oldBookName = vo.OldBookName;
        scanObject.SetActive(vo.ScanObjectActive);
        textPrompt.SetActive(vo.TextPrompt);
    }
    /// <summary>
    /// Only a BookName that differs from vo.OldBookName updates the prompts and asks ARUIManager
    /// whether to show the download panel; the same cover again is only logged.
    /// </summary>
    private void SetBookName(object data)
    {
        if (vo.BookName != vo.OldBookName)
        {
            ValnoniaDebug.Log("识别到的新的封面的名字 ：" + vo.BookName);
            oldBookName = vo.BookName;
            scanObject.SetActive(vo.ScanObjectActive);
            textPrompt.SetActive(vo.TextPrompt);
            ARUIManager.Instance.IsShowDownPanel();
        }
        else
        {
            ValnoniaDebug.Log("相同的封面，不识别!!!");
        }

    }

    /// <summary>
    /// DownPanelType picks which panel vo.DownPanelActive applies to; any other value changes
    /// nothing.
    /// </summary>
    private void SetDownPanelActive(object data)
    {
        switch (vo.DownPanelType)
        {
            case DownPanel.downPanel_all:
                downPanel_all.SetActive(vo.DownPanelActive);
                break;
            case DownPanel.downPanel_model:
                downPanel_model.SetActive(vo.DownPanelActive);
                break;
        }
    }

    private void UpdateIdentify(object data)
    {
        StartCoroutine(UpdateAsset());
    }

    /// <summary>
    /// Deletes the current surface download, waits 1.5 seconds, then asks ARUIManager to download
    /// the identify image again.
    /// </summary>
    IEnumerator UpdateAsset()
    {
        DownloadManager.instance.Delete(vo.Sdvo);
        yield return new WaitForSeconds(1.5f);
        ARUIManager.Instance.DownloadIdentify();

    }

    /// <summary>
    /// When field is 10, only the identify download is requested. Otherwise the surface is queued
    /// by file name, and isAssetOfIdentify starts the combined progress tracking in Update.
    /// </summary>
    private void DownAllAsset(object data)
    {
        if (vo.Sdvo.field == 10)
        {
            ARUIManager.Instance.DownloadIdentify();
        }
        else
        {
            downPanel_all.SetActive(false);
            DownloadManager.instance.AddSurfaceLoadByName(vo.Sdvo.filename);
            isAssetOfIdentify = true;

            downIdentifyProgess.SetActive(true);
            ARUIManager.Instance.IsLoadAsset(true);
        }
    }
    /// <summary>
    /// Sets isIdentify so Update polls the identify progress and runs loaddataset once it reaches
    /// 1.
    /// </summary>
    private void DownloadIdentify(object data)
    {
        downPanel_all.SetActive(vo.DownPanelActive);
        downIdentifyProgess.SetActive(vo.IdentifyProgressActive);
        isIdentify = true;
        ARUIManager.Instance.IsLoadAsset(true);

    }
    private void SetIdentifyProgress(object data)
    {
        downIdentifyProgess.SetActive(vo.IdentifyProgressActive);
    }

    private void SetModelProgress(object data)
    {
        downModelProgress.SetActive(vo.ModelProgressActive);
    }

    /// <summary>
    /// Shows the single-face prompt when GetFaceByName returns "1" and the double-face prompt for
    /// any other value, then waits one second before loading anything.
    /// </summary>
    IEnumerator loaddataset(bool isloadModel)
    {
        string myNum = DownloadManager.instance.GetFaceByName(vo.Sdvo.filename);
        if (myNum == "1")
        {
            PromptManager.Instance.FindFace();
        }
        else
        {
            PromptManager.Instance.DoubleFace();
        }

        yield return new WaitForSeconds(1f);
        ValnoniaDebug.Log("vo.Sdvo.field = " + vo.Sdvo.field);

        // 如果有固定识别图
        if (vo.Sdvo.field == 10)
        {
            ARUIManager.Instance.IsLoadAsset(false);
            ValnoniaDebug.Log("ARUIView1");
            if (SettingManager.Instance.Vo.SetChinese)
            {
                ValnoniaDebug.Log("1");
                VideoManage videoManage = new VideoManage();
                videoManage.PlayMovie(vo.Sdvo.dat.fileLocalUrl);
            }
            else
            {
                ValnoniaDebug.Log("2");
                VideoManage videoManage = new VideoManage();
                videoManage.PlayMovie(vo.Sdvo.xml.fileLocalUrl);
            }
            scanObject.SetActive(true);
            textPrompt.SetActive(true);
            GameManage.instance.SetCurrentShowNum(100000);
            GameManage.instance.currnum = 100000;
            GameManage.instance.oldtrackednum = 100000;
            GameManage.instance.ReSetStateOfEvent();
        }
        else
        {
            #region 加载数据集
            // 加载配置文件，如Email和AppId
            DownloadVo suvo = DownloadManager.instance.GetSurfaceFaceVoByName(vo.Sdvo.filename);
            if (DownloadManager.instance.IsStateOfArcardPackegeJsonLoaded(suvo))
            {
                ValnoniaDebug.Log("已经读过JSON");
            }
            else
            {
                DownloadManager.instance.ReadConfigFile(vo.Sdvo);
                DownloadManager.instance.SetStateOfArcardPackegeJsonState(suvo, true);
            }


            ValnoniaDebug.Log("load data set" + SurfaceSceneManage.shared().GetDataSurface());
            ValnoniaDebug.Log("开始加载dat");
            if (DownloadManager.instance.IsStateOfArcardPackegeDatLoaded(suvo))
            {
                ValnoniaDebug.Log("已经读过JSON");
            }
            else
            {
                SDCardDataSetLoader.share().LoadDataSetByPath(suvo);
                DownloadManager.instance.SetStateOfArcardPackegeDatState(suvo, true);
            }
            #endregion

            // 就算识别图加在完毕了，也要根据识别图多对应的TypeNum和Type加载模型
            m_vrvo = DownloadManager.instance.GetArcardPackage(vo.TypeNum, vo.Type);
            // The book name is saved here without the "story" check used in the combined path of
            // Update.
            PlayerPrefs.SetString("lastBookName", vo.Sdvo.filename);
            StartCoroutine(LoadTexture());

            // The stale model package is deleted before the optional AddLoad below, so a queued
            // model download starts from the deleted package.
            if (vo.IsDeteleModel)
            {
                ValnoniaDebug.Log("识别图标记完成，但是模型没有下载完成，重新删除所有资源");

                ValnoniaDebug.Log(vo.TypeNum + " " + vo.Type);
                m_vrvo = DownloadManager.instance.GetArcardPackage(vo.TypeNum, vo.Type);
                ValnoniaDebug.Log("删掉的模型资源的名字 ：" + m_vrvo.name);
                DownloadManager.instance.Delete(m_vrvo);
                vo.IsDeteleModel = false;
            }


            // Only a true argument queues the model and shows its progress bar; the call from
            // Update passes false.
            if (isloadModel)
            {
                DownloadManager.instance.AddLoad(m_vrvo, false);//  下载模型
                ARUIManager.Instance.SetModelProgress(true);

            }

        }
    }

    /// <summary>
    /// Loads the dataset like loaddataset, but with no face prompt, no texture load and no model
    /// deletion. It then sets isAssetOfModel so Update can finish the combined progress.
    /// </summary>
    IEnumerator loaddatasetAll(bool isloadModel)
    {
        yield return new WaitForSeconds(1);
        ValnoniaDebug.Log("all vo.Sdvo.field = " + vo.Sdvo.field);
        // When field is 10, only a log line is written; no dataset is loaded and isAssetOfModel
        // stays false.
        if (vo.Sdvo.field == 10)
        {
            ValnoniaDebug.Log("ARUIView2");
            if (SettingManager.Instance.Vo.SetChinese)
            {
            }
        }
        else
        {
            #region 加载数据集
            // 加载配置文件，如Email和AppId
            DownloadVo suvo = DownloadManager.instance.GetSurfaceFaceVoByName(vo.Sdvo.filename);
            if (DownloadManager.instance.IsStateOfArcardPackegeJsonLoaded(suvo))
            {
                ValnoniaDebug.Log("已经读过JSON");
            }
            else
            {
                DownloadManager.instance.ReadConfigFile(vo.Sdvo);
                DownloadManager.instance.SetStateOfArcardPackegeJsonState(suvo, true);
            }


            ValnoniaDebug.Log("load data set" + SurfaceSceneManage.shared().GetDataSurface());
            ValnoniaDebug.Log("开始加载dat");
            if (DownloadManager.instance.IsStateOfArcardPackegeDatLoaded(suvo))
            {
                ValnoniaDebug.Log("已经读过JSON");
            }
            else
            {
                SDCardDataSetLoader.share().LoadDataSetByPath(suvo);
                DownloadManager.instance.SetStateOfArcardPackegeDatState(suvo, true);
            }
            #endregion

            // 就算识别图加在完毕了，也要根据识别图多对应的TypeNum和Type加载模型
            m_vrvo = DownloadManager.instance.GetArcardPackage(vo.TypeNum, vo.Type);
            // isAssetOfModel is set before the model is queued, and also when isloadModel is
            // false.
            isAssetOfModel = true;
            if (isloadModel)
            {
                DownloadManager.instance.AddLoad(m_vrvo, false);//  下载模型

            }

        }
    }

    /// <summary>
    /// Shows bookMask at the current model fill, or at its existing fill when m_vrvo is null. It
    /// then loads the cover icon from local storage as a file URL into m_UITexture.
    /// </summary>
    IEnumerator LoadTexture()
    {
        ARUIManager.Instance.IsLoadAsset(true);
        if (m_vrvo == null)
        {
            ValnoniaDebug.Log("空的 ");
        }
        else
        {
            ValnoniaDebug.Log(50, "* ", m_vrvo.NoIconProgress);
            m_UISprite.fillAmount = 1 - m_vrvo.NoIconProgress;
        }
        bookMask.SetActive(true);
        localUrl = vo.Sdvo.icon.localUrl;
        ValnoniaDebug.Log("加载的图片的本地路径 ：" + localUrl);
        path = "file:///" + localUrl;
        WWW www = new WWW(path);

        yield return www;
        // On error the previous texture stays in place and only the error is logged.
        if (www.error != null) ValnoniaDebug.Log(www.error);

        if (www.isDone)
        {
            if (www.error == null) m_UITexture.mainTexture = www.texture;
            www.Dispose();
        }
        // Runs after the WWW is disposed, so textures no longer referenced can be released.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Queues whatever m_vrvo holds, so loaddataset or loaddatasetAll must have set it for the
    /// current book before this event arrives.
    /// </summary>
    private void DownModel(object data)
    {
        DownloadManager.instance.AddLoad(m_vrvo, false); // 下载模型
        ARUIManager.Instance.ShowMoedlMask(true);
        downPanel_model.SetActive(vo.DownPanelActive);
        downModelProgress.SetActive(vo.ModelProgressActive);

        ValnoniaDebug.Log("开始下载模型！！！");
    }
    private void SetWaitActive(object data)
    {
        model_doing.SetActive(vo.WaitActie);
    }
    /// <summary>
    /// Clears the dat load state and the saved book, then reloads the ARGame scene so the scan
    /// starts from nothing.
    /// </summary>
    private void ReScanFace(object data)
    {
        DownloadManager.instance.ResetDat();
        PlayerPrefs.DeleteKey("lastBookName");
        Application.LoadLevel("ARGame");
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// vo.TextName and vo.TextActive must be set before TEXT_STATE is dispatched.
    /// </summary>
    private void SetTextState(object data)
    {
        ValnoniaDebug.Log("文本的状态： " + vo.TextActive + " 文本的内容： " + vo.TextName);
        m_text.text = vo.TextName;
        text_describe.SetActive(vo.TextActive);
    }

    private void SetBaikeState(object data)
    {
        baike.SetActive(vo.BaiKeActive);
    }

    /// <summary>
    /// Only starts the label update; Update stops it when vo.ModelVo.Progress reaches 1.
    /// </summary>
    private void ShowModelProgress(object data)
    {
        isShowModelProgress = true;
    }


}

/*
 * Starts up the first scene. Awake registers the prompt and loading-object events. Startload then
 * either asks LoadingManager to create the loading object, where SetLoadingObj (bound to
 * SET_LOADING_OBJ) continues, or goes straight to CheckSence. CheckSence reads the init and face
 * config once per process, guarded by the static hasLoadSence. ConfigSuccess then either loads the
 * scene UI bundle at once, when the face and UI downloads are both complete, or starts downloading
 * when online. Update waits for both downloads before loading the UI. SetSenceUI closes the
 * loading screens and may show an advert.
 */
using UnityEngine;
using System.Collections;
using System;

public class InitGame : MonoBehaviour {

    public GameObject UIContainer;
    /// <summary>
    /// Set when downloads start, so Update knows to watch for them to complete.
    /// </summary>
    private bool isShowProgress;
    /// <summary>
    /// Static, so the config read in CheckSence happens only once even when this scene is loaded
    /// again.
    /// </summary>
    public static bool hasLoadSence = false;
    private GameObject internetWarn, serverWarn, prompt;
    //加载页面
    private GameObject loadingObj;
    private bool isSetAllAssetSize = false;
    public GameObject initPlane;
    public UILabel m_UILabel;
    public UISlider m_UISlider;
    private bool isIn = true;
    //初始化注册方法
    private void Awake()
    {
        EventListener.registerEvent("GAME_PROMPT", SetPrompt);
        EventListener.registerEvent("SET_LOADING_OBJ", SetLoadingObj);
    }

    public void Startload()
    {
        ValnoniaDebug.Log("Start");
        BgAudioManage.instance.SetBgAudio(new object());
        if (!LoadingManager.Instance.Vo.IsLoad)
        {
            ValnoniaDebug.Log("第一次进入场景");
            LoadingManager.Instance.SetLoadingObj();
        }
        else
        {
            StartCoroutine(CheckSence());
        }
    }

    private void SetLoadingObj(object data)
    {
        // Only the first event creates the loading object. Later events are ignored, so CheckSence
        // runs once per loading object.
        if (loadingObj == null)
        {
            loadingObj = Instantiate(Resources.Load("loadingObj")) as GameObject;
            loadingObj.name = "loadingObj";
            StartCoroutine(CheckSence());
        }
    }

    IEnumerator CheckSence()
    {
        // Even a zero-second wait pushes the rest to a later frame.
        yield return new WaitForSeconds(0f);
        if (hasLoadSence == false)
        {
            hasLoadSence = true;
			DownloadManager.instance.ReadInitFile ();
			DownloadManager.instance.ReadFaceFile ();
            UIManager.instance.InitGameUI();
            if (PlayerPrefs.HasKey("lastBookName"))
            {
                Record.lastBookName = PlayerPrefs.GetString("lastBookName");
            }
        }
		// ResetDat runs on every pass, not only on the first one.
		DownloadManager.instance.ResetDat ();
        ConfigSuccess();
    }

    private void ConfigSuccess()
    {
        ValnoniaDebug.Log("所有读取配置文件成功！！");
	    // With both downloads already complete, the UI loads straight away. Offline with something
	    // missing, nothing starts and the loading screen stays.
	    if(DownloadManager.instance.IsDownLoadInitFaceCompleted(false) && UIManager.instance.IsDownLoadInitUICompleted()){
			ValnoniaDebug.Log("加载场景！！！");
			StartSenceUI();
			m_UILabel.text = "正在加载场景配置......";
			m_UISlider.value = 1;
		}else if(UIManager.CheckInternet()){
		    if(!UIManager.instance.IsDownLoadInitUICompleted() 
		    	|| DownloadManager.instance.IsDownLoadInitFaceCompleted(false) == false){
		        ValnoniaDebug.Log("开始下载或者跟新！!!!!");
		        StartCoroutine(InitDownload());
		        isShowProgress = true;
		        LoadingManager.Instance.StartUpdateAsset();
		    }
		}
    }

	void Update(){
		// Fires once, because isShowProgress is cleared after the UI starts loading.
		if (isShowProgress && DownloadManager.instance.IsDownLoadInitFaceCompleted (false) && UIManager.instance.IsDownLoadInitUICompleted ()) {
			ValnoniaDebug.Log("下载更新完成！！！！！！");
			StartSenceUI();
			isShowProgress = false;
		}
		//清除数据用的
		if (Input.GetKeyDown (KeyCode.Q)) {
			PlayerPrefs.DeleteAll();		
		}
	}

    void OnDestroy()
    {
        EventListener.deleteEvent("SET_LOADING_OBJ", SetLoadingObj);
        EventListener.deleteEvent("GAME_PROMPT", SetPrompt);
    }

    IEnumerator InitDownload () {
        // A one-second pause comes before starting the face download and the UI update check.
        yield return new WaitForSeconds(1);
		DownloadManager.instance.DownLoadInitFace ();
		UIManager.instance.CheckUIUpdate ();
    }

    public void StartSenceUI()
    {
        // Loads every UI entry whose filename equals the current scene name. If none matches,
        // nothing loads and the loading screens stay open.
        for (int i = 0; i < UIManager.instance.m_UI.Count; i++)
        {
            if (Application.loadedLevelName == UIManager.instance.m_UI[i].filename)
            {
                StartCoroutine(SetSenceUI(UIManager.instance.m_UI[i]));
            }
        }
    }

    IEnumerator SetSenceUI(UIDownloadVo vo)
    {
        // The loading screens close after the bundle coroutine returns, whether it succeeded or
        // only logged an error.
        yield return StartCoroutine(LoadSenceUI(vo));
        LoadingManager.Instance.CloseLoadSence();
        LoadingManager.Instance.CloseUpdateAsset();
        initPlane.SetActive(false);
        showAdvert();
    }

    IEnumerator LoadSenceUI(UIDownloadVo vo)
    {
        ValnoniaDebug.Log("开始加载场景" + Time.time);

        string path = string.Empty;
        path = "file:///" + vo.ui.localUrl;
        ValnoniaDebug.Log(path);

        WWW www = new WWW(path);
        yield return www;
        if (www.error != null)
        {
            ValnoniaDebug.Log(www.error);
            www.Dispose();
        }
        else if (www.isDone)
        {
            ValnoniaDebug.Log("loaded " + path);
            AssetBundle ab = www.assetBundle;
			// The bundle must contain an asset named MainMenuUI. The instance is placed under
			// UIContainer at unit scale and at the origin.
			GameObject go = Instantiate(ab.LoadAsset("MainMenuUI")) as GameObject;
            go.transform.parent = UIContainer.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            // Unload(false) frees the bundle's data but keeps the instantiated objects alive.
            ab.Unload(false);
            www.Dispose();
        }
        Resources.UnloadUnusedAssets();
    }

    private void showAdvert()
    {
        Debug.Log("显示推送广告");
        // The flag is cleared afterwards whether or not the advert was shown, so later calls skip
        // it unless something sets the flag again.
        if (UIEvents.showAdvert && Application.internetReachability != NetworkReachability.NotReachable)
        {
            GameObject go = Instantiate(Resources.Load("Advertising")) as GameObject;
            go.transform.parent = UIContainer.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.SetActive(true);
        }
        UIEvents.showAdvert = false;
    }

    private void SetPrompt(object data)
    {
        ValnoniaDebug.Log("弹出提示框");
        // Only one prompt exists at a time. While it is present, further GAME_PROMPT events change
        // nothing.
        if (prompt == null)
        {
            prompt = Instantiate(Resources.Load("Prompt")) as GameObject;
            prompt.name = "Prompt";
            UILabel[] lb = prompt.GetComponentsInChildren<UILabel>();
            // The first UILabel found under the prompt gets the text from PromptManager.
            lb[0].text = PromptManager.Instance.Vo.Prompt;
            UIRoot uiroot = FindObjectOfType<UIRoot>();
            prompt.transform.parent = uiroot.transform;
            prompt.transform.localScale = Vector3.one;
            prompt.transform.localPosition = Vector3.zero;
        }
    }

    void OnLevelWasLoaded(int level)
    {
        // Every level load frees unreferenced assets and forces a garbage collection.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}

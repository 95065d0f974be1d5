/*
 * Switches the UI panel by loading a prefab by name from the asset bundle at the first m_UI
 * entry's local path. The new panel is instantiated under PanelContainer and kept in m_obj,
 * replacing the previous one, and then the matching panel's init method is called. The static
 * lastPanel list is the navigation history: LoadPanel pushes an entry, LoadLastPanel pops and
 * shows the new top, and IsOnClickSelectButton opens or closes the panel area with Animator flags.
 * The remaining buttons load other scenes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI面板的管理类
/// </summary>
public class PanelManager : MonoBehaviour {
   
    /// <summary>
    /// 显示所有的按钮
    /// </summary>
    public GameObject panel_all;
    /// <summary>
    /// 显示每个类型的按钮
    /// </summary>
    public GameObject panel_kind;
    /// <summary>
    /// 显示每个类型的内容
    /// </summary>
    public GameObject panel_type;
    /// <summary>
    /// 显示收藏的界面
    /// </summary>
    public GameObject panel_collection;

    /// <summary>
    /// 自己的实例
    /// </summary>
    public static PanelManager instance;
    /// <summary>
    /// 类型
    /// </summary>
    private PanelType m_type;
    /// <summary>
    /// AR动画
    /// </summary>
    private Animator ar_Animator;
    /// <summary>
    /// 动画面板
    /// </summary>
    private Animator modelview_Animator;
    /// <summary>
    ///  所有产哦按钮的判断
    /// </summary>
    private bool isSelectProduct;

    public static PanelType lastPanelName;
    /// <summary>
    /// 进入AR按钮
    /// </summary>
    public GameObject enter_ar;
    /// <summary>
    /// 进入浏览界面按钮
    /// </summary>
    public GameObject enter_modelView;
    /// <summary>
    /// 进入web界面按钮
    /// </summary>
    public GameObject web;
    /// <summary>
    ///  进入设置界面按钮
    /// </summary>
    public GameObject setting;


    /// <summary>
    /// UI面板的容器
    /// </summary>
    public GameObject PanelContainer;
    /// <summary>
    /// The panel instance currently shown. It is destroyed before each new load and when
    /// PanelType.none is selected.
    /// </summary>
    private GameObject m_obj;

    private void Awake() {
        instance = this;
    }
	// Use this for initialization
	void Start () {
	    // lastPanel is static and would outlive this object, so Start clears it and each scene
	    // begins with empty history.
	    lastPanel.Clear();
        UIEventListener.Get(enter_ar).onClick = GoToAr;
	    UIEventListener.Get(enter_modelView).onClick = GoToModelView;
	    UIEventListener.Get(web).onClick = GoToWeb;
	    UIEventListener.Get(setting).onClick = GoToSetting;
        
	}
	
	// Update is called once per frame
	void Update () {
	}


    #region 面板7大类转载：处理类型
    /// <summary>
    /// 载入面板
    /// </summary>
    /// <param name="type"></param>
    public void SelectPanel (PanelType type) {
        // Maps each panel type to its prefab name inside the bundle. PanelType.none only destroys
        // the current panel and frees unused assets.
        switch (type) {
                /// 当前所选择的是——所有类型
            case PanelType.all:
                SetPanelUI("Panel_All");
                break;
                /// 当前是——具体类型
            case PanelType.kind:
                SetPanelUI("Panel_Kind");
                break;
                ///  当前是——具体条目
            case PanelType.type:
                SetPanelUI("Panel_Type");
                break;
                /// 当前是——收藏类型
            case PanelType.collection:
                SetPanelUI("Panel_Collection");
                break;
            case PanelType.none:
                if (m_obj != null) {
                    Destroy(m_obj);
                }
                Resources.UnloadUnusedAssets();
                break;
        }
    }
    #endregion

    /// <summary>
    /// 点击“多图”按钮
    /// </summary>
    public void IsOnClickSelectButton() {

        // Works as a toggle. The first click opens the area and shows the top of the history, or
        // shows all and seeds the history if it is empty. The next click closes it with none. For
        // example, with history [all, kind], reopening shows kind.
        if (!isSelectProduct) {
            isSelectProduct = true;
            AnimationOfUI(isSelectProduct);
            /// 默认是全部类型
            if (lastPanel.Count > 0) {
                SelectPanel(lastPanel[lastPanel.Count - 1]);
            } else {
                SelectPanel(PanelType.all);
                lastPanel.Add(PanelType.all);
            }
        } else {
            isSelectProduct = false;
            AnimationOfUI(isSelectProduct);
            SelectPanel(PanelType.none);
        }
    }
    
    #region 动画转载：处理动画
    /// <summary>
    /// 动画转载
    /// </summary>
    /// <param name="m_switch"></param>
    public void AnimationOfUI (bool m_switch) {
        /// Ar的界面
        GameObject ar = GameObject.Find("AR");
        // Both objects are looked up by name on every call, so AR and ModelView must exist and
        // carry Animators.
        GameObject modelview = GameObject.Find("ModelView");
        ar_Animator = ar.GetComponent<Animator>();
        modelview_Animator = modelview.GetComponent<Animator>();
        if (m_switch) {
            // Both animator flags are always set to the same value as m_switch.
            ar_Animator.SetBool("IsARon", true);
            modelview_Animator.SetBool("IsModelViewOff", true);
           
        } else {
            ar_Animator.SetBool("IsARon", false);
            modelview_Animator.SetBool("IsModelViewOff", false);
        }
    }
    #endregion

    /// <summary>
    /// 跳转到下个界面
    /// </summary>
    /// <param name="gotoPanel"></param>
    public void LoadPanel(PanelType gotoPanel) {
        // Pushes before showing so LoadLastPanel can pop it later. For example, [all] becomes
        // [all, kind] after LoadPanel(kind), and LoadLastPanel returns to [all] and shows all.
        lastPanel.Add(gotoPanel);
        SelectPanel(gotoPanel);
    }
    /// <summary>
    /// 返回到上个界面
    /// </summary>
    public void LoadLastPanel() {
        // The last entry is never popped, so this path cannot empty the history.
        if (lastPanel.Count > 1) {
            lastPanel.RemoveAt(lastPanel.Count - 1);
            SelectPanel(lastPanel[lastPanel.Count - 1]);
        }
    }

    public void GoToAr(GameObject button) {
        ValnoniaDebug.Log("进入AR场景");
        // Entering AR from here sets isloadAsset to false, whereas PanelTypeManage.GoToAR sets it
        // to true.
        UIManager.instance.isloadAsset = false;
        SceneManager.LoadScene("AR");
    }
    public void GoToModelView(GameObject button) {
        ValnoniaDebug.Log("进入模型浏览场景");
        SceneManager.LoadScene("ModelView");
    }
    public void GoToSetting(GameObject button) {
        ValnoniaDebug.Log("进入设置场景");
        SceneManager.LoadScene("Setting");
    }
    public void GoToWeb(GameObject button) {
        // Only logs; no scene or page is opened.
        ValnoniaDebug.Log("跳转到识别图下载网站");
    }


    /// <summary>
    /// 设置面板的参数唯独
    /// </summary>
    public void SetPanelUI (string panel) {
        if (m_obj != null) {
            // The old panel is destroyed before the new one loads; Unity performs Destroy at the
            // end of the frame.
            Destroy(m_obj);
        }
        Resources.UnloadUnusedAssets();
        // Loading is asynchronous, so the new panel appears only after the coroutine's request
        // finishes.
        StartCoroutine(LoadPanelUI(panel));
    }
    /// <summary>
    /// 加载面板
    /// </summary>
    /// <param name="panel">面板名称</param>
    /// <returns></returns>
    IEnumerator LoadPanelUI (string panel) {
        ///  加载资源
        string path = string.Empty;
        if (Application.platform == RuntimePlatform.Android) {
            path = "file:///" + UIManager.instance.m_UI[0].ui.localUrl;
        } else {
            path = "file:///" + UIManager.instance.m_UI[0].ui.localUrl;
        }
        WWW www = new WWW(path);
        yield return www;
        // On error the request is disposed and loading stops; the old panel is already destroyed,
        // so no panel is shown.
        if (www.error != null) {
            ValnoniaDebug.Log(www.error);
            www.Dispose();
            yield break;
        }
        ///  把资源转换成物体
        if (www.isDone) {
            AssetBundle ab = www.assetBundle;
            // A request that yields no bundle also leaves the container empty.
            if (ab == null) {
                www.Dispose();
                yield break;
            }
            m_obj = Instantiate(ab.LoadAsset(panel)) as GameObject;
            m_obj.transform.parent = PanelContainer.transform;
            m_obj.transform.localScale = Vector3.one;
            m_obj.transform.localPosition = Vector3.zero;
            // Unload(false) releases the bundle but keeps the assets already in use by the
            // instantiated panel.
            ab.Unload(false);
            // Instantiate runs Awake on an active prefab immediately, so the panel's static
            // instance is set before InitPanel uses it.
            InitPanel(panel);
            www.Dispose();
        }
    }
    /// <summary>
    /// 初始化每个面板
    /// </summary>
    /// <param name="name">面板名称</param>
    void InitPanel(string name) {
        ValnoniaDebug.Log(m_obj.name);
        switch (name) {
            case "Panel_All" :
                PanelAll.instance.InitPanelAll();
                break;
            case "Panel_Kind":
                /// 载入类型面板
                PanelKind.instance.InitPanelOfKind(UIManager.instance.kindNum, UIManager.instance.kindType);
                // Showing any panel other than all destroys the entries tracked by
                // PanelAll.instance.
                PanelAll.instance.DestroyOldList();
                break;
            case "Panel_Type":
                /// 载入具体条目面板
                PanelTypeManage.instance.InitPanelOfType();
                PanelAll.instance.DestroyOldList();
                break;
            case "Panel_Collection":
                PanelCollect.instance.InitPanelOfCollect();
                PanelAll.instance.DestroyOldList();
                break;
        }
    }
    /// <summary>
    /// 保存上次游历过的面板
    /// </summary>
    static List<PanelType> lastPanel = new List<PanelType>();
}

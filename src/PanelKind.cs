using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// (各种类型的共同的)显示内容
/// </summary>
public class PanelKind : MonoBehaviour {
    /// <summary>
    /// 相应类型的节点预制
    /// </summary>
    public GameObject BookListItem;
    /// <summary>
    /// 每种类型节点的容器
    /// </summary>
    public GameObject BookListItemContainer;
    /// <summary>
    /// 网格，用于类型的排序
    /// </summary>
    private UIGrid m_UIGrid;
    /// <summary>
    /// 自己的实例
    /// </summary>
    public static PanelKind instance;
    /// <summary>
    /// 类型名字
    /// </summary>
    public string kindName;
    /// <summary>
    /// 每种类型的总数
    /// </summary>
    public int typeCount;
    /// <summary>
    /// 类型序号
    /// </summary>
    public int m_typeNum;
    /// <summary>
    /// 排序的开关
    /// </summary>
    private bool isGrid;
    /// <summary>
    /// 类型的进度条
    /// </summary>
    public UIScrollBar m_UIScrollBar;
    /// <summary>
    /// 当前类型的图片
    /// </summary>
    public UITexture kindTexture;
    /// <summary>
    /// 类型的名字
    /// </summary>
    public UILabel kindLabel;
    /// <summary>
    /// 本地路径
    /// </summary>
    private string localUrl;

    private string path;
    /// <summary>
    /// 类型的数据
    /// </summary>
    private FieldDownloadVo m_fvo;
    /// <summary>
    /// 返回键
    /// </summary>
    public GameObject back;
    /// <summary>
    /// 全部单个类型的列表
    /// </summary>
    private List<GameObject> kindObject = new List<GameObject>();
	
    private void Awake() {
        instance = this;
       
    }
	// Use this for initialization
	void Start () {
        m_UIGrid = BookListItemContainer.GetComponent<UIGrid>();
        UIEventListener.Get(back).onClick = GoToBack;
	}
	
	// Update is called once per frame
	void Update () {
        if (isGrid) {
            isGrid = false;
            m_UIGrid.enabled = true;
        }
	}

    /// <summary>
    /// 加载相应各种类型的面板里的内容
    /// </summary>
    /// <param name="typeCount">各类型总数</param>
    /// <param name="m_typeNum">类型序号</param>
    public void InitPanelOfKind (int typeCount, int m_typeNum) {
        List<SurfaceDownloadVo> surList = DownloadManager.instance.GetSurfaceList(m_typeNum);
        ValnoniaDebug.Log(surList.Count);
        Resources.UnloadUnusedAssets();
        /// 调整进度条
        m_UIScrollBar.value = 0;
        /// 设置当前的本地路径
        localUrl = UIManager.instance.kind[m_typeNum].kind.localUrl;
        ///  设置图片
        StartCoroutine("LoadTexture");
        BookListItemContainer.SetActive(false);
        isGrid = true;
        /// 清除上次残留
        if (kindObject.Count > 0 && kindObject.Count > 0) {
            foreach (GameObject go in kindObject) {
                Destroy(go);
            }
            kindObject.Clear();
        }
       
        /// 加载物体
        for (int i = 0; i < typeCount; i++) {
            if (BookListItem != null && BookListItemContainer != null) {
                GameObject go = null;
                kindObject.Add(go);
                kindObject[i] = Instantiate(BookListItem);
                kindObject[i].transform.parent = BookListItemContainer.transform;
                /// 本地缩放、位置重置
                kindObject[i].transform.localScale = Vector3.one;
                kindObject[i].transform.localPosition = Vector3.zero;
                /// 赋予物体数据vo
                ButtonState m_vo = kindObject[i].GetComponent<ButtonState>();
                m_vo.type = m_typeNum;
                m_vo.num = i;
                m_vo.InitItems();
            }
        }

        BookListItemContainer.SetActive(true);
    }
    /// <summary>
    /// 加载图片
    /// </summary>
    /// <returns></returns>
    IEnumerator LoadTexture() {
        if (Application.platform == RuntimePlatform.Android) {
            path = "file:///" + localUrl;
        } else {
            path = "file:///" + localUrl;
        }
            WWW www = new WWW(path);
            yield return www;
            if (www.error != null) {
                ValnoniaDebug.Log(www.error);
            }
            if (www.isDone) {
                if (www.error == null) kindTexture.mainTexture = www.texture;
                www.Dispose();
            }
    }

    /// <summary>
    ///  返回上个界面
    /// </summary>
    /// <param name="go"></param>
    void GoToBack(GameObject go) {
        PanelManager.instance.LoadLastPanel();
    }

}

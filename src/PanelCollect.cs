/*
 * Fills the collection panel with one ButtonState item per UIManager collection record.
 * PanelManager calls InitPanelOfCollect after instantiating the panel. That method destroys the
 * previous items, rebuilds the list while the container is hidden, and sets isGrid so Update turns
 * the grid on at the next frame. The back button returns through PanelManager's history.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ( 从全部类型的)收藏内的内容
/// </summary>
public class PanelCollect : MonoBehaviour {
    /// <summary>
    /// 收藏类型的节点预制
    /// </summary>
    public GameObject BookListItem;
    /// <summary>
    /// 每种收藏类型节点的容器
    /// </summary>
    public GameObject BookListItemContainer;
    /// <summary>
    /// 网格，用于类型的排序
    /// </summary>
    private UIGrid m_UIGrid;
    /// <summary>
    /// 类型名字
    /// </summary>
    public string kindName;
    /// <summary>
    /// 排序的开关
    /// </summary>
    private bool isGrid;
    /// <summary>
    /// 类型的进度条
    /// </summary>
    public UIScrollBar m_UIScrollBar;

    private string path;

    /// <summary>
    /// 自身的实例
    /// </summary>
    public static PanelCollect instance;

    private FieldDownloadVo m_fvo;
    /// <summary>
    /// 返回键
    /// </summary>
    public GameObject back;
    /// <summary>
    /// 全部收藏类型的列表
    /// </summary>
    private List<GameObject> kindObject = new List<GameObject>();
    private void Awake() {
        // PanelManager.InitPanel reaches the panel through this static handle.
        instance = this;

    }
	// Use this for initialization
	void Start () {
        /// 容器
        m_UIGrid = BookListItemContainer.GetComponent<UIGrid>();
        // Clicking back calls GoToBack through the NGUI event listener.
        UIEventListener.Get(back).onClick = GoToBack;
	}
	
	// Update is called once per frame
	void Update () {
        // Turns the grid component on once, at the first Update after InitPanelOfCollect sets
        // isGrid.
        if (isGrid) {
            isGrid = false;
            m_UIGrid.enabled = true;
        }
	}

    /// <summary>
    /// 加载从全部类型的面板里的收藏内的内容
    /// </summary>
    public void InitPanelOfCollect () {
        Resources.UnloadUnusedAssets();
        /// 调整进度条
        m_UIScrollBar.value = 0;
        // The container stays hidden while children are destroyed and rebuilt, and is shown again
        // at the end of this method.
        BookListItemContainer.SetActive(false);
        isGrid = true;
        /// 清除上次残留
        if (kindObject.Count > 0) {
            foreach (GameObject go in kindObject) {
                Destroy(go);
            }
            kindObject.Clear();
        }
       
        /// 加载物体
        for (int i = 0; i < UIManager.instance.collection.Count; i++) {
            if (BookListItem != null && BookListItemContainer != null) {
                GameObject go = null;
                // kindObject was cleared just above, so this null slot plus overwrite keeps
                // kindObject[i] paired with collection[i] as long as the guard passes on every
                // pass.
                kindObject.Add(go);
                kindObject[i] = Instantiate(BookListItem);
                kindObject[i].transform.parent = BookListItemContainer.transform;
                /// 本地缩放、位置重置
                kindObject[i].transform.localScale = Vector3.one;
                kindObject[i].transform.localPosition = Vector3.zero;
                /// 赋予物体数据vo
                ButtonState m_vo = kindObject[i].GetComponent<ButtonState>();
                /// 收藏类型
                m_vo.type = UIManager.instance.collection[i].type;
                /// 收藏num
                m_vo.num = UIManager.instance.collection[i].num;
                // InitItems is called only after type and num have been copied from the record.
                m_vo.InitItems();
            }
        }

        BookListItemContainer.SetActive(true);
    }
    void GoToBack(GameObject button) {
        // Returns through PanelManager's history; nothing happens when the history holds one entry
        // or fewer.
        PanelManager.instance.LoadLastPanel();
    }
}

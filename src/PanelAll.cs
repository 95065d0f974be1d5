/*
 * Builds the two lists on the all-types panel: one entry per type, taken from UIManager.typeArray
 * with its first two values skipped, and one entry per record in UIManager.collection.
 * InitPanelAll resets both scroll bars and then builds the two lists. Every created object is kept
 * in the all or collect list, so DestroyOldList can remove them when PanelManager shows another
 * panel. AddNum is an incremental path that builds one type entry per call and schedules itself
 * again. It depends on m_UIGridAll, which only InitPanelList sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 所有 面板
/// </summary>
public class PanelAll : MonoBehaviour {
    /// <summary>
    /// 图片类型文件结点
    /// </summary>
    public GameObject BookListOfKind;
    /// <summary>
    /// 图片类型文件的容器
    /// </summary>
    public GameObject BookListOfKindContainer;
    /// <summary>
    /// 收藏类型文件结点
    /// </summary>
    public GameObject CollectListOfType;
    /// <summary>
    /// 收藏类型结点容器
    /// </summary>
    public GameObject CollectListOfTypeContainer;
    /// <summary>
    /// 书本计数
    /// </summary>
    private int bookCount;
    /// <summary>
    /// 所有收藏类型的列表
    /// </summary>
    private List<GameObject> collect = new List<GameObject>();
    /// <summary>
    /// Every type entry created by InitPanelList or AddNum is stored here so DestroyOldList can
    /// destroy them later.
    /// </summary>
    private List<GameObject> all = new List<GameObject>();
    /// <summary>
    /// 自己的实例
    /// </summary>
    public static PanelAll instance;
    /// <summary>
    /// 网格，用于收藏类型的排序
    /// </summary>
    private UIGrid m_UIGrid;
    /// <summary>
    /// Grid on the type container. It is assigned in InitPanelList, so that method must run before
    /// AddNum, which calls Reposition on it.
    /// </summary>
    private UIGrid m_UIGridAll;
    /// <summary>
    /// 排序开关
    /// </summary>
    private bool isGrid;
    /// <summary>
    /// 收藏的进度条
    /// </summary>
    public UIScrollBar collectScrollBar;
    /// <summary>
    /// 全部类型的进度条
    /// </summary>
    public UIScrollBar allScorollBar;

    /// <summary>
    /// Index of the next type entry AddNum builds. It only ever grows, so once it reaches
    /// typeArray.Length - 2, further calls add nothing.
    /// </summary>
    private int collectNum = 0;

    private void Awake() {
        // PanelManager.InitPanel reaches this panel through the static handle, which holds the
        // most recently awakened PanelAll.
        instance = this;
    }
    // Use this for initialization
    void Start () {
	 
	}
	
	// Update is called once per frame
	void Update () {

	}

    /// <summary>
    /// 初始化所有面板类型按钮
    /// </summary>
    public void InitPanelAll() {
        /// 调整
        allScorollBar.value = 0;
        // Both scroll bars go back to the start before the lists are rebuilt.
        collectScrollBar.value = 0;
        
        /// 初始化全部类型列表
        InitPanelList();
        /// 初始化收藏列表
        InitCollectList();
    }

    /// <summary>
    ///  初始化所有面板类型按钮
    /// </summary>
    IEnumerator InitItems() {
        // Waits two seconds, rebuilds the type list, then empties the collect list without
        // destroying the objects it referenced.
        yield return new WaitForSeconds(2);
        InitPanelList();
        collect.Clear();
    }

    /// <summary>
    /// 初始化类型面板各个按钮
    /// </summary>
    public void InitPanelList () {
        /// 释放内存资源
        Resources.UnloadUnusedAssets();
        /// 类型列表网格变量
        m_UIGridAll = BookListOfKindContainer.GetComponent<UIGrid>();
        /// 获取当前更新的数据
        List<FieldDownloadVo> fieldDownload = DownloadManager.instance.GetFieldDownLoadVoList();
        /// 把所有类型加到书架上
        for (int i = 0; i < UIManager.instance.typeArray.Length - 2; i++) {
            // If the template or container is unassigned, nothing is instantiated for that index,
            // but the loop continues and the grid is still repositioned.
            if (BookListOfKind != null && BookListOfKindContainer != null) {
                // Instantiate copies the template's active state, so the clone is activated
                // explicitly.
                GameObject g = Instantiate(BookListOfKind);
                all.Add(g);
                /// 激活物体
                g.SetActive(true);
                // Assigning transform.parent keeps the world transform, so local scale and
                // position are reset afterwards to fit the grid.
                g.transform.parent = BookListOfKindContainer.transform;
                /// 本地重置
                g.transform.localScale = Vector3.one;
                g.transform.localPosition = Vector3.zero;
                // The type array is read with an offset of two. For example, with a length of 5, i
                // runs 0..2, reads counts from indices 2, 3 and 4, and stores i as m_typeNum.
                BookList gScript = g.GetComponent<BookList>();
                /// 类型数量
                gScript.bookCount = UIManager.instance.typeArray[i + 2];
                ///  识别片类型
                gScript.m_typeNum = i;
                // A type with no matching download entry falls back to the first entry. For
                // example, with 4 types and 3 entries, type 3 gets fieldDownload[0].
                if (i < fieldDownload.Count) {
                    /// 当前识别片类型的所有数据
                    gScript.SetFieldVo(fieldDownload[i]);
                } else {
                    gScript.SetFieldVo(fieldDownload[0]);
                }
                // InitItems runs last, after bookCount, m_typeNum and the field data have been
                // assigned.
                gScript.InitItems();
            }
        }
        // A single Reposition after all children are added lays them out in the grid.
        m_UIGridAll.Reposition();
    }
    /// <summary>
    ///  初始化收藏面板上的物体
    /// </summary>
    public void InitCollectList() {
        /// 释放资源
        Resources.UnloadUnusedAssets();
        /// 获得All
        m_UIGrid = CollectListOfTypeContainer.GetComponent<UIGrid>();
        /// 获得总的计数
        bookCount = UIManager.instance.collection.Count;
        /// 加载出物体
        for (int i = 0; i < bookCount; i++) {
            // The same guard as the type list applies; an unassigned template or container skips
            // the index.
            if (CollectListOfType != null && CollectListOfTypeContainer != null) {
                GameObject go = null;
                // A null slot is appended and then overwritten with the clone at index i. This
                // only lines collect[i] up with collection[i] when collect was empty before the
                // loop.
                collect.Add(go);
                collect[i] = Instantiate(CollectListOfType);
                collect[i].SetActive(true);
                /// 设置物体位置
                collect[i].transform.parent = CollectListOfTypeContainer.transform;
                /// 本地缩放、位置重置
                collect[i].transform.localScale = Vector3.one;
                collect[i].transform.localPosition = Vector3.zero;
                /// 赋予物体数据vo
                TypeButton m_vo = collect[i].GetComponent<TypeButton>();
                // Type and num are copied from the matching collection record before
                // InitTybeButton builds the button from them.
                m_vo.type = UIManager.instance.collection[i].type;
                m_vo.num = UIManager.instance.collection[i].num;
                m_vo.InitTybeButton();
            }
        }
        /// 排序
        m_UIGrid.Reposition();
    }

    /// <summary>
    /// 清空以前的物体
    /// </summary>
    public void DestroyOldList () {
        // Destroys each tracked entry and then clears both lists, so the next build starts from
        // empty lists. Unity performs Destroy at the end of the frame.
        if (all.Count > 0) {
            foreach (GameObject go in all) {
                Destroy(go);
            }
            all.Clear();
        }
        if (collect.Count > 0) {
            foreach (GameObject go in collect) {
                Destroy(go);
            }
            collect.Clear();
        }
    }

    /// <summary>
    /// Builds one type entry per call and then schedules itself again with Invoke until collectNum
    /// reaches typeArray.Length - 2.
    /// </summary>
    private void AddNum() {
        List<FieldDownloadVo> fieldDownload = DownloadManager.instance.GetFieldDownLoadVoList();
        if (collectNum < UIManager.instance.typeArray.Length - 2) {

            if (BookListOfKind != null && BookListOfKindContainer != null) {
                GameObject g = Instantiate(BookListOfKind);
                all.Add(g);
                /// 激活物体
                g.SetActive(true);
                g.transform.parent = BookListOfKindContainer.transform;
                /// 本地重置
                g.transform.localScale = Vector3.one;
                g.transform.localPosition = Vector3.zero;
                
                BookList gScript = g.GetComponent<BookList>();
                /// 类型数量
                gScript.bookCount = UIManager.instance.typeArray[collectNum + 2];
                ///  识别片类型
                gScript.m_typeNum = collectNum;
                
                if (collectNum < fieldDownload.Count) {
                    /// 当前识别片类型的所有数据
                    gScript.SetFieldVo(fieldDownload[collectNum]);

                } else {
                    gScript.SetFieldVo(fieldDownload[0]);

                }
                gScript.InitItems();
            }
            // Invoke by name runs AddNum again 0.1 s later. Because collectNum is incremented
            // right after, the next call handles the following type. For example, with 3 types,
            // calls at about 0, 0.1 and 0.2 s build types 0, 1 and 2, and the fourth call stops.
            Invoke("AddNum", 0.1f);
            collectNum++;
            ValnoniaDebug.Log(Time.time + " ###");
            // The grid is repositioned after each addition, so it grows one entry at a time.
            m_UIGridAll.Reposition();
        }
    }
}

/*
 * Builds the scrolling list of all categories from UIManager.instance data. Start caches the
 * container grid and runs LoadSenceUI for each UI download entry named "Public". LoadKind pulls
 * the "Type" book prefab from that local asset bundle. If it loaded, LoadAllKind builds each
 * category in turn with LoadType and then closes the loading screen. LoadType moves
 * MyARView2.instance.NextLocalPosition downward as it places a title sprite and rows of book
 * grids, so categories must be built one after another. ResetNum and SortGridPanel hold a paged
 * layout that splits allNum categories into panels of panelCount.
 */
using UnityEngine;
using System.Collections;

public class BookTypeView : MonoBehaviour
{
    public GameObject Grid_BookKindContains;//物体类别容器

    private UIGrid m_UIGrid;
    private GameObject Grid_BookType;
    private GameObject type;

    private string MyARPath;

    private int allNum;//返回总类别数目
    private int gridNum;//所有类别所能划分的面板数量
    private int remainNum;//剩余的面板数

    public SelectPoint kind_SelectPoint;//选择点
   
    public int panelCount;//每个面板最大数
    public int columnLimit;//每个面板最大列数

    public GameObject TestTypeGrid;
    private GameObject typeGrid;
    private int _buttonChange;
	// Use this for initialization
	void Awake ()
    {
        transform.Find("bg").gameObject.SetActive(false);
	}

    void Start()
    {
        m_UIGrid = Grid_BookKindContains.GetComponent<UIGrid>();
        StartSenceUI();
        TestTypeGrid = GameObject.FindGameObjectWithTag("TypeGrid");
    }

    public void InitAllTypeBook()
    {
        StartCoroutine("LoadAllKind");
    }

    



    IEnumerator LoadAllKind()
    {
        yield return 1;

        for (int i = 0; i < UIManager.instance.kind.Count; ++i)
        {
            // Each category waits for the previous one because they all read and move the shared
            // NextLocalPosition.
            yield return StartCoroutine(LoadType(i));
        }


        CloseLoadScene();
    }

    /// <summary>
    /// 关闭等待界面
    /// </summary>
    private void CloseLoadScene()
    {
        LoadingManager.Instance.CloseLoadSence();
    }


    IEnumerator LoadType(int kind)
    {
        int gridNumber = 0;//可以计算出当前的Grid是第几个
        int typeNumber = 0;

        yield return 1;

        GameObject typeGridItem = MyARView2.instance.AddChild(MyARView2.instance.PanelScrollView, "TypeGrid");

        GameObject typeTitleItem = MyARView2.instance.AddChild(MyARView2.instance.PanelScrollView, "typeNameTitle");

        typeTitleItem.transform.localPosition = new Vector3(MyARView2.instance.CenterX, MyARView2.instance.NextLocalPosition.y, 0);
        // The cursor drops by half a book height plus the title label height. The category's first
        // grid starts there, below its title.
        MyARView2.instance.NextLocalPosition = new Vector3(MyARView2.instance.NextLocalPosition.x, MyARView2.instance.NextLocalPosition.y - MyARView2.instance.BookHeight / 2 - MyARView2.instance.HeightOfTitleKindLabel, 0);
        
        typeGridItem.transform.localPosition = MyARView2.instance.NextLocalPosition;
        typeTitleItem.GetComponent<UISprite>().spriteName = "type" + kind;
        // BookKindView.OnClick looks up this name to scroll to the category.
        typeTitleItem.name = "type" + kind;
        // The title is resized to the atlas sprite's own pixel size, so each category label shows
        // at its native size.
        UISpriteData spriteData = typeTitleItem.GetComponent<UISprite>().atlas.GetSprite(typeTitleItem.GetComponent<UISprite>().spriteName);
        typeTitleItem.GetComponent<UISprite>().width = spriteData.width;
        typeTitleItem.GetComponent<UISprite>().height = spriteData.height;

        for (int i = 0; i < UIManager.instance.typeAll[kind].Count; i++)
        {
            InitGame(type, UIManager.instance.typeAll[kind][i].field, UIManager.instance.typeAll[kind][i].type, typeGridItem);
            ValnoniaDebug.Log(10, "-", "类别 ：" + UIManager.instance.typeAll[kind][i].field+ " 数量 ："+ UIManager.instance.typeAll[kind][i].type);
            typeNumber++;

            // Every fifth book closes a row. The cursor drops a full book height and a new grid
            // starts, unless that row was the last full one.
            if (typeNumber % 5 == 0)//计算的是每几个东西为一个Grid
            {
                gridNumber++;
                MyARView2.instance.NextLocalPosition = new Vector3(MyARView2.instance.NextLocalPosition.x, MyARView2.instance.NextLocalPosition.y - MyARView2.instance.BookHeight, 0);
                // Example: with 10 books and GridColumnLimit 5, the first break gives 10/5 = 2,
                // which is not 1, so a second grid is made. The second break gives 2, so no empty
                // grid is added. Category 8 gets an extra grid even in that case.
                if (UIManager.instance.typeAll[kind].Count/MyARView2.instance.GridColumnLimit != gridNumber)
                {
                    typeGridItem = MyARView2.instance.AddChild(MyARView2.instance.PanelScrollView, "TypeGrid");
                    typeGridItem.transform.localPosition = MyARView2.instance.NextLocalPosition;
                }
                if (UIManager.instance.typeAll[kind].Count / MyARView2.instance.GridColumnLimit == gridNumber && kind == 8)
                {
                    typeGridItem = MyARView2.instance.AddChild(MyARView2.instance.PanelScrollView, "TypeGrid");
                    typeGridItem.transform.localPosition = MyARView2.instance.NextLocalPosition;
                }
                typeNumber = 0;//这个数等于所计算的每个Grid里所能包含最大物体数量
            }
        }

        // An evenly divided count ended on a row break that already moved the cursor a full
        // height, so the cursor moves back up half a height. Otherwise the partial last row still
        // needs half a height below it.
        if (UIManager.instance.typeAll[kind].Count % MyARView2.instance.GridColumnLimit == 0)
        {
            MyARView2.instance.NextLocalPosition = new Vector3(MyARView2.instance.NextLocalPosition.x, MyARView2.instance.NextLocalPosition.y + MyARView2.instance.BookHeight / 2, 0);
        }
        else
        {
            MyARView2.instance.NextLocalPosition = new Vector3(MyARView2.instance.NextLocalPosition.x, MyARView2.instance.NextLocalPosition.y - MyARView2.instance.BookHeight / 2, 0);
        }

        //定位
        typeGridItem.transform.FindChild("TypeGrid").GetComponent<UIGrid>().Reposition();
        yield return new WaitForEndOfFrame();
    }
    

    public void StartSenceUI()
    {
        for (int i = 0; i < UIManager.instance.m_UI.Count; ++i)
        {
            if (UIManager.instance.m_UI[i].filename == "Public")
            {
                SetSenceUI(UIManager.instance.m_UI[i]);
            }
        }
    }

    public void SetSenceUI(UIDownloadVo vo)
    {
        StartCoroutine(LoadSenceUI(vo));
    }

    IEnumerator LoadSenceUI(UIDownloadVo vo)
    {
        MyARPath = "file:///" + vo.ui.localUrl;

        yield return StartCoroutine(LoadKind());

        // type is null when the bundle failed or had no "Type" asset. In that case the loading
        // screen is closed and no category is built.
        if (type == null)
        {
            CloseLoadScene();
            yield break;
        }

        allNum = KindManager.Instance.typeCount;//获取相应的类别数，按照类别划分

        StartCoroutine(InitAllType());
    }


    IEnumerator InitAllType()
    {
        InitAllTypeBook();
        yield return null;
    }

    /// <summary>
    /// 是否需要重置，更改固定数目
    /// </summary>
    IEnumerator ResetNum()
    {
        // Example: with panelCount 8, 20 categories give 3 panels with 4 on the last one, and 16
        // give 2 panels with 8 on the last one.
        if (allNum == 0)
        {
            gridNum = 0;
            remainNum = 0;
        }
        else if (allNum > 0 && allNum <= panelCount)
        {
            gridNum = 1;
            remainNum = allNum;
        }
        else if (allNum > panelCount && allNum % panelCount == 0)
        {
            gridNum = allNum / panelCount;
            remainNum = panelCount;
        }
        else if (allNum > panelCount && allNum % panelCount != 0)
        {
            gridNum = allNum / panelCount + 1;
            remainNum = allNum % panelCount;
        }
        ///****如果只有一个面板那么就通过点来判断
        if (gridNum == 0 || gridNum == 1)
        {
            kind_SelectPoint.SetOnePanel();
        }

        InitAllTypeBook();
        yield return null;
    }

    /// <summary>
    /// 生成面板
    /// </summary>
    IEnumerator SortGridPanel()
    {
        for (int i = 0; i < gridNum; i++)
        {
            GameObject temp = (GameObject)Instantiate(Grid_BookType);

            temp.transform.position = Vector3.zero;
            temp.transform.parent = Grid_BookKindContains.transform;
            temp.transform.localScale = Vector3.one;

            BookTypeList grid = temp.GetComponent<BookTypeList>();

            //generation book
            if (i == gridNum - 1 || gridNum == 0)
            {
                ValnoniaDebug.Log("i :" + i);
                grid.activeNum = remainNum;
            }
            grid.Init(type, i, panelCount);

            UIGrid grids = temp.GetComponent<UIGrid>();
            // columnLimit sets how many books each panel places per row.
            grids.maxPerLine = columnLimit;
        }
        Grid_BookKindContains.SetActive(true);
        m_UIGrid.Reposition();
        Resources.UnloadUnusedAssets();

        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Inside this method the parameter type hides the GameObject field of the same name, so
    /// typeNum receives the item index passed in, not the prefab.
    /// </summary>
    void InitGame(GameObject p,int field, int type, GameObject item)
    {
        GameObject temp = (GameObject)Instantiate(p);
        // Books go into the row object's "TypeGrid" child rather than the row itself, and that
        // child grid is the one that gets repositioned.
        temp.transform.parent = item.transform.Find("TypeGrid");
        temp.transform.position = Vector3.zero;
        temp.transform.localScale = Vector3.one;
        BookView view = temp.GetComponent<BookView>();
        // UIDragScrollView forwards drags on a book to the scroll view, so the list scrolls when
        // dragged over books.
        view.gameObject.AddComponent<UIDragScrollView>();
        view.type = field;
        view.typeNum = type;
        
        ValnoniaDebug.Log("type and typenum : " + view.type + " + " + view.typeNum);
        view.Init();
        Resources.UnloadUnusedAssets();

    }

    IEnumerator LoadGrid_BookKind()
    {
        WWW www = new WWW(MyARPath);
        yield return www;

        if (www.error != null)
        {
            ValnoniaDebug.Log("www加载出错 ：" + www.error);
        }

        if (www.isDone)
        {
            AssetBundle ab = www.assetBundle;
            Grid_BookType = ab.LoadAsset("Grid_BookType") as GameObject;

            ValnoniaDebug.Log("Grid_bookind is done");
            // Unload(false) frees the bundle but keeps the loaded prefab usable.
            ab.Unload(false);
            www.Dispose();
        }
    }

    IEnumerator LoadKind()
    {
        WWW www = new WWW(MyARPath);
        yield return www;

        if (www.error != null)
        {
            ValnoniaDebug.Log("www加载出错 ：" + www.error);
            // On error the request is released and type stays null, which LoadSenceUI checks.
            www.Dispose();
            yield break;
        }

        if (www.isDone)
        {
            AssetBundle ab = www.assetBundle;
            type = ab.LoadAsset("Type") as GameObject;

            ValnoniaDebug.Log("kind is done");
            ab.Unload(false);
            www.Dispose();
        }
    }



}

/*
 * Loads every BookData row from the local database into data, the list that book views and
 * BookDownList pages read through the static instance set in Awake, and then lays the books out.
 * SetStart is the entry point: it reloads data, records the row count in allNum and builds rows of
 * five icons on MyARView2's scroll view. As rows are added it moves MyARView2.NextLocalPosition
 * down. The paging path, ResetNum followed by SortGridPanel, instead splits allNum into pages of
 * panelCount and hands each page to a BookDownList, which reads its slice of data by index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BookDownPanel : MonoBehaviour
{
    public GameObject Grid_BookKindContains;

    private UIGrid m_UIGrid;
    public GameObject Grid_BookKind;

    public GameObject kind;


    public string MyARPath;

    public int allNum;

    private int gridNum;

    private int remainNum;

    public SelectPoint book_SelectPoint;

    public int panelCount;


    public int columnLimit;

    /// <summary>
    /// Assigned in Awake; other components reach data through it, so it refers to the most recently
    /// awakened panel.
    /// </summary>
    public static BookDownPanel instance;

    private GameObject TestTypeGrid;

    public List<BookData> data = new List<BookData>();



    void Awake()
    {
        instance = this;
    }
	// Use this for initialization
	void Start () 
    {

        TestTypeGrid = GameObject.FindGameObjectWithTag("TypeGrid");
       
        
	}

    public void SetStart()
    {
        m_UIGrid = Grid_BookKindContains.GetComponent<UIGrid>();

        // Clearing first means a repeated SetStart replaces the list instead of appending
        // duplicate rows.
        data.Clear();

        if (LocalData.Instance.db.SelectCount("from BookDatas") > 0)
        {
            //获取本地数据库的数据
            BookData[] dt = LocalData.Instance.db.Select<BookData>("from BookDatas");

            foreach (BookData vo in dt)
            {
                data.Add(vo); 
            }
        }
        //计算出要展示的book的总数量
        allNum = (int)LocalData.Instance.db.SelectCount("from BookDatas");


        book_SelectPoint.SetOnePanel();

        InitDownBook2(kind);       
    }

    private void InitDownBook2(GameObject prefab)
    {


        // With no rows, only the bookType object is shown and no row is created.
        if (data.Count < 1)//mybook为空显示提示
        {
            MyARView2.instance.bookType.SetActive(true);

            return;
        }


        int num = 0;

        GameObject t_gridGo = MyARView2.instance.AddChild(MyARView2.instance.PanelScrollView, "TypeGrid");

        t_gridGo.transform.localPosition = MyARView2.instance.NextLocalPosition;

        // Each icon goes under the current row's TypeGrid child. num counts the icons in that row,
        // and after every fifth a new row is created one BookHeight lower.
        for (int i = 0; i < data.Count; i++)
        {
            num++;

            GameObject icon = GameObject.Instantiate(prefab) as GameObject;
            icon.transform.parent = t_gridGo.transform.Find("TypeGrid");
            icon.transform.localScale = Vector3.one;
            DownedBookView book = icon.GetComponent<DownedBookView>();
            book.gameObject.AddComponent<UIDragScrollView>();

            book.type = instance.data[i].Type;
            book.typeNum = instance.data[i].TypeNum;



            book.Init();


            t_gridGo.transform.Find("TypeGrid").GetComponent<UIGrid>().Reposition();

            if (num % 5 == 0)
            {
                MyARView2.instance.NextLocalPosition = new Vector3(MyARView2.instance.NextLocalPosition.x, MyARView2.instance.NextLocalPosition.y - MyARView2.instance.BookHeight, 0);

                t_gridGo = MyARView2.instance.AddChild(MyARView2.instance.PanelScrollView, "TypeGrid");

                t_gridGo.transform.localPosition = MyARView2.instance.NextLocalPosition;
                num = 0;
            }

        }

        // Either branch leaves NextLocalPosition half a book below the last filled row. With 10
        // books the loop has already made a third, empty row at start minus 2 BookHeight, and
        // moving up half a book gives start minus 1.5 BookHeight. With 7 books the second row sits
        // at start minus BookHeight, and moving down half a book gives the same start minus 1.5
        // BookHeight.
        if (data.Count % 5 == 0)
        {
            MyARView2.instance.NextLocalPosition = new Vector3(MyARView2.instance.NextLocalPosition.x, MyARView2.instance.NextLocalPosition.y + MyARView2.instance.BookHeight / 2, 0);
        }
        else
        {
            MyARView2.instance.NextLocalPosition = new Vector3(MyARView2.instance.NextLocalPosition.x, MyARView2.instance.NextLocalPosition.y - MyARView2.instance.BookHeight / 2, 0);
        }


        t_gridGo.transform.Find("TypeGrid").GetComponent<UIGrid>().Reposition();


        MyARView2.instance.bookType.SetActive(true);
    }


    /// <summary>
    /// Places all books in a single grid, then moves NextLocalPosition down by the rows that grid
    /// needs plus half a book.
    /// </summary>
    private void InitDownBook(GameObject prefab)
    {
        

        if (data.Count < 1)
        {
            return;
        }

        int num = 0;

        GameObject t_gridGo = MyARView2.instance.AddChild(MyARView2.instance.PanelScrollView, "TypeGrid");

        for (int i = 0; i < data.Count; i++)
        {

            num++;
            
            GameObject icon = GameObject.Instantiate(prefab) as GameObject;
            icon.transform.parent = t_gridGo.transform.Find("TypeGrid");
            icon.transform.localScale = Vector3.one;
            DownedBookView book = icon.GetComponent<DownedBookView>();
            book.gameObject.AddComponent<UIDragScrollView>();

            book.type = instance.data[i].Type;
            book.typeNum = instance.data[i].TypeNum;
            

           
            book.Init();

        }

        t_gridGo.transform.parent = MyARView2.instance.PanelScrollView.transform;
        t_gridGo.transform.localScale = Vector3.one;
        t_gridGo.transform.localPosition = MyARView2.instance.NextLocalPosition;

        //计算创建了几个grid
        int gridNo = (int)data.Count / MyARView2.instance.GridColumnLimit;

        //计算每个Grid的Height，并更新下一个Grid的位置
        float height;

        // Rows are counted rounding up: 7 books with GridColumnLimit 5 give 7/5 = 1 plus one for
        // the remainder, so the height is 2 BookHeight plus half a book. GridColumnLimit must be
        // non-zero.
        if (data.Count % MyARView2.instance.GridColumnLimit == 0)
        {

            height = gridNo * MyARView2.instance.BookHeight;
        }
        else
        {
            gridNo = gridNo + 1;
            height = gridNo * MyARView2.instance.BookHeight;
        }

        //再加上一个Book高度的一半
        height += MyARView2.instance.BookHeight / 2;

        MyARView2.instance.NextLocalPosition = new Vector3(
            MyARView2.instance.NextLocalPosition.x,
            MyARView2.instance.NextLocalPosition.y - height, 0);

        ValnoniaDebug.Log("nextLocalPosition  " + height);

        t_gridGo.transform.Find("TypeGrid").GetComponent<UIGrid>().Reposition();
    }


	
	// Update is called once per frame
	void Update () 
    {
	    
	}


    /// <summary>
    /// Splits allNum into gridNum pages of panelCount, with remainNum entries on the last page. 23
    /// books with panelCount 10 give 3 pages with 3 on the last; 20 books give 2 pages with a full
    /// last page of 10. panelCount must be positive because the later branches divide by it, and a
    /// negative allNum matches no branch and keeps the previous values.
    /// </summary>
    private void ResetNum()
    {
        if (allNum == 0)
        {
            gridNum = 0;
            remainNum = 0;
        }
        else if (allNum > 0 && allNum <= panelCount) //创建第一页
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

        ValnoniaDebug.Log("gridNum :" + gridNum + " remianNum :" + remainNum);

        if (gridNum == 0 || gridNum == 1)
        {
            book_SelectPoint.SetOnePanel();
        }


        book_SelectPoint.InitPoint(gridNum, MyARPath);

        SortGridPanel();
    }

    /// <summary>
    /// Creates one BookDownList page per gridNum, giving only the last page remainNum visible
    /// entries, and passes i and panelCount so that page i reads data from i times panelCount
    /// onward. Afterwards the prefab fields are cleared and unused assets unloaded, so another call
    /// needs Grid_BookKind and kind assigned again.
    /// </summary>
    private void SortGridPanel()
    {
        for (int i = 0; i < gridNum; i++)
        {
            GameObject go = GameObject.Instantiate(Grid_BookKind) as GameObject;
            go.transform.position = Vector3.zero;
            go.transform.parent = Grid_BookKindContains.transform;
            go.transform.localScale = Vector3.one;
            BookDownList list = go.GetComponent<BookDownList>();

            if (i == gridNum - 1 || gridNum == 0)
            {
                list.activeNum = remainNum;
            }

            list.Init(kind, i, panelCount);

            UIGrid grid = go.GetComponent<UIGrid>();

            grid.maxPerLine = columnLimit;

        }

        Grid_BookKindContains.SetActive(true);

        Grid_BookKind = null;

        kind = null;

        Resources.UnloadUnusedAssets();

        m_UIGrid.Reposition();
    }

    /// <summary>
    /// Same steps as SortGridPanel, run as a coroutine that ends 0.2 seconds after the final
    /// Reposition.
    /// </summary>
    private IEnumerator SortGridPanel2()
    {

        for (int i = 0; i < gridNum; i++)
        {   
            GameObject go = Instantiate(Grid_BookKind) as GameObject;

            go.transform.position = Vector3.zero;

            go.transform.parent = Grid_BookKindContains.transform;

            go.transform.localScale = Vector3.one;

            BookDownList list = go.GetComponent<BookDownList>();
            
            if (i == gridNum-1 || gridNum == 0)
            {
                list.activeNum = remainNum;
            }

            list.Init(kind,i,panelCount);

            UIGrid grid = go.GetComponent<UIGrid>();

            grid.maxPerLine = columnLimit;
        }

        Grid_BookKindContains.SetActive(true);

        Grid_BookKind = null;

        kind = null;

        Resources.UnloadUnusedAssets();

        m_UIGrid.Reposition();

        yield return new WaitForSeconds(0.2f);

    }
}

/*
 * Builds one page of downloaded-book icons under a UIGrid on this object. Init caches the grid and
 * creates KindNum copies of the prefab. Each copy reads its Type and TypeNum from
 * BookDownPanel.instance.data at the page's offset. Entries beyond activeNum are then hidden and
 * the grid is laid out. BookDownPanel must therefore have filled its data list before Init runs,
 * and ReGrid works only after Init has cached the grid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// 已下载书本的Grid
/// </summary>
public class BookDownList : MonoBehaviour 
{
    private UIGrid m_UIGrid;

    private int downNum;
	// Use this for initialization

    public int activeNum = 4;
	void Start () 
    {
       
        

	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}


    public void Init(GameObject prefab, int gridCount, int KindNum)
    {
        m_UIGrid = gameObject.GetComponent<UIGrid>();
        InitGame(prefab, gridCount, KindNum);
    }

    private void InitGame(GameObject p, int gridCount, int KindNum)
    {

        for (int i = 0; i < KindNum; i++)
        {


            GameObject go = GameObject.Instantiate(p) as GameObject;
            go.transform.parent = this.gameObject.transform;

            go.transform.position = Vector3.zero;
            go.transform.localScale = Vector3.one;

            DownedBookView book = go.GetComponent<DownedBookView>();

            // The index into the shared list is page times per-page count plus slot, so gridCount
            // 2 and KindNum 10 read entries 20 to 29. Slots past the end of the list keep the
            // view's own type values but are still initialised.
            if (BookDownPanel.instance.data.Count > gridCount * KindNum + i)
            {
                book.type = BookDownPanel.instance.data[gridCount * KindNum + i].Type;

                book.typeNum = BookDownPanel.instance.data[gridCount * KindNum + i].TypeNum;
            }

            book.Init();

            // Slots numbered activeNum or higher are hidden, so with activeNum 3 only slots 0 to 2
            // stay visible.
            if (i > activeNum - 1)
            {
                go.SetActive(false);
            }

        }

        m_UIGrid.Reposition();
    }

    public void ReGrid()
    {
        StartCoroutine(ReGridDelay());
    }

    /// <summary>
    /// Lays the grid out again half a second later rather than at once; the coroutine can only
    /// start while this object is active.
    /// </summary>
    IEnumerator ReGridDelay()
    {
        yield return new WaitForSeconds(0.5f);
        ValnoniaDebug.Log("重新排序");
        m_UIGrid.Reposition();
    }





    private int GetType(int index)
    {
        long size = LocalData.Instance.db.SelectCount("from BookDatas");

        
        for (int i = 0; i < size; i++)
        {
            if (i == index) return 0;
        }

        return 0;
       
    }
}

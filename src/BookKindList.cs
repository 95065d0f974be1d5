/*
 * Fills a UIGrid with KindNum instances of a BookKindView prefab, numbering them from the group
 * index and reading each one's open flag from UIManager.instance.kind. Entries beyond activeNum
 * are initialised, then marked with type -1 and moved to the front of the child order before the
 * grid is laid out.
 */
using UnityEngine;

/// <summary>
/// ToggleGroup
/// </summary>
public class BookKindList : MonoBehaviour
{
    private UIGrid m_UIGrid;

    public int activeNum = 10;
	// Use this for initialization
	void Start () 
    {
      
	
	}


    public void Init(GameObject prefab, int gridCount, int KindNum)
    {
        m_UIGrid = gameObject.GetComponent<UIGrid>();
        InitGame(prefab, gridCount, KindNum);
    }

    

    private void InitGame(GameObject p,int gridCount,int KindNum)
    {
        ValnoniaDebug.Log("activeNum : " + activeNum);

        for (int i = 0; i < KindNum; i++)
        {

            GameObject go = GameObject.Instantiate(p) as GameObject;
            go.transform.parent = this.gameObject.transform;

            go.transform.position = Vector3.zero;
            go.transform.localScale = Vector3.one;
            

            BookKindView book =  go.GetComponent<BookKindView>();
            // The type uses a fixed stride of 10 that does not depend on KindNum: group 1, slot 3
            // gives 13.
            book.type = gridCount * 10 +i;

            ValnoniaDebug.Log("book.type :" + book.type + " gridCount 有几个toggle组 "+ gridCount);

            // Indexes past the end of the kind list keep the view's default isOpen; the string "0"
            // means closed and any other value means open.
            if (UIManager.instance.kind.Count > book.type)
            {
                if (UIManager.instance.kind[book.type].isOpen == "0")
                {
                    book.isOpen = false;
                }
                else
                {
                    book.isOpen = true;
                }
            }

            book.Init();

            // type is replaced with -1 only after Init has already run with the real index.
            if (i > activeNum-1)
            {
                book.type = -1;

                go.transform.SetAsFirstSibling();
            }
        }

        m_UIGrid.Reposition();
        Resources.UnloadUnusedAssets();
    }


	
	// Update is called once per frame
	void Update () 
    {
	
	}
}

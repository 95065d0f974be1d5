/*
 * Fills one grid page with book views. Init caches the UIGrid. InitGame then clones the prefab
 * KindNum times, binds each clone to an entry of the current category and lays the children out.
 */
using UnityEngine;

public class BookTypeList : MonoBehaviour
{
    private UIGrid m_UIGrid;
    public int activeNum = 8;
	// Use this for initialization
	void Start ()
    {

	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void Init(GameObject prefab, int gridIndex, int KindNum)
    {
        m_UIGrid = gameObject.GetComponent<UIGrid>();
        InitGame(prefab, gridIndex, KindNum);
    }

    void InitGame(GameObject p, int gridIndex, int KindNum)
    {
        ValnoniaDebug.Log("activeNum : " + activeNum +" : "+KindNum);
        for (int i = 0; i < KindNum; i++)
        {
            GameObject temp = (GameObject)Instantiate(p);
            temp.transform.parent = gameObject.transform;
            temp.transform.position = Vector3.zero;
            temp.transform.localScale = Vector3.one * 0.8f;
            BookView view = temp.GetComponent<BookView>();

            // Entries are paged in groups of eight, so slot 3 on page 2 reads entry 19. Slots past
            // the end of the list keep the prefab's values.
            if (gridIndex * 8 + i < UIManager.instance.typeAll[KindManager.Instance.type].Count)
            {
                view.type = UIManager.instance.typeAll[KindManager.Instance.type][gridIndex * 8 + i].field;
                view.typeNum = UIManager.instance.typeAll[KindManager.Instance.type][gridIndex * 8 + i].type;
                ValnoniaDebug.Log("type and typenum : " + view.type + " + " + view.typeNum);
            }
            view.Init();
            // Only the first activeNum clones stay active. With activeNum 3, slots 3 onward are
            // hidden.
            if (i > activeNum-1)
            {
                temp.SetActive(false);
            }

        }
        Resources.UnloadUnusedAssets();
        // The grid is repositioned only after all clones are parented, so it lays out the full
        // set.
        m_UIGrid.Reposition();
    }
}

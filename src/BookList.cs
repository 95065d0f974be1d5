/*
 * Fills a scrolling grid with one cloned TypeButton per book of a given type, then lays the grid
 * out. SetFieldVo must run before InitItems, because InitItems reads m_fvo.field to fetch the
 * surface list.
 */
using System.Collections.Generic;
using UnityEngine;

public class BookList : MonoBehaviour {
	public GameObject BookListOfType;
	public GameObject BookListOfTypeContainer;
	public int bookCount;
	public string kindName;
	public UILabel m_UILabel;
	public int m_typeNum;
	public Mainkind m_Mainkind;
	public string kindLocalUrl;
	public string[] typeLocalUrl;

	private FieldDownloadVo m_fvo;
	public UIScrollBar m_UIScrollBar;
	private UIGrid m_UIGrid;


	void Start () {
		
	}

	void Update () {
		
	}

	public void InitItems () {
		List<SurfaceDownloadVo> svo = DownloadManager.instance.GetSurfaceList (m_fvo.field);
		m_UIGrid = BookListOfTypeContainer.GetComponent<UIGrid> ();
		// Moves the scroll bar back to its start position before the new items are added.
		m_UIScrollBar.value = 0;
		// Makes bookCount clones. Each clone's TypeButton gets this list's m_typeNum as type and
		// the loop index as num, so num runs from 0 to bookCount-1.
		for (int i = 0; i < bookCount; i++) {
			if (BookListOfType != null && BookListOfTypeContainer != null) {
				GameObject bookO = GameObject.Instantiate (BookListOfType) as GameObject;
				bookO.transform.parent = BookListOfTypeContainer.transform;
				bookO.transform.localScale = Vector3.one;
				bookO.transform.localPosition = Vector3.zero;
				bookO.SetActive (true);
				m_UILabel.text = kindName;
				TypeButton typebutton = bookO.GetComponent<TypeButton> ();
				typebutton.type = m_typeNum;
				typebutton.num = i;
				typebutton.InitTybeButton ();
				// Mainkind receives the same count and type on every pass, so it ends up holding
				// bookCount and m_typeNum.
				m_Mainkind.kindNum = bookCount;
				m_Mainkind.kindType = m_typeNum;
			}
		}
		// Reposition lays out the new children in grid order, after all of them are parented.
		m_UIGrid.Reposition ();
	}

	public void SetFieldVo (FieldDownloadVo vo) {
		m_fvo = vo;
	}
}

/*
 * Builds the paged grid of category entries. SetStart reads the category count from UIManager.
 * ResetNum splits that count into pages of panelCount and tells kind_SelectPoint how many page
 * dots to show. SortGridPanel then creates one Grid_BookKind page per page. The Grid_BookKind and
 * kind prefabs must be assigned from outside before SetStart, and they are dropped once the pages
 * are built.
 */
using UnityEngine;
using System.Collections;

public class MyARUIView : MonoBehaviour {
	
	public GameObject Grid_BookKindContains;

	private UIGrid m_UIGrid;

	public GameObject Grid_BookKind;

	public GameObject kind;

	public string MyARPath;

	public int allNum=0;

	private int gridNum;

	private int remainNum;

	public SelectPoint kind_SelectPoint;

	public int panelCount;

	public int columnLimit;

	void Start () {
		
	}

	public void SetStart(){
		m_UIGrid=Grid_BookKindContains.GetComponent<UIGrid>();
		this.allNum=UIManager.instance.kind.Count;
		StartCoroutine (ResetNum ());
	}

	void ThreadResetNum(){
		StartCoroutine (ResetNum ());
	}

	void Update () {
		
	}

	/// <summary>
	/// Example with panelCount 6: 0 items give 0 pages, 4 give 1 page of 4, 12 give 2 full pages,
	/// and 14 give 3 pages with 2 on the last.
	/// </summary>
	IEnumerator ResetNum(){
		if(allNum==0){
			gridNum=0;
			remainNum=0;
		}else if(allNum>0 &&allNum<=panelCount){
			gridNum=1;
			remainNum=allNum;
		}else if(allNum>panelCount&&allNum%panelCount==0){
			gridNum=allNum/panelCount;
			remainNum=panelCount;
		}else if(allNum>panelCount&&allNum%panelCount!=0){
			gridNum=allNum/panelCount+1;
			remainNum=allNum%panelCount;
		}
		ValnoniaDebug.Log ("remainNum :"+remainNum+"gridNum :"+gridNum+" remianNum :"+remainNum);
		
		if(gridNum==0||gridNum==1){
			kind_SelectPoint.SetOnePanel();
		}

		kind_SelectPoint.InitPoint (gridNum,MyARPath);

		yield return StartCoroutine(SortGridPanel());
	}
	
	IEnumerator SortGridPanel(){

		for(int n=0;n<gridNum;n++){
			GameObject child=Instantiate(Grid_BookKind) as GameObject;
			child.transform.position=Vector3.zero;
			child.transform.parent=Grid_BookKindContains.transform;
			child.transform.localScale=new Vector3(1,1,1);
			BookKindList booklist=child.GetComponent<BookKindList>();
			// Only the last page has activeNum set to the remainder; earlier pages keep the value
			// their BookKindList already holds.
			if(n==gridNum-1||gridNum==0){
				booklist.activeNum=remainNum;
			}
				booklist.Init(kind,n,panelCount);
			UIGrid uiGrid = child.GetComponent<UIGrid>();
			// columnLimit sets how many entries each page lays out per row.
			uiGrid.maxPerLine=columnLimit;
		}

		
		Grid_BookKindContains.SetActive(true);

		m_UIGrid.Reposition ();


		Grid_BookKind=null;
		kind=null;
		Resources.UnloadUnusedAssets();
		yield return new WaitForSeconds(0.1f);
	}

}

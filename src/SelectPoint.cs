/*
 * Drives the row of page dots under a scrolling panel. InitPoint sizes the dot arrays, loads the
 * Point prefab from the given bundle, places one toggle per page and wires the previous and next
 * buttons. Clicking a dot or an arrow moves the scroll bar to that page's value. ChangePointValue,
 * polled every 0.5 seconds, turns the scroll bar value back into the current dot. The num field
 * holds the current page and is shared by all of these.
 */
using UnityEngine;
using System.Collections;

public class SelectPoint : MonoBehaviour
{

	private GameObject [] point;
	
	public UIScrollBar m_UIScrollBar;
	
	private float offset=0;

	private UIToggle[] m_UIToggle;

	public static SelectPoint instance;

	private float oldScorllValue;

	public GameObject previous;

	public GameObject next;
	
	private int num;
	
	private string MyARPath;

	private float moveOffset;
	
	private float firstPoint_x=0;

	public PanelOfMyAR m_panel;

	public float pointY;
	void Awake(){
		instance=this;
	}
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
	
	public void InitPoint(int pointNum ,string path)
	{
	
		this.MyARPath=path;
		
		this.point=new GameObject[pointNum];
		
		this.m_UIToggle=new UIToggle[pointNum];
		
		// Dots are 45 units apart and centred on zero, so with 3 pages they sit at -45, 0 and 45.
		this.firstPoint_x=((point.Length-1)*-22.5f);
		
		// offset is the scroll value per page step: with 3 pages it is 0.5, giving values 0, 0.5
		// and 1.
		this.offset=(float)1/(point.Length-1);

		// moveOffset splits the bar into equal bands for reading the value back, each a third wide
		// when there are 3 pages.
		this.moveOffset=(float)1/(point.Length);
		
		this.oldScorllValue=m_UIScrollBar.value;

		UIEventListener.Get(previous).onClick=ClickPrevious;
		UIEventListener.Get(next).onClick=ClickNext;
		
		if(pointNum>1){
			StartCoroutine(LoadPoint());
			
			// Polling starts 2 seconds later and repeats every 0.5 seconds, and it indexes the
			// toggles that LoadPoint fills.
			InvokeRepeating("ChangePointValue",2,0.5f);
		}
		m_UIScrollBar.value=0;
		
		
	}

	public void SetOnePanel(){
		this.previous.SetActive(false);
		this.next.SetActive(false);
	}
	public void ChangePointValue(){

		if(oldScorllValue!=m_UIScrollBar.value){
			for(int n=0;n<point.Length;n++){
				
				// With 3 pages, a value of 0.4 falls in band 1 (0.333 to 0.667). The last dot also
				// takes any value at or above its lower bound, including exactly 1.
				if(m_UIScrollBar.value>=moveOffset*n && (m_UIScrollBar.value<moveOffset*(n+1) || n==point.Length-1)){
					m_UIToggle[n].value=true;
					num=n;
				}
			}
			oldScorllValue=m_UIScrollBar.value;
			
			
			
		}
	}
	
	public void ClickPoint(GameObject button)
	{
		// LoadPoint names each dot by its index, so the name parses back to the page number.
		num=int.Parse(button.name);
		
		m_UIScrollBar.value=num*offset;
		
	}
	
	private void ClickPrevious(GameObject button)
	{
		// Wraps from the first page to the last.
		if(num==0){
			num=point.Length-1;
		}else{
			num--;
		}
		
		m_UIToggle[num].value=true;
		
		m_UIScrollBar.value=num*offset;
		
		// Storing the new value stops the next poll from recomputing the dot.
		oldScorllValue=m_UIScrollBar.value;
		

		
	}
	
	private void ClickNext(GameObject button)
	{
		// Wraps from the last page back to the first.
		if(num==point.Length-1){
			num=0;
		}else{
			num++;
		}

		m_UIToggle[num].value=true;
		
		m_UIScrollBar.value=num*offset;
		



		
		oldScorllValue=m_UIScrollBar.value;
		
	}
	
	
	private IEnumerator LoadPoint()
	{
		WWW www=new WWW(MyARPath);
		
		yield return www;
		
		if(www.error!=null){
			ValnoniaDebug.Log("www.error :"+www.error);
			www.Dispose();
			yield break;
		}
		if(www.isDone){
			
			AssetBundle bundle=www.assetBundle;
			
			for(int n=0;n<point.Length;n++){
				//实例化对象  
				point[n] = Instantiate(bundle.LoadAsset("Point")) as GameObject;
				
				point[n].transform.parent= gameObject.transform;
				
				point[n].transform.localScale=new Vector3(1,1,1);

				point[n].name=n+"";

				point[n].transform.localPosition=new Vector3(firstPoint_x,pointY,0);
				

				firstPoint_x+=45;
				
				UIEventListener.Get(point[n]).onClick=ClickPoint;
				
				m_UIToggle[n]=point[n].GetComponent<UIToggle>();
				
				// All dots of one panel share a toggle group derived from m_panel, so selecting
				// one clears the others. Adding 1 keeps the group non-zero, since group 0 in NGUI
				// means no grouping.
				m_UIToggle[n].group=(int)(m_panel)+1;
				

			}
	
			bundle.Unload(false);
			
		}
	}
}

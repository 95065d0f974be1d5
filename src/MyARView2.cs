/*
 * Sets up the category screen. Awake stores this object as the static instance and measures the
 * screen aspect ratio. Start picks a vertical offset for the category view, chooses a starting
 * list position depending on whether any book rows are stored, wires the back button and loads the
 * shared "Public" UI bundle. LoadPrefab pulls four prefabs from that bundle into MyARUIView and
 * BookDownPanel. Their SetStart methods are called only after LoadPrefab finishes, because both
 * build their grids from those prefabs and from the bundle path.
 */
using UnityEngine;
using System.Collections;

public class MyARView2 : MonoBehaviour {

    public GameObject back;

	public static MyARView2 instance;
	public MyARUIView m_MyARUIView;

	public BookDownPanel m_BookDownPanel;

	private string MyARPath;

	public bool isLoadPrefab = false;

	public GameObject bookType;

	public float CenterX;

	public GameObject PanelScrollView;

	public float StartScrollViewX = -400f;
	public float StartScrollViewY = 210f;
	public float StartScrollViewYIfNotDownBook = 310f;

	public float BookWidth = 200f;
	public float BookHeight = 210f;

	public float kindOffset = 200f;
	public float HeightOfTitleKindLabel = 30f;

	public int GridColumnLimit = 5;

	public Vector3 NextLocalPosition = Vector3.one;

	float _screenRatio = 1.7f;

	void ShowbookType()
    {
		bookType.SetActive(true);
	}

    void Awake()
    {
		instance = this;
		// Width over height, so a 1920x1080 screen gives about 1.78.
		_screenRatio = (float)Screen.width / (float)Screen.height;
		ValnoniaDebug.Log("屏幕分辨率比例：" + _screenRatio);
	}

	void Start () {

		float y = -215;
		// A ratio above 2 uses -170 and one above 1.7 uses -215. Anything up to 1.7, such as 4:3
		// at 1.33, uses -270.
		if (_screenRatio > 2)
		{
			y = -170;
		}
		else if (_screenRatio > 1.7f)
		{
			y = -215;
		}
		else
		{
			y = -270;
		}

		// 设置UI
		m_MyARUIView.transform.localPosition = new Vector3(m_MyARUIView.transform.localPosition.x, y, 0);


		// When the BookDatas table holds no rows, the list starts at StartScrollViewYIfNotDownBook
		// instead of StartScrollViewY.
		if (LocalData.Instance.db.SelectCount("from BookDatas") > 0)
		{
			NextLocalPosition = new Vector3(StartScrollViewX, StartScrollViewY, 0);
		}
		else
        {
			NextLocalPosition=new Vector3(StartScrollViewX, StartScrollViewYIfNotDownBook,0);

		}

		UIEventListener.Get(this.back).onClick = GoBack;
		
		StartSenceUI ();

		bookType.SetActive (true);
	}
	
	/// <summary>  
	/// 添加一个子对象  
	/// </summary>    
	public GameObject AddChild(GameObject parent,  string prefabName)  
    {  
		//实例化对象  
		
		Object obj = Resources.Load(prefabName, typeof(GameObject));  
		GameObject child = Instantiate(obj) as GameObject;
		
		//如果父对象不为空，设置父对象  
		if (child != null && parent != null)  
		{  
			Transform t = child.transform;  
			t.parent = parent.transform;   //设置父对象  
			                                              
			//重置坐标  
			t.localPosition = Vector3.zero;  
			t.localRotation = Quaternion.identity;  
			t.localScale = Vector3.one;  
			// The child takes the parent's layer, so it is drawn by the same cameras as the
			// parent.
			child.layer = parent.layer;  
			
		}  
		return child;  
	}


	public void StartSenceUI(){
		
		for(int n=0;n<UIManager.instance.m_UI.Count;n++){
			if(UIManager.instance.m_UI[n].filename=="Public"){
				StartCoroutine(SetSenceUI(UIManager.instance.m_UI[n]));
			}
		}


	}
	
	IEnumerator SetSenceUI(UIDownloadVo  vo){

		// Waiting on LoadPrefab means the prefabs and path are assigned before either SetStart
		// runs. If the load fails, both SetStart calls still run.
		yield return StartCoroutine (LoadPrefab (vo));
		
		m_MyARUIView.SetStart ();
		
		m_BookDownPanel.SetStart ();

	}
	
	IEnumerator LoadPrefab(UIDownloadVo vo){


		MyARPath = @"file:///" + vo.ui.localUrl;

        ValnoniaDebug.Log(50, "88", MyARPath);
        // 加载资源
        WWW www=new WWW(MyARPath);
		
		yield return www;
		
		if(www.error!=null){
			ValnoniaDebug.Log("www加载出错 ："+www.error);
			www.Dispose();
			yield break;
		}
		
		if(www.isDone){
			
			AssetBundle bundle=www.assetBundle;


			

			// 万物Prefab
			m_MyARUIView.Grid_BookKind=bundle.LoadAsset("Grid_BookKind") as GameObject;
			
			m_MyARUIView.kind=bundle.LoadAsset("kind") as GameObject;

			// 左侧Prefab
			m_BookDownPanel.Grid_BookKind=bundle.LoadAsset("Grid_BookDown") as GameObject;
			
			m_BookDownPanel.kind=bundle.LoadAsset("Book") as GameObject;
			
			
			
			ValnoniaDebug.Log ("prefab is done");

			// 卸载资源
			bundle.Unload(false);

			// The file URL is passed on so both views can open the same bundle again later.
			m_MyARUIView.MyARPath=MyARPath;
			m_BookDownPanel.MyARPath=MyARPath;
			
			www.Dispose();
		}
	}
	
	void Update () {
		
	}

    void GoBack(GameObject go)
    {
        SceneManager.LoadLastScene();
    }
}

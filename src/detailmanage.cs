/*
 * Drives one surface row in the detail panel: download, open the AR scene, delete, and toggle a
 * collection mark. Its image carries the icon and also serves as the progress bar through
 * fillAmount, fed from the package record once that is known. After a download is queued, Update
 * waits for the surface to finish; loadJson then reads its config if needed and resolves the
 * package. A surface already downloaded at InitItems is resolved the same way, without queuing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class detailmanage : MonoBehaviour {

	//展示类型
	private SurfaceDownloadVo m_sdvo;
	
	public Button m_down;
	public Button m_startscene;
	public Button m_delete;
	public Button m_collection;

	public Text m_text;
	public Image m_image;
	public Text m_description;
	public Text m_chname;
	
	private VRCardPackageDownloadVo m_vrvo;
	
	//开始下载标记
	private bool m_start = false;
	
	// Use this for initialization
	void Start () {
		m_image.fillAmount = 0;
		
		m_down.onClick.AddListener (click);
		m_startscene.onClick.AddListener (startscene);
		m_delete.onClick.AddListener (delete);
		m_collection.onClick.AddListener (collection);
	}
	
	// Update is called once per frame
	void Update () {
		
		
		// Progress comes from the package record, so the bar stays at 0 until the package has been
		// looked up.
		if (m_vrvo != null) {

			m_image.fillAmount = m_vrvo.NoIconProgress;
		}
		
		if (m_start) {
			
			if (m_sdvo.DownloadCompleted) 
			{
				ValnoniaDebug.Log("m_sdvo completed");
				StartCoroutine(loadJson(true));
				
				m_start = false;
			}
		}
	}
	
	public void SetSurfaceVo(SurfaceDownloadVo vo)
	{
		m_sdvo = vo;
	}

	public void InitItems()
	{
		if (m_sdvo == null)
			return;

		m_chname.text = m_sdvo.ChName;


		m_description.text = m_sdvo.description;

		StartCoroutine (loadimage (m_sdvo.icon.remoteUrl));

		StartCoroutine (CheckResourceState ());

		// 检测收藏
		var cv = collectionLocalSave.instance.GetValue (m_sdvo.filename);
		
		// A stored count above 0 marks the surface as collected; unknown names read as 0.
		if (cv.value > 0) {
			m_text.text = "已收藏";
		}else{
			
			m_text.text = "收藏";
		}
	}

	
	IEnumerator loadimage(string path)
	{
		path = path.Replace (".pwd", string.Empty);

		WWW www = new WWW (path);
		
		yield return www;
		
		if (www.error != null) {
			ValnoniaDebug.Log ("error " + www.error);
			
			yield return null;
			
		} else {

			Texture2D tex = www.texture;
			Sprite sp = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height),new Vector2(0.5f,0.5f) );
			
			m_image.sprite = sp;
			
		}
		www.Dispose ();
	}


//======================================
	IEnumerator CheckResourceState()
	{
		if(m_sdvo.DownloadCompleted)
		{
			ValnoniaDebug.Log("m_sdvo completed");
			StartCoroutine(loadJson(false));
		}
		
		yield return null;
	}

	// 这个是目标
	private void StartDownloadVRcardPackageVo(bool down)
	{
		ValnoniaDebug.Log (m_sdvo.ChName + " " + m_sdvo.type + " : " + m_sdvo.field);
		
		// The package is found by the surface's type and field; with no match nothing is queued
		// and progress is not set.
		m_vrvo = DownloadManager.instance.GetArcardPackage (m_sdvo.type,m_sdvo.field);

		if (m_vrvo == null) {
			ValnoniaDebug.Log("vo is empty");
			return;

		}

		if (down) {
			DownloadManager.instance.AddLoad (m_vrvo);
		} else {
			// When nothing is queued, the bar shows the surface's own progress instead.
			m_image.fillAmount = m_sdvo.Progress;
		}
	}

	void collection()
	{
		ValnoniaDebug.Log ("collection");
		var cv = collectionLocalSave.instance.GetValue (m_sdvo.filename);

		// Toggles the stored value between 1 and 0 and switches the label to match.
		if (cv.value <= 0) {
			collectionLocalSave.instance.InsertValue (m_sdvo.filename,1);

			m_text.text = "已收藏";
		}else{

			collectionLocalSave.instance.InsertValue (m_sdvo.filename,0);

			m_text.text = "收藏";
		}
	}
	
	void click()
	{

		ValnoniaDebug.Log (m_sdvo.filename);
		DownloadManager.instance.AddSurfaceLoadByName (m_sdvo.filename);
		
		m_start = true;
	}
	
	void startscene()
	{
		// 由于数据可能没有读取出来，需要等待读取成功之后才能开始场景
		if (m_image.fillAmount >= 1) {

			ValnoniaDebug.Log ("加载新的场景");
			
			// 保存
			SurfaceSceneManage.shared ().SetDataSurface (m_sdvo.filename);
			
			// Runs only when the bar is full; the surface name is saved to PlayerPrefs just before
			// the scene change.
			SceneManager.LoadScene ("AR_field");

		} else {

			ValnoniaDebug.Log("场景还未下载完成");

		}


	}

	void delete()
	{
		// Deleting needs the package record, so it does nothing before the lookup.
		if (m_vrvo != null) {
			
			DownloadManager.instance.Delete (m_vrvo);
		}
	}
	
	IEnumerator loadJson(bool down)
	{
		
		// After a short delay, a config that was already read goes straight to the package step.
		// Otherwise a successful read is recorded first, and a failed read stops here.
		yield return new WaitForSeconds (0.1f);
		// 如果已经读取 则返回
		
		if(DownloadManager.instance.IsStateOfArcardPackegeJsonLoaded(m_sdvo))
		{
			StartDownloadVRcardPackageVo(down);

		}else if(DownloadManager.instance.ReadConfigFile(m_sdvo))
		{
			ValnoniaDebug.Log("加载完成");
			
			DownloadManager.instance.SetStateOfArcardPackegeJsonState(m_sdvo,true);
			
			StartDownloadVRcardPackageVo(down);
		}
	}
}

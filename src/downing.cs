/*
 * Drives one compact surface item: a single button downloads the surface or, once the fill is
 * full, opens the AR scene for it. The image shows the icon and uses fillAmount as progress, read
 * each frame from the package record that InitItems looks up by type and field. After a click
 * queues the download, Update waits for the surface to finish; loadJson then reads its config if
 * needed and queues the package.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class downing : MonoBehaviour {

	//展示类型
	private SurfaceDownloadVo m_sdvo;

	public Button m_button;
	public Image m_image;
	public Text m_text;
	
	private VRCardPackageDownloadVo m_vrvo;

	//开始下载标记
	private bool m_start = false;

	// Use this for initialization
	void Start () {
		m_image.fillAmount = 0;

		m_button.onClick.AddListener (click);
	}
	
	// Update is called once per frame
	void Update () {


		if (m_vrvo != null) {
			
			m_image.fillAmount = m_vrvo.NoIconProgress;
		}

		if (m_start) {

			if(m_sdvo.DownloadCompleted)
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

		if (m_sdvo == null) {
			ValnoniaDebug.Log("sdvo is null");
		}
	}
	
	public void InitItems()
	{
		m_text.text = m_sdvo.ChName;
		
		StartCoroutine (loadimage (m_sdvo.icon.remoteUrl));

		ValnoniaDebug.Log ("m_sdvo.type, m_sdvo.field" + m_sdvo.type + " : " + m_sdvo.field);

		// Looking the package up here lets Update show its progress from the first frame.
		m_vrvo = DownloadManager.instance.GetArcardPackage (m_sdvo.type,m_sdvo.field);
		
		if (m_vrvo == null) {
			ValnoniaDebug.Log("vo is empty");
		}else
		{
			ValnoniaDebug.Log("vo is not empty");
		}
	}
	
	
	IEnumerator loadimage(string path)
	{
		path = path.Replace (".pwd", string.Empty);

		ValnoniaDebug.Log ("item " + path);

		WWW www = new WWW (path);
		
		yield return www;
		
		if (www.error != null) {
			ValnoniaDebug.Log ("error " + www.error);
			www.Dispose ();
			
			yield return null;
			
		} else {
			
			Texture2D tex = www.texture;
			Sprite sp = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height),new Vector2(0.5f,0.5f) );

			m_image.sprite = sp;
			www.Dispose ();
			
		}
	}
	
	// 这个是目标
	private void StartDownloadVRcardPackageVo(bool down)
	{
		if (m_vrvo == null) {
			ValnoniaDebug.Log("vo is empty");
			// A failed early lookup is retried here.
			m_vrvo = DownloadManager.instance.GetArcardPackage (m_sdvo.type,m_sdvo.field);

		}
		ValnoniaDebug.Log (m_sdvo.ChName + " " + m_sdvo.type + " : " + m_sdvo.field);

		
		if (down) {
			DownloadManager.instance.AddLoad (m_vrvo);
		} else {
			m_image.fillAmount = m_sdvo.Progress;
		}
	}
	
	void click()
	{
		// A full bar means the content is ready: the name is saved and the scene loads, with no
		// new download.
		if (m_image.fillAmount >= 1) {

			ValnoniaDebug.Log ("加载新的场景 " + m_sdvo.filename);

			// 保存
			SurfaceSceneManage.shared ().SetDataSurface (m_sdvo.filename);

			SceneManager.LoadScene ("AR_field");
			return;
		}


		ValnoniaDebug.Log (m_sdvo.filename);
		DownloadManager.instance.AddSurfaceLoadByName (m_sdvo.filename);


		// The flag hands over to Update, which watches for the surface download to finish.
		m_start = true;
	}

	IEnumerator CheckResourceState()
	{
		// Checks for an already-downloaded surface and reads its config without queuing a
		// download.
		if(m_sdvo.DownloadCompleted)
		{
			ValnoniaDebug.Log("m_sdvo completed");
			StartCoroutine(loadJson(false));
		}
		
		yield return null;
	}


	
	IEnumerator loadJson(bool down)
	{
		
		// Waits two seconds, longer than the detail row's 0.1, before the config check.
		yield return new WaitForSeconds (2);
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

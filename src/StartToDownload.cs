/*
 * Boot script that runs setup only on the first scene load, guarded by the shared
 * UIManager.instance.hasLoadSence flag. Setup reads the init and face files and builds the game
 * UI. It then shows the scene's UI bundle at once, or starts the downloads behind a progress bar.
 * While the bar is up, Update polls both completion checks each frame, and once both pass it hides
 * the bar and loads the UI. The UI comes from a local asset bundle whose entry filename matches
 * the loaded scene's name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class StartToDownload : MonoBehaviour {

	public GameObject ProgressBar;		
	private UIProgressBar m_UIProgressBar;
	public UILabel m_UILabel;
	private bool isShowProgress;
	private GameObject UIContainer;
	GameObject b;
	
	void Start(){
		UIContainer = GameObject.Find("UI Root");
		if(!UIManager.instance.hasLoadSence)	{
			UIManager.instance.hasLoadSence = true;
			DownloadManager.instance.ReadInitFile();
			DownloadManager.instance.ReadFaceFile();
			DownloadManager.instance.ResetDat();
			UIManager.instance.InitGameUI();
			
			m_UIProgressBar = ProgressBar.GetComponent<UIProgressBar>();
			if(DownloadManager.instance.IsDownLoadInitFaceCompleted(false)&&UIManager.instance.IsDownLoadInitUICompleted())
			{
				ValnoniaDebug.Log("start 下载完成");
				ProgressBar.SetActive(false);
				StartSenceUI();
			}
			else if(UIManager.CheckInternet())
			{
				ValnoniaDebug.Log("开始下载或者跟新！");
				StartCoroutine("InitDownload");
				ProgressBar.SetActive(true);
				isShowProgress = true;
			}
		}else{
			StartSenceUI();
		}
	}
	
	void Update(){
		
		if(b!=null)
			ValnoniaDebug.Log (b.name+" ######################$$$$$$");
		
		if(isShowProgress){
			if(DownloadManager.instance.IsDownLoadInitFaceCompleted(false)&&UIManager.instance.IsDownLoadInitUICompleted())
			{
				ProgressBar.SetActive(false);
				ValnoniaDebug.Log("下载更新完成！！！！！！");
				StartSenceUI();
				isShowProgress = false;
			}else{
				ProgressBar.SetActive(true);
				// Progress is shown as a whole percent, so a bar value of 0.456 shows 45.
				m_UILabel.text = ((int)(m_UIProgressBar.value * 100)).ToString();
			}
		}
		
	}
	
	IEnumerator InitDownload(){
		// Waits one second before starting both downloads; completion is then detected by Update,
		// not by this coroutine.
		yield return new WaitForSeconds(1);
		DownloadManager.instance.DownLoadInitFace();
		UIManager.instance.CheckUIUpdate();
	}
	
	public void StartSenceUI ()
	{
		// Every UI entry whose filename equals the current scene name is loaded, so two matches
		// would instantiate two panels.
		for (int i = 0; i < UIManager.instance.m_UI.Count; i++) {
				if (Application.loadedLevelName == UIManager.instance.m_UI [i].filename) {
						SetSenceUI (UIManager.instance.m_UI [i]);
				}
		}
	}
	
	public void SetSenceUI(UIDownloadVo vo )
	{
		StartCoroutine(LoadSenceUI(vo));
	}

	IEnumerator LoadSenceUI(UIDownloadVo vo)
	{
		string path = string.Empty ;
        if(Application.platform == RuntimePlatform.Android){
            path = "file:///" + vo.ui.localUrl;
        }else{
            path = "file:///"+vo.ui.localUrl;
        }
			
		WWW www = new WWW(path);
		yield return www;
		if(www.error != null)
		{
			ValnoniaDebug.Log(www.error);
			www.Dispose();
			yield break;
		}
		
		if(www.isDone)
		{
			var bundle = www.assetBundle;
			if(bundle == null)
			{
				www.Dispose();
				yield break;
			}
			// The bundle's MainMenuUI prefab is put under UI Root at unit scale and zero position.
			// Unload(false) then frees the bundle but keeps the assets the new panel uses.
			GameObject UIpanel = Instantiate(bundle.LoadAsset ("MainMenuUI")) as GameObject;
			UIpanel.transform.parent = UIContainer.transform;
			UIpanel.transform.localScale = Vector3.one;
			UIpanel.transform.localPosition = Vector3.zero;
			bundle.Unload(false);
			www.Dispose();
		}
	}
	
	

}

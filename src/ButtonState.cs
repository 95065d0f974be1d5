/*
 * Drives one book entry's card. On Start it reads the name, description, file name and image path
 * from UIManager.typeAll[type][num], loads the local cover image and wires up the buttons. Down or
 * Redown queue the surface download and set m_start and m_end. Update then waits for the surface
 * to finish, runs loadJson to read its package config and queue the package (m_vrvo), and switches
 * to the delete button once that package completes. showButton shows only one of the down, stop,
 * redown and delete buttons at a time, and package progress is copied into UIManager.progressAll.
 */
using UnityEngine;
using System.Collections;

public class ButtonState : MonoBehaviour {
	/// <summary>
	/// down, stop, redown and delete are the four download buttons that showButton switches
	/// between. The collect objects show whether this book is in the collection.
	/// </summary>
	public GameObject down,stop,redown,delete,enter,collect_on,collect_off,collect_delete;
	public string downName;
	public string localUrl;
	public UILabel m_UILabel,typeDescription;
	public UITexture m_UITexture;
	public UISprite m_UISprite;
	private string path;
    /// <summary>
    /// type and num index UIManager.typeAll and progressAll, and select the surface and package
    /// fetched from DownloadManager.
    /// </summary>
    public int type, num;
    private SurfaceDownloadVo m_sdvo;
	private VRCardPackageDownloadVo m_vrvo;

    /// <summary>
    /// m_start waits for the surface download and m_end for the package download. Down and Redown
    /// set both, and each is cleared once its step has fired.
    /// </summary>
    private bool m_start,m_end;
	void Start () {
		m_UILabel.text = UIManager.instance.typeAll[type][num].ch_name;
		typeDescription.text = UIManager.instance.typeAll[type][num].description;
		downName = UIManager.instance.typeAll[type][num].filename;
		localUrl = UIManager.instance.typeAll[type][num].tex.localUrl;
		ValnoniaDebug.Log(num+" "+type);
		m_sdvo = DownloadManager.instance.GetSurface(num, type);

		path = "file:///" + localUrl;
		StartCoroutine("LoadTexture");	
		// Marks the book as collected when any collection entry has the same downName. With no
		// match, the collect objects keep their scene defaults.
		for (int i = 0; i < UIManager.instance.collection.Count; i++) {
			if(downName == UIManager.instance.collection[i].downName){
				collect_on.SetActive(true);
				collect_off.SetActive(false);
				collect_delete.SetActive(true);
			}
		}

		UIEventListener.Get (down).onClick = Down;
		UIEventListener.Get (stop).onClick = Stop;
		UIEventListener.Get (redown).onClick = Redown;
		UIEventListener.Get (delete).onClick = Delete;
		UIEventListener.Get (collect_off).onClick = Collect;
		UIEventListener.Get (collect_delete).onClick = DeleteCollect;
		UIEventListener.Get (enter).onClick = GoToAR;
	}
	
	void Update () {
		if (m_vrvo != null && m_UISprite != null) {
			// The fill shows the remaining share: a package progress of 0.25 gives a fill of 0.75,
			// and a finished package gives 0. The progress is also stored so InitItems can rebuild
			// the state later.
			m_UISprite.fillAmount = 1 - m_vrvo.NoIconProgress;
			UIManager.instance.progressAll[type][num] = m_vrvo.NoIconProgress;
		} 

		// Runs once per Down or Redown. After the surface file completes, loadJson(true) goes on
		// to queue the package download.
		if(m_start && m_sdvo.DownloadCompleted){
			ValnoniaDebug.Log("m_sdvo completed");
			StartCoroutine(loadJson(true));
			m_start = false;
		}
		// m_vrvo is set only after loadJson has found the package, so this check first waits for
		// that and then for the package to complete.
		if(m_end && m_vrvo!=null && m_vrvo.DownloadCompleted){
			showButton(buttonState.delete);
			m_end = false;
		}
	}

	public void InitItems () {
		// Rebuilds the button state from stored progress. A fill of 0 (progress 1) shows delete, a
		// partial fill such as 0.4 shows redown, and a fill of 1 (progress 0) shows down.
		m_UISprite.fillAmount = 1 - UIManager.instance.progressAll[type][num];
		if (m_UISprite.fillAmount == 0) {
			showButton(buttonState.delete); 
		} else if (m_UISprite.fillAmount > 0 && m_UISprite.fillAmount < 1) {
			showButton(buttonState.redown);
		} else if (m_UISprite.fillAmount == 1) {
			showButton(buttonState.down);
		}
	}
	/// <summary>
	/// Clicking the card itself opens the type panel for this type and num.
	/// </summary>
	void OnClick () {
		ValnoniaDebug.Log("type :" + type + "num :" + num);
		UIManager.instance.InitPanelType (type, num);
		PanelManager.instance.LoadPanel (PanelType.type);
	}
    
	IEnumerator CheckResourceState () {
		if (m_sdvo.DownloadCompleted) {
			ValnoniaDebug.Log("m_sdvo completed ");
			StartCoroutine(loadJson(false));
		}
		yield return null;
	}

	/// <summary>
	/// Looks up the package for this num and type. With down true the package is queued for
	/// download; otherwise only the progress fill is refreshed from it.
	/// </summary>
	private void StartDownloadVRcardPackageVo (bool down) {
		m_vrvo = DownloadManager.instance.GetArcardPackage (num, type);
		if(m_vrvo == null)
		{
			ValnoniaDebug.Log("vo is empty");
			return;
		}
		if(down == true)
		{
			DownloadManager.instance.AddLoad(m_vrvo, false);
		}else{
			m_UISprite.fillAmount = 1 - m_vrvo.NoIconProgress;
		}
		
	}

	IEnumerator loadJson (bool down) {
		yield return new WaitForSeconds(2f);
		// Surfaces with field 10 take a separate branch, which queues no package download here.
		if(m_sdvo.field == 10)//如果是说话书
		{
			ValnoniaDebug.Log("buttonstate");
			if (SettingManager.Instance.Vo.SetChinese)
			{	
			}
		}
		else
		{
			// If the surface's package config was already parsed, the package is fetched straight
			// away. Otherwise ReadConfigFile parses it, and the config is marked parsed and the
			// package fetched only if that succeeds; a failed read starts nothing.
			if (DownloadManager.instance.IsStateOfArcardPackegeJsonLoaded(m_sdvo))
			{//如果资源包的json文件解析完成,就进行资源包下载
				StartDownloadVRcardPackageVo(down);
			}
			else
			{
				if (DownloadManager.instance.ReadConfigFile(m_sdvo))
				{//如果资源包的json文件解析失败,就解析
					ValnoniaDebug.Log("加载完成");
					DownloadManager.instance.SetStateOfArcardPackegeJsonState(m_sdvo, true);
					StartDownloadVRcardPackageVo(down);
				}

			}
		}
	}

	/// <summary>
	/// Shows stop, queues the surface by its file name and arms both checks in Update. Redown does
	/// the same.
	/// </summary>
	public void Down (GameObject button) {
		ValnoniaDebug.Log(m_sdvo.filename);
		showButton (buttonState.stop);
		DownloadManager.instance.AddSurfaceLoadByName (m_sdvo.filename);
		m_start = true;
		m_end = true;
    }

	/// <summary>
	/// Shows redown and pauses the package download, if a package is found.
	/// </summary>
	public void Stop (GameObject button) {
		showButton (buttonState.redown);
		m_vrvo = DownloadManager.instance.GetArcardPackage (num, type);
		if(m_vrvo != null){
			DownloadManager.instance.Pause (m_vrvo);
		}
    }

	public void Redown (GameObject button) {
		showButton (buttonState.stop);
		DownloadManager.instance.AddSurfaceLoadByName (m_sdvo.filename);
		m_start = true;
		m_end = true;
    }

	/// <summary>
	/// Shows down again and asks DownloadManager to delete the package, if one is found.
	/// </summary>
	public void Delete (GameObject button) {
		showButton (buttonState.down);
		m_vrvo = DownloadManager.instance.GetArcardPackage (num, type);
		if(m_vrvo != null){
			ValnoniaDebug.Log(" !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
			DownloadManager.instance.Delete (m_vrvo);
		}
    }

	/// <summary>
	/// Each case turns on exactly one of the four buttons and turns off the other three.
	/// </summary>
	public void showButton (buttonState button) {
		switch (button) {
						case buttonState.down:
								down.SetActive (true); 
								stop.SetActive (false);
								redown.SetActive (false); 
								delete.SetActive (false);
								break;
						case buttonState.stop: 
								down.SetActive (false); 
								stop.SetActive (true); 
								redown.SetActive (false); 
								delete.SetActive (false);
								break;
						case buttonState.redown:
								down.SetActive (false);
								stop.SetActive (false); 
								redown.SetActive (true);
								delete.SetActive (false);
								break;
						case buttonState.delete: 
								down.SetActive (false); 
								stop.SetActive (false); 
								redown.SetActive (false); 
								delete.SetActive (true);
								break;
				}
	}

	/// <summary>
	/// Stores type, num and an asset-load flag in UIManager, and passes the surface file name to
	/// SurfaceSceneManage, before loading the AR scene.
	/// </summary>
	public void GoToAR (GameObject button) {
		ValnoniaDebug.Log("进入AR场景！！");
		UIManager.instance.type = type;
		UIManager.instance.typeNum = num;
		UIManager.instance.isloadAsset = true;
		SurfaceSceneManage.shared ().SetDataSurface (m_sdvo.filename);
		SceneManager.LoadScene ("AR");
	}

	public void Collect (GameObject button) {
		collect_on.SetActive(true);
		collect_off.SetActive(false);
		collect_delete.SetActive(true);
		UIManager.instance.AddCollectionOfBook(SetButton());
	}

	public void DeleteCollect (GameObject button) {
		collect_on.SetActive(false);
		collect_off.SetActive(true);
		collect_delete.SetActive(false);
		UIManager.instance.RemoveCollectionOfBook(SetButton());
	}

	/// <summary>
	/// Builds a separate TypeButton that carries only type, num, downName and localUrl. It is the
	/// record passed to the collection add and remove calls.
	/// </summary>
	private TypeButton SetButton () {
		return new TypeButton () {type = type, num = num, downName = downName, localUrl = localUrl};
	}

	/// <summary>
	/// Reads the cover image from the local file URL built in Start. On an error it only logs, and
	/// the texture stays as it was.
	/// </summary>
	IEnumerator LoadTexture () {
		WWW www = new WWW (path);
		yield return www;
		if (www.error != null) {
			ValnoniaDebug.Log (www.error);
		}
		else if (www.isDone) {
			m_UITexture.mainTexture = www.texture;
		}
	}
}

/// <summary>
/// The four button states that showButton accepts.
/// </summary>
public enum buttonState {
	down,
	stop,
	redown,
	delete
};

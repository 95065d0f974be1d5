/*
 * Downloads one file on a background thread through UIDownThead. Once the file's Progress reaches
 * 1, Update loads it from its local path into this object's UITexture. Load must be called first,
 * because it sets the path and arms isLoad.
 */
using UnityEngine;
using System.Collections;
using System.Threading;

public class LoadTexture : MonoBehaviour {

	public DownloadFileVo vo;
	private string localUrl;
	private string path;

	private UITexture m_UITexture;

	private bool isLoad;

	void Start () {
		
	}

	void Update () {
		if(isLoad)
			if(vo.Progress == 1)
			{
				StartCoroutine(LoadWWW(path));
				// Cleared so the texture loads only once for each Load call.
				isLoad = false;
			}
	}

	public void Load (DownloadFileVo vo) {
		ValnoniaDebug.Log("开始下载");
		this.vo = vo;
		m_UITexture = GetComponent<UITexture> ();
		if(vo != null)
		{
			UIDownThead ud = new UIDownThead(vo);
			Thread thread = new Thread(new ThreadStart(ud.DownloadFile));
			thread.Start();
		}
		localUrl = vo.localUrl;
		path = "file:///" + localUrl;
		isLoad = true;

	}
	
	IEnumerator LoadWWW (string path) {
		WWW www = new WWW (path);
		yield return www;
		if (www.error != null) {
			ValnoniaDebug.Log (www.error);
		}
		
		else if (www.isDone) {
			m_UITexture.mainTexture = www.texture;
		}
		www.Dispose ();
	}
}

/*
 * Runs the startup download screen. Start loads the local init and face records, then does one of
 * three things: it hides the panel when the startup files are already complete, starts the
 * download after a one-second delay when online, or shows a no-network message. Update shows
 * progress until the download reports complete. It then starts, once, a pass that reads the config
 * of each downloaded surface not yet read, and the panel is hidden when that pass ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class StartToDownloadInitFace : MonoBehaviour {
	[Header("状态面板")]
	[Tooltip("状态面板")]
	[SerializeField]
	public GameObject m_obj;

	[Tooltip("进度条")]
	[SerializeField]
	public Slider m_slider;

	[Tooltip("进度百分比")]
	[SerializeField]
	public Text m_prog;

	[Tooltip("提示信息")]
	[SerializeField]
	public Text m_warning;

	bool m_downing = false;
	bool m_internet = false;

	bool bfinishedload = false;
	bool bstartload = false;
	// Use this for initialization
	void Start () {
		DownloadManager.instance.ReadInitFile (); 

		DownloadManager.instance.ReadFaceFile (); 

		DownloadManager.instance.ResetDat ();

		if (DownloadManager.CheckInternet ())
		{
			if(DownloadManager.instance.IsDownLoadInitFaceCompleted(false))
			{
				ValnoniaDebug.Log("start 下载完成");
				m_obj.SetActive(false);
			}else
			{
				m_internet = true;

				StartCoroutine(InitDownload());

				m_warning.text = " 正在下载必要的运行文件，检查更新，请稍后";
			}
		}else
		{
			if(DownloadManager.instance.IsDownLoadInitFaceCompleted(false))
			{
				ValnoniaDebug.Log("start 下载完成");
				m_obj.SetActive(false);
			}else
			{
				m_warning.text = " 好像找不到网络哦";
			} 
		}
	}

	IEnumerator InitDownload()
	{
		yield return new WaitForSeconds (1);

		DownloadManager.instance.DownLoadInitFace ();
	}

	/// <summary>
	/// Loads the named scene through the older Application.LoadLevel call.
	/// </summary>
	public void loadlevel(string level)
	{
		Application.LoadLevel (level);
	}
	// Update is called once per frame
	void Update () {
		if (bfinishedload) {
			m_obj.SetActive(false);
		}

		if (!DownloadManager.instance.IsDownLoadInitFaceCompleted (true)) {
						m_slider.value = DownloadManager.instance.ProgressOfDownloadInitFace ();
						// Progress is a fraction, and the cast truncates it: 0.734 shows as "73".
						m_prog.text = ((int)(DownloadManager.instance.ProgressOfDownloadInitFace ()*100)).ToString ();
						
				} else if (!bstartload) {
			// The flag makes the loading pass start only once, even though Update sees completion
			// on every later frame.
			bstartload = true;
			StartCoroutine(InitloadJsondataofArcard());
				}
	}

//--------------- 将读取本地数据的工作在缓冲一段时间后进行，防止黑屏情况
	IEnumerator InitloadJsondataofArcard()
	{
		yield return new WaitForSeconds (1);

		var fdlist = DownloadManager.instance.GetFieldDownLoadVoList();

		foreach(var fd in fdlist)
		{
			var  sdlist =DownloadManager.instance.GetSurfaceList(fd.field);

			foreach(var sd in sdlist)
			{
				CheckResourceState(sd);
			}
		}

		bfinishedload = true;

		yield return new WaitForSeconds (2);
	}

	private void CheckResourceState(SurfaceDownloadVo sdvo)
	{
		// Surfaces whose download has not finished are skipped.
		if(sdvo.DownloadCompleted)
		{
			loadJson(sdvo);
		}
	}

	private void loadJson(SurfaceDownloadVo sdvo )
	{
		// 如果已经读取 则返回
		
		if(DownloadManager.instance.IsStateOfArcardPackegeJsonLoaded(sdvo))
		{
			return;
		}
		//如果读取 则现在开始读取
		if(DownloadManager.instance.ReadConfigFile(sdvo))
		{
			
			// A failed read leaves the state unset, so the surface is read again on a later check.
			DownloadManager.instance.SetStateOfArcardPackegeJsonState(sdvo,true);
		}
	}
}

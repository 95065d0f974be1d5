/*
 * Shows a downloading indicator while a named surface package downloads, then loads its data set
 * and config. Update polls the download manager each frame; once the surface is complete it swaps
 * the downloading indicator for the loading one and runs the loading coroutine. The coroutine
 * loads the .dat data set only if it is not marked loaded yet, reads the config only if the JSON
 * state is not marked, and records each success in the manager so repeated calls skip finished
 * steps.
 */
using UnityEngine;
using System.Collections;

public class DownloadAndLoad : MonoBehaviour 
{
	public static DownloadAndLoad instance = null;

	[SerializeField][Header("正在下载")]
	public GameObject m_downloading;
	[SerializeField][Header("正在加载")]
	public GameObject m_addloading;
	private DownloadVo dv;
	private bool m_start = false;
	private string m_name;

	void Awake() 
	{
		// The first instance is kept, and later ones do not replace it.
		if(null == instance)
		{
			instance = this;
		}
	}
	
	void Start() 
	{
	}

	public void StartDownloadFace(string name)
	{
		m_name = name;
		m_downloading.SetActive(true);
		ValnoniaDebug.Log("开始下载 downloadandload");
		DownloadManager.instance.AddSurfaceLoadByName(name);
		// Turns on polling in Update; m_name must be set before this.
		m_start = true;
	}

	IEnumerator loaddataset()
	{
		// The short wait lets Update activate the loading indicator first, so the hide at the end
		// wins.
		yield return new WaitForSeconds(0.1f);
		ValnoniaDebug.Log("load data set");
		DownloadVo vo = DownloadManager.instance.GetSurfaceFaceVoByName(m_name);
		if (DownloadManager.instance.IsStateOfArcardPackegeDatLoaded (vo)) {
			if (!DownloadManager.instance.IsStateOfArcardPackegeJsonLoaded (vo)) {
				if (DownloadManager.instance.ReadConfigFile (vo)) {
					ValnoniaDebug.Log("加载完成");
					DownloadManager.instance.SetStateOfArcardPackegeJsonState (vo, true);
				}
			}
		} else {
			if (SDCardDataSetLoader.share ().LoadDataSetByPath (vo)) {
				DownloadManager.instance.SetStateOfArcardPackegeDatState (vo, true);
				if (!DownloadManager.instance.IsStateOfArcardPackegeJsonLoaded (vo)) {
					if (DownloadManager.instance.ReadConfigFile (vo)) {
						ValnoniaDebug.Log("加载完成");
						DownloadManager.instance.SetStateOfArcardPackegeJsonState (vo, true);
					}
				}
			}
		}
		// The indicator is hidden whether or not loading succeeded.
		m_addloading.SetActive(false);
	}
	
	void Update () 
	{
				if(m_start && DownloadManager.instance.IsSurfaceCompleted(m_name))
				{
					m_downloading.SetActive(false);
					StartCoroutine(loaddataset());
					m_addloading.SetActive(true);
					// Cleared so one StartDownloadFace call starts the coroutine only once.
					m_start = false;
				}
	}
}

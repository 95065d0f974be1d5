/*
 * One second after start, loads the init face data set unless the manager already marks it loaded.
 */
using UnityEngine;
using System.Collections;

public class loadinitfaceandupdateface : MonoBehaviour 
{
	void Start () 
	{
		StartCoroutine(loaddataset());
	}

	IEnumerator loaddataset()
	{
		yield return new WaitForSeconds(1f);
		ValnoniaDebug.Log("load data set");
		DownloadVo vo = DownloadManager.instance.GetInitFaceVo();
		if (DownloadManager.instance.IsStateOfArcardPackegeDatLoaded (vo)) 
		{
			ValnoniaDebug.Log("已加载dat");
		} else 
		{
			ValnoniaDebug.Log("开始加载 init dat");
			if (SDCardDataSetLoader.share ().LoadDataSetByPath (vo)) {
				// Marked only on success, so a failed load is tried again the next time this runs.
				DownloadManager.instance.SetStateOfArcardPackegeDatState (vo, true);
			}
		}
	}
	
	void Update () 
	{
		
	}
}

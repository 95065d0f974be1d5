/*
 * One second after start, finds the surface last saved under "LastKey" and, if it has finished
 * downloading, sets the book name.
 */
using UnityEngine;
using System.Collections;

public class SurfaceDataLoad : MonoBehaviour 
{
	public GameObject Region_capture;
	void Start () 
	{
		StartCoroutine(loaddataset());
	}
	
	void Update () 
	{
		
	}
	
	IEnumerator loaddataset()
	{
		yield return new WaitForSeconds(1f);
		// Stays empty when no key was saved.
		string surfacename = string.Empty;
		if (PlayerPrefs.HasKey("LastKey")) 
		{
			surfacename = PlayerPrefs.GetString("LastKey");
		}
		
		ValnoniaDebug.Log("load data set"+surfacename);
		DownloadVo vo = DownloadManager.instance.GetSurfaceFaceVoByName(surfacename);
		ValnoniaDebug.Log("开始加载 face dat");
		if (vo!= null && vo.DownloadCompleted) {
			// A region capture object is created only for ZZLId values 2 or 7.
			if(vo!=null&&(vo as SurfaceDownloadVo).ZZLId==2||(vo as SurfaceDownloadVo).ZZLId==7)
			{
				ValnoniaDebug.Log("new **************************");
				Instantiate(Region_capture);
			}
			ValnoniaDebug.Log( vo.DownloadCompleted);
			ARUIManager.Instance.SetBookName(SurfaceSceneManage.shared().GetDataSurface());
			
		} 
		else
		{
			ValnoniaDebug.Log("空的");
		}
	}
}

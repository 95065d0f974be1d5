/*
 * Behaves like LoadBundles2 for a package list entry. On DOWNLOADMGR_INIT it takes
 * arcardData[index] when the type is Arcard, and leaves vo null for Story and ArcardPack. The
 * button methods pass that vo to DownloadManager, and Update copies vo.Progress into the bar every
 * frame while summing loaded bytes and elapsed time during a download.
 */
using UnityEngine;
using UnityEngine.UI;
public class LoadBundlesPakage : MonoBehaviour {

	private DownloadVo vo ;
	public static LoadBundlesPakage current;
	private float loadTime;
	private float loadBytes;
	private float lastLoadBytes;
	public DownloadType types;
	public ArcardType arcardType;
	public StoryType storyType;
	public int index;
	private bool loading;

	public Image progressBar;
	
	
	void Awake()
	{
		
		// Early registration catches an init event raised before Start.
		EventListener.registerEvent("DOWNLOADMGR_INIT",OnDownloadMgrInit);
	}
	
	void Start()
	{
		if(Application.internetReachability==NetworkReachability.NotReachable)
		{
			EventListener.dispatchEvent("INTERNET_CLOSE",vo);
		}
		else
		{
			EventListener.dispatchEvent("INTERNET_CONNECTED",vo);
		}
		EventListener.registerEvent("ARCORD_DOWNLOAD_PROGRESS",OnDownloadProgress);
		
		EventListener.registerEvent("ARCORD_DOWNLOAD_COMPLETE",OnDownloadComplete);
		EventListener.registerEvent("STORY_DOWNLOAD_PROGRESS",OnDownloadProgress);
		
		EventListener.registerEvent("STORY_DOWNLOAD_COMPLETE",OnDownloadComplete);
		
	}
	void OnDownloadMgrInit(object data)
	{
		show ();
	}
	
	public void Down()
	{
		if(vo == null)
		{
			return;
		}
		// The first match wins; package vos start nothing.
		if(vo is VRCardPackageDownloadVo)
		{
			DownloadVRCardPackage();
		}
		else  if(vo is StoryDownloadVo)
		{
			DownloadStory();
		}
		else if(vo is VRCardDownloadVo)
		{
			DownloadArcard();
		}
		
		// Records the bytes already loaded so that only new bytes are added.
		lastLoadBytes = vo.LoadedBytes;
		loading = true;
	}
	
	public void Pause()
	{
		DownloadManager.instance.Pause (vo);
		loading = false;
	}
	
	public void Resume()
	{
		DownloadManager.instance.Resume(vo);
		loading = true;
	}
	
	public void Delete()
	{
		DownloadManager.instance.Delete(vo);
	}
	public void Updata()
	{
		DownloadManager.instance.Updata (vo);
	}
	
	
	public void show()
	{
		if (types == DownloadType.Arcard) {
			vo = DownloadManager.instance.arcardData [index];
		} else if (types == DownloadType.Story) {
			
		} else if (types == DownloadType.ArcardPack) {
        	
		}
		ProgressCala.Calculate (vo,true);
		
	}
	
	void DownloadArcard()
	{
		DownloadManager.instance.AddLoad (vo, true);
	}
	void DownloadStory()
	{
		DownloadManager.instance .AddLoad(vo, false);
	}
	
	void DownloadVRCardPackage()
	{ 
	}
	
	
	void Update()
	{
		if(progressBar != null && vo!= null)
		{
			progressBar.fillAmount = vo.Progress;
			if(loading)
			{
				// Delta from the last frame: readings of 2000 then 2600 add 600 to loadBytes.
				lastLoadBytes = vo.LoadedBytes -lastLoadBytes;
				loadBytes += lastLoadBytes;
				lastLoadBytes = vo.LoadedBytes;
				loadTime += Time.deltaTime;
			}   
            
		}
	}
	
	
	void OnDownloadProgress(object data)
	{
		// Shadows the field, so it logs for any download, not just this entry's.
		DownloadVo vo = data as DownloadVo;
		if (vo != null) {
			ValnoniaDebug.Log ("文件下载中：" + vo.LoadedBytes + "/" + vo.TotalBytes);
			ValnoniaDebug.Log(progressBar.fillAmount);
		}
	}
	
	void OnDownloadComplete(object data)
	{
		DownloadVo vo = data as DownloadVo;
		if (vo != null) {
			ValnoniaDebug.Log ("文件下载完成：" + vo.LoadedBytes + "/" + vo.TotalBytes);
		}
	}
	
	
	
	
	
}

/*
 * Ties one progress Image to one DownloadVo and forwards the Down, Pause, Resume, Delete and
 * Updata buttons to DownloadManager. The vo is picked when DOWNLOADMGR_INIT fires, and only for
 * DownloadType.Arcard (arcardData[index]); other types leave it null, so Update then does nothing.
 * Each frame the bar shows vo.Progress and, while loading, the byte and time totals grow.
 */
using UnityEngine;
using UnityEngine.UI;
public class LoadBundles2 : MonoBehaviour {

	private DownloadVo vo ;
	public static LoadBundles current;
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
	
		// Registered in Awake so the init event is heard even if it fires before Start.
		EventListener.registerEvent("DOWNLOADMGR_INIT",OnDownloadMgrInit);
	}
	
	void Start()
	{
		if(Application.internetReachability==NetworkReachability.NotReachable)
		{
			// vo is still null here unless DOWNLOADMGR_INIT has already arrived.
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
			// Checked in this order, so the first matching type wins; package downloads start
			// nothing.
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

		// Baseline for the byte count in Update, so bytes already loaded are not counted.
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
				// Turns the stored total into the change since the last frame: going from 1000 to
				// 1500 bytes adds 500, and 1500 becomes the new baseline.
				lastLoadBytes = vo.LoadedBytes -lastLoadBytes;
				loadBytes += lastLoadBytes;
				lastLoadBytes = vo.LoadedBytes;
				loadTime += Time.deltaTime;
			}
		
		}
	}


	void OnDownloadProgress(object data)
	{
		// The local vo hides the field, so every progress event is logged, not only this bar's.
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

/*
 * Registers for the story download complete event and logs the time and payload when it fires.
 */
using UnityEngine;

public class eventtest2 :MonoBehaviour 
{

	void Start()
	{
		EventListener.registerEvent ("STORY_DOWNLOAD_COMPLETE", new EventListener.Callback(this.OnDownloadComplete));
	}

	void Update()
	{
		
	}

	public void dispatch()
	{
		ValnoniaDebug.Log (Time.time);
	}

	void OnDownloadComplete(object data)
	{
		ValnoniaDebug.Log (Time.time);
		// The payload must be a boxed int for this cast.
		ValnoniaDebug.Log ((int)data);
	}

}

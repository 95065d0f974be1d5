/*
 * Confirms a costly download: cancelling only destroys this dialog, while downloading destroys it
 * and then passes downloadVo to DownloadManager.AddLoad with false.
 */
using UnityEngine;

public class CostsWarning : MonoBehaviour {
    public UIGrid grid;
    public DownloadVo downloadVo;
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void OnCencel()
    {
        Destroy(gameObject);
    }
    public void OnDownload()
    {
        Destroy(gameObject);
        DownloadManager.instance.AddLoad(downloadVo, false);
    }
}

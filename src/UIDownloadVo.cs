/*
 * Download record for one UI bundle. It pairs a scene filename with a DownloadFileVo and forwards
 * Progress, LoadedBytes, TotalBytes and DownloadCompleted to that file record. Code that handles
 * any DownloadVo therefore sees the bundle file's state.
 */
using UnityEngine;

/// <summary>
/// 物体下载实体类
/// </summary>
public class UIDownloadVo : DownloadVo
{
	public string filename;
	
	public  DownloadFileVo ui =new DownloadFileVo();
    public UIDownloadVo()
    {

    }

    void Start()
    {
    }

    void Update()
    {

    }
	
	public override float Progress
    {
        get
        {
			return ui.Progress;
        }
    }
	
	public override long LoadedBytes
    {
        get
        {
			return ui.LoadedBytes;
        }
    }

    public override long TotalBytes
    {
        get
        {
			return ui.TatalBytes;
        }
    }

    public override bool DownloadCompleted
    {
        get
        {
			// Without a file record, the bundle reports as not completed.
			if (ui != null)
			{
			    return ui.DownloadCompleted;
			}
			return false;
        }
    }
}

/*
 * Tracks one download whose progress, completion, byte counts and readiness all come from its data
 * file alone. The icon file is only reset and cleared together with it, so an unfinished icon
 * never holds back completion.
 */
using UnityEngine;
using System;

public class XuexikaDownloadVo : DownloadVo {
	public VideoType type ;

	/**下载的文件名*/
	public string filename;

	public DownloadFileVo data=new DownloadFileVo();
	public DownloadFileVo icon=new DownloadFileVo();
	public override float Progress
	{
		get
		{
			return data.Progress;
		}
	}
	public override bool DownloadCompleted
	{
		get
		{
            if (data != null)
            {
                return data.DownloadCompleted;
            }
            return false;
		}
	}
	public override bool LoadedChange
	{
		get
		{
            if (data != null)
            {
                return data.loadedChange;
            }
            return false;
		}
	}
	public override long LoadedBytes
	{
		get
		{
            if (data != null)
            {
                return data.LoadedBytes;
            }
            return 0;
		}
	}
	public override long TotalBytes
	{
		get
		{
            if (data != null)
            {
                return data.totalBytes;
            }
            return 0;
		}
	}
	public override bool Read
	{
		get
		{
            // Ready once the data file's size is known.
            return data.totalBytes > 0;
		}
	}
	public override void Reset(){
        base.Reset();
		data.Reset();
		icon.Reset();
	}
	public override void Clear(){
		base.Clear();
		data.Clear();
		icon.Clear();
	}
}

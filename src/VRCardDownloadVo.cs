/*
 * Tracks one card download made of a data file and an icon file, combining both into the
 * DownloadVo progress, byte-count and reset members. Completion depends only on the data file,
 * while progress, byte counts and the Read check need both files.
 */
using UnityEngine;
using System;

public class VRCardDownloadVo : DownloadVo {
	public int type;
	public int @field;

	public string filename;
	public string description;
	public string chname;

	public DownloadFileVo data=new DownloadFileVo();
	public DownloadFileVo icon=new DownloadFileVo();
	public override float Progress
	{
		get
		{
			// Plain average of both files, e.g. data at 1.0 and icon at 0.5 gives 0.75, whatever
			// their sizes.
			return (data.Progress + icon.Progress) / 2f;
		}
	}
	public bool caculateDownloadCompleted()
	{
        // Complete only when the bytes on disk for both files equal the combined expected size
        // exactly.
        long localBytes = DownloadManager.instance.GetBytesOfLocalFile(data) + DownloadManager.instance.GetBytesOfLocalFile(icon);
        return TotalBytes == localBytes;
	}
	public float caculateProgress()
	{
        long totalBytes = TotalBytes;
        // Unknown sizes (0) return 0 instead of dividing; e.g. 300 of 1200 bytes on disk gives
        // 0.25.
        if (totalBytes <= 0)
        {
            return 0f;
        }
        long localBytes = DownloadManager.instance.GetBytesOfLocalFile(data) + DownloadManager.instance.GetBytesOfLocalFile(icon);
        return (float)localBytes / (float)totalBytes;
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
                return data.loadedChange || icon.loadedChange;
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
                return data.LoadedBytes + icon.LoadedBytes;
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
                return data.totalBytes + icon.totalBytes;
            }
            return 0;
		}
	}
	public override bool Read
	{
		get
		{
            // True only once both files have a positive expected size.
            return data.totalBytes > 0 && icon.totalBytes > 0;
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

/*
 * Groups video downloads into a package and derives its state by looping over them: all finished,
 * number finished, averaged progress, summed byte counts and whether every size is known. Each
 * video counts only its data file, so the package figures ignore icons too. Reset and Clear run
 * the base logic and then each video's.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class VideoPackageDownloadVo :DownloadVo{
	public List<VideoDownloadVo> downloads = new List<VideoDownloadVo>();
	public override bool DownloadCompleted
	{
		get
		{
            // A null list is not complete; an empty list is.
            if (downloads != null)
            {
                for (int i = 0; i < downloads.Count; i++)
                {
                    if (!downloads[i].DownloadCompleted)
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
		}
	}

    /// <summary>
    /// Counts videos whose data file has finished, e.g. 2 of 4 gives 2.
    /// </summary>
    public int DownloadCount()
    {
        int n = 0;
        for (int i = 0; i < downloads.Count; i++)
        {
            if (downloads[i].DownloadCompleted)
            {
                n++;
            }
        }
        return n;
    }
    /// <summary>
    /// Reads data.Progress directly, which for these items equals Progress, since
    /// VideoDownloadVo.Progress is its data file's progress.
    /// </summary>
    public float NoIconProgress
    {
        get
        {
            float progress = 0;
            if (downloads != null && downloads.Count > 0)
            {
                for (int i = 0; i < downloads.Count; i++)
                {
                    progress += downloads[i].data.Progress;
                }
                progress = progress / downloads.Count;
            }
            return progress;
        }
    }
	public override float Progress
	{
		get
		{
            // Plain average per video regardless of size, e.g. 1.0 and 0.2 give 0.6; null or empty
            // lists give 0.
            float progress = 0;
            if (downloads != null && downloads.Count > 0)
            {
                for (int i = 0; i < downloads.Count; i++)
                {
                    progress += downloads[i].Progress;
                }
                progress = progress / downloads.Count;
            }
            return progress;
		}
	}
	/// <summary>
	/// Always false at package level.
	/// </summary>
	public override bool LoadedChange
	{
		get
		{
			return false;
		}
	}
	public override long LoadedBytes
	{
		get
		{
            // Sums each video's loaded bytes; a null list gives 0.
            if (downloads != null)
            {
                long loadedBytes = 0;
                for (int i = 0; i < downloads.Count; i++)
                {
                    loadedBytes += downloads[i].LoadedBytes;
                }
                return loadedBytes;
            }
            return 0;
		}
	}
	public override long TotalBytes
	{
		get
		{
            if (downloads != null)
            {
                long totalBytes = 0;
                for (int i = 0; i < downloads.Count; i++)
                {
                    totalBytes += downloads[i].TotalBytes;
                }
                return totalBytes;
            }
            return 0;
		}
	}
	public override bool Read
	{
		get
		{
            // False as soon as any video's size is 0; null or empty lists count as ready.
            if (downloads != null)
            {
                for (int i = 0; i < downloads.Count; i++)
                {
                    if (downloads[i].TotalBytes == 0)
                    {
                        return false;
                    }
                }
            }
            return true;
		}
	}
	public override void Reset(){
        base.Reset();
        if (downloads != null)
        {
            for (int i = 0; i < downloads.Count; i++)
            {
                downloads[i].Reset();
            }
        }
	}
	public override void Clear(){
        base.Clear();
        if (downloads != null)
        {
            for (int i = 0; i < downloads.Count; i++)
            {
                downloads[i].Clear();
            }
        }
	}
}

/*
 * Collects downloads into one package whose state is computed on each read by looping over them:
 * whether all finished, how many finished, averaged progress, summed byte counts and whether every
 * size is known. Each item counts only its data file, so icons never affect these figures. Reset
 * and Clear clear the base state and then every item.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class XuexikaPackageDownloadVo :DownloadVo{
	//使用者只关心包下载
	public List<XuexikaDownloadVo> downloads = new List<XuexikaDownloadVo>();
	public override bool DownloadCompleted
	{
		get
		{
            // A null list is not complete; an empty list is complete since no item is unfinished.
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
    /// Counts finished items, e.g. 1 of 3 gives 1.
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
    /// Equals Progress for these items, since each item's Progress is its data file's progress.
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
	/// <summary>
	/// Unweighted average, e.g. 0.5 and 1.0 give 0.75 regardless of file sizes; null or empty lists
	/// give 0.
	/// </summary>
	public override float Progress
	{
		get
		{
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
            // Sums per-item loaded bytes; a null list gives 0.
            if (downloads != null)
            {
                long LoadedBytes = 0;
                for (int i = 0; i < downloads.Count; i++)
                {
                    LoadedBytes += downloads[i].LoadedBytes;
                }
                return LoadedBytes;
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
                long TotalBytes = 0;
                for (int i = 0; i < downloads.Count; i++)
                {
                    TotalBytes += downloads[i].TotalBytes;
                }
                return TotalBytes;
            }
            return 0;
		}
	}
	public override bool Read
	{
		get
		{
            // Any item with an unknown size (0) makes the package not ready; null or empty lists
            // count as ready.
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

/*
 * Groups several card downloads into one package and answers package-level questions by looping
 * over them: completion, number of finished cards, averaged progress, summed byte counts and
 * whether all sizes are known. CheckUpdate also looks on disk for files named after each card's
 * data or icon. Reset and Clear call the base class and then every card, so package and card state
 * are cleared together.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

public class VRCardPackageDownloadVo :DownloadVo{
	public int type;
	public int @field;
	public List<VRCardDownloadVo> downloads = new List<VRCardDownloadVo>();
	public override bool DownloadCompleted
	{
		get
		{
            // A null list counts as not complete, while an empty list counts as complete.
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
    /// Counts finished cards, e.g. 3 of 5 done gives 3.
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
    /// Returns true as soon as any card's data or icon directory holds a file whose name contains
    /// that card's file name, and false only after every directory is scanned with no match. Each
    /// localDir is expected to exist, since DirectoryInfo.GetFiles throws for a missing directory.
    /// </summary>
    public bool CheckUpdate()
    {
        for (int i = 0; i < downloads.Count; i++)
        {
            DirectoryInfo dataDir = new DirectoryInfo(downloads[i].data.localDir);
            foreach (FileInfo file in dataDir.GetFiles())
            {
                if (file.Name.Contains(downloads[i].data.name))
                {
                    return true;
                }
            }
            DirectoryInfo iconDir = new DirectoryInfo(downloads[i].icon.localDir);
            foreach (FileInfo file in iconDir.GetFiles())
            {
                if (file.Name.Contains(downloads[i].icon.name))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same test as DownloadCompleted without the null check; an empty list gives true.
    /// </summary>
    public bool caculateDownloadCompleted()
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

    public float caculateProgress()
    {
        float progress = 0;
        if (downloads != null)
        {
            for (int i = 0; i < downloads.Count; i++)
            {
                progress += downloads[i].Progress;
            }
            // Unlike Progress, an empty list reaches this division, and 0 divided by 0 yields NaN
            // for floats.
            progress = progress / downloads.Count;
        }
        return progress;
    }

    /// <summary>
    /// Averages only the data files' progress, leaving icons out, e.g. data at 1.0 and 0.0 gives
    /// 0.5.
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
	/// Each card's Progress already averages data and icon, so e.g. cards at 0.75 and 0.25 give
	/// 0.5; null or empty lists give 0.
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
	/// <summary>
	/// Always false at package level; change flags are reported only per card.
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
	/// <summary>
	/// False as soon as any card has no known size; null or empty lists count as ready.
	/// </summary>
	public override bool Read
	{
		get
		{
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

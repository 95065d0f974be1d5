/*
 * Groups several QuanquanshuDownloadVo items into one package and reports progress over all of
 * them. Completion and Read need every child, and byte counts are summed. Both progress figures
 * are plain averages per child, so a small item weighs as much as a large one.
 */
using System;
using System.Collections.Generic;

public class QuanquanshuPackageDownloadVo : DownloadVo
{
    public List<QuanquanshuDownloadVo> downloads = new List<QuanquanshuDownloadVo>();

    public override bool DownloadCompleted
    {
        get
        {
            if (downloads != null)
            {
                for (int i = 0; i < downloads.Count; i++)
                {
                    if (!downloads[i].DownloadCompleted)
                    {
                        return false;
                    }
                }
                // An empty list also reaches this line, so a package with no items counts as
                // complete.
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// Counts the finished children; with 2 of 5 done, it returns 2.
    /// </summary>
    public int DownloadCount()
    {
        int i_count = 0;
        for (int i = 0; i < downloads.Count; i++)
        {
            if (downloads[i].DownloadCompleted)
            {
                i_count++;
            }
        }
        return i_count;
    }
    public float NoIconProgress
    {
        get
        {
            float progress = 0;
            if (downloads != null)
            {
                for (int i = 0; i < downloads.Count; i++)
                {
                    progress += downloads[i].data.Progress;
                }
                // Dividing by Count gives the mean per child; an empty list gives 0/0, which is
                // NaN.
                progress = progress / downloads.Count;
            }
            return progress;
        }
    }
    public override float Progress
    {
        get
        {
            float progress = 0;
            if (downloads != null)
            {
                for (int i = 0; i < downloads.Count; i++)
                {
                    // Each child's Progress is its data.Progress, so this equals NoIconProgress;
                    // children at 1.0 and 0.0 give 0.5 whatever their sizes.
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
            // Always false at package level; only the children report change.
            return false;
        }
    }

    public override long LoadedBytes
    {
        get
        {
            if (downloads != null)
            {
                long load = 0;
                for (int i = 0; i < downloads.Count; i++)
                {
                    load += downloads[i].LoadedBytes;
                }
                return load;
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
                long tatal = 0;
                for (int i = 0; i < downloads.Count; i++)
                {
                    tatal += downloads[i].TotalBytes;
                }
                return tatal;
            }
            return 0;
        }
    }
    public override bool Read
    {
        get
        {
            if (downloads != null)
            {
                for (int i = 0; i < downloads.Count; i++)
                {
                    // A child whose size is not yet known makes the whole package unread; an empty
                    // list returns true.
                    if (downloads[i].TotalBytes==0)
                    {
                        return false;
                    }
                }
                
            }
            return true;
        }
    }

    public override void Reset()
    {
        // Resets each child's flags and sizes along with the package's own flags.
        base.Reset();
        if (downloads != null)
        {
            for (int i = 0; i < downloads.Count; i++)
            {
                downloads[i].Reset();
            }

        }
    }

    public override void Clear()
    {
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

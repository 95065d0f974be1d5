/*
 * Groups TuseDownloadVo items into one package and reports on all of them. Every child must be
 * complete, or sized, for DownloadCompleted and Read to hold. Bytes are summed, and progress is an
 * unweighted mean per child.
 */
using System;
using System.Collections.Generic;

public class TusePackageDownloadVo : DownloadVo
{
    public List<TuseDownloadVo> downloads = new List<TuseDownloadVo>();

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
                // This line is reached with an empty list too, so a package without items reports
                // complete.
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// Counts the children whose data file has finished; with 3 done out of 4, it returns 3.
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
                // Mean of the data files; a 100 MB child at 0.2 and a 1 KB child at 1.0 give 0.6,
                // and an empty list gives NaN from 0/0.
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
                    // A child's Progress is its data.Progress, so this returns the same value as
                    // NoIconProgress.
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
            // Fixed at false; whether bytes arrived has to be read from the children's data files.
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
                    // Sums only each child's data size, since the icon is not part of
                    // TuseDownloadVo.TotalBytes.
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
                    // Any child with an unknown size makes the package unread; with no children,
                    // it returns true.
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
        // Zeroes the loaded bytes in every child while keeping their sizes and the package flags.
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

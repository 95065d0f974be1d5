/*
 * Groups StoryDownloadVo items into one package. Completion and Read require every story, byte
 * counts are summed across them, and the two progress figures are unweighted averages.
 * LoadedChange is fixed at false here, so a caller must look at the children to see whether bytes
 * arrived.
 */
using System;
using System.Collections.Generic;

public class StoryPackageDownloadVo : DownloadVo
{
    public List<StoryDownloadVo> downloads = new List<StoryDownloadVo>();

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
                // An empty list falls through to true, so an empty package counts as complete.
                return true; 
            }
            return false;
        }
    }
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
            if (downloads != null && downloads.Count > 0)
            {
                for (int i = 0; i < downloads.Count; i++)
                {
                    progress += downloads[i].iconBiggerData.Progress;
                    progress += downloads[i].videoData.Progress;
                }
                // Sums two values per story and divides by twice the count; two stories at (1.0,
                // 1.0) and (0.5, 0.0) give 2.5 / 4 = 0.625, and an empty list gives 0.
                progress = progress / (downloads.Count * 2);
            }
            return progress;
        }
    }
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
                // Each story's Progress is already the mean of its two files, so this matches
                // NoIconProgress; the same example gives (1.0 + 0.25) / 2 = 0.625.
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
            if (downloads != null)
            {
                long load = 0;
                for (int i = 0; i < downloads.Count; i++)
                {
                    // A story's LoadedBytes counts only the video and the big icon, so
                    // iconLittleData bytes do not appear in the package total.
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
                    // A single story without known sizes makes the package unread; an empty list
                    // returns true.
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

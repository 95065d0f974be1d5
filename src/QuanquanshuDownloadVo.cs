/*
 * One downloadable item with two files, data and icon. Only data feeds progress, completion, byte
 * counts and Read, while icon is just reset and cleared along with it. A finished data file with
 * an unstarted icon already reports DownloadCompleted as true.
 */
using System;

public class QuanquanshuDownloadVo : DownloadVo
{

    public QuanquanshuType type;
    public string filename;
    public DownloadFileVo data = new DownloadFileVo();

    public DownloadFileVo icon = new DownloadFileVo();
    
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
            // Read turns true as soon as the data file's size is known.
            return data.totalBytes > 0;
        }
    }

    public override void Reset()
    {
        base.Reset();
        data.Reset();
        icon.Reset();
    }

    /// <summary>
    /// Zeroes the loaded bytes of both files but keeps their sizes.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        data.Clear();
        icon.Clear();
    }

}

/*
 * One downloadable item with data and icon files; data alone drives progress, completion, byte
 * counts and Read, while icon is only reset and cleared along with it.
 */
using System;

public class TuseDownloadVo : DownloadVo
{

    public TuseType type;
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
                // A finished data file makes the item complete even if the icon has not been
                // fetched.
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
            // True once the data file's size is known, even before any bytes are loaded.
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
    /// Zeroes the loaded bytes but keeps totalBytes, so Read stays true afterwards.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        data.Clear();
        icon.Clear();
    }

}

/*
 * A downloadable item whose only tracked file is icon; every progress member forwards to that one
 * DownloadFileVo, and the other fields are plain data.
 */
using System;

public class FieldDownloadVo : DownloadVo
{

    /// <summary>
    /// <filed>155156</field>
    /// fieldch 场景中文名
    /// </summary>
    public int field;
    //<fieldch> </fieldch>
    public string chname;

    //<desc> </desc>
    public string description;

    public DownloadFileVo icon = new DownloadFileVo();
    
    public override float Progress
    {
        get
        {
            return icon.Progress;
        }
    }

    /// <summary>
    /// Goes through icon.DownloadCompleted, so an icon with a totalBytes of 0 never counts as done.
    /// </summary>
    public override bool DownloadCompleted
    {
        get
        {
            if (icon != null)
            {
                return icon.DownloadCompleted;
            }
            return false;
        }
    }

    public override bool LoadedChange
    {
        get
        {
            if (icon != null)
            {
                return icon.loadedChange;
            }
            return false;
        }
    }

    public override long LoadedBytes
    {
        get
        {
            if (icon != null)
            {
                return icon.LoadedBytes;
            }
            return 0;
        }
    }
    public override long TotalBytes
    {
        get
        {
            if (icon != null)
            {
                return icon.totalBytes;
            }
            return 0;
        }
    }
    /// <summary>
    /// True once the icon's size is known, even before any bytes arrive.
    /// </summary>
    public override bool Read
    {
        get
        {
            return icon.totalBytes > 0;
        }
    }


    public override void Reset()
    {
        base.Reset();
        icon.Reset();
    }

    /// <summary>
    /// Clear keeps the icon's total size, while Reset also zeroes it and clears the loading flags.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        icon.Clear();
    }

}

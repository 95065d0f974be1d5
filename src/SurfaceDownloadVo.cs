/*
 * A package of four files (dat, xml, json and icon), and SDCardDataSetLoader loads the local path
 * of its xml into the tracker. Completion, Read, byte counts and LoadedChange need or sum all four
 * files, but Progress averages only dat, xml and json.
 */
using System;

public class SurfaceDownloadVo : DownloadVo
{

    /// <summary>
    /// 代表资源包
    /// </summary>
    public string filename;
    //种类名字

    //<chname></chname>
    public string description;
    /// <summary>
    /// 通过filename 已经可以确定唯一了
    /// </summary>
    public string ChName;

    //0或者null表示视频，非0意味着是视频库
    public int type;
    /// <summary>
    /// <field>155156</field>
    /// fieldch 场景中文名
    /// </summary>
    public int field;

    /// <summary>
    /// 场景号（同 field，2 和 7 要截取区域）
    /// </summary>
    public int ZZLId
    {
        get { return field; }
    }

    // 数据包原始数据
    public DownloadFileVo dat = new DownloadFileVo();

    public DownloadFileVo xml = new DownloadFileVo();

    public DownloadFileVo json = new DownloadFileVo();

    // 图片
    public DownloadFileVo icon = new DownloadFileVo();


    public override float Progress
    {
        get
        {
            // The icon is left out, so with the three data files done and the icon at zero,
            // Progress is 1.0 while DownloadCompleted is still false.
            return (dat.Progress + xml.Progress + json.Progress)/3;
        }
    }
		
    public override bool DownloadCompleted
    {
        get
        {
            if (dat != null)
            {
                return dat.DownloadCompleted && xml.DownloadCompleted && json.DownloadCompleted && icon.DownloadCompleted;
            }
            return false;
        }
    }

    public override bool LoadedChange
    {
        get
        {
            if (dat != null)
            {
                return dat.loadedChange || xml.loadedChange || json.loadedChange || icon.loadedChange;
            }
            return false;
        }
    }

    public override long LoadedBytes
    {
        get
        {
            if (dat != null)
            {
                // Sums the raw bytes of all four files, so unlike Progress this total includes the
                // icon; finished files of 100, 10, 5 and 20 bytes give 135.
                return dat.LoadedBytes + xml.LoadedBytes + json.LoadedBytes + icon.LoadedBytes;
            }
            return 0;
        }
    }

    public override long TotalBytes
    {
        get
        {
            if (dat != null)
            {
                return dat.totalBytes + xml.totalBytes + json.totalBytes + icon.totalBytes;
            }
            return 0;
        }
    }

    public override bool Read
    {
        get
        {
            // Every file must have a known size, the icon included.
            return dat.totalBytes > 0 && xml.totalBytes > 0 && json.totalBytes > 0 && icon.totalBytes > 0;
        }
    }

    public override void Reset()
    {
        base.Reset();
        dat.Reset();
        xml.Reset();
        json.Reset();
        icon.Reset();
    }

    public override void Clear()
    {
        base.Clear();
        dat.Clear();
        xml.Clear();
        json.Clear();
        icon.Clear();
    }
}

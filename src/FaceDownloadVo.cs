/*
 * A downloadable item made of two files, dat and xml; SDCardDataSetLoader loads the local path of
 * the xml file as a recognition dataset. Most progress figures come from the byte counters the
 * downloader writes into the two DownloadFileVo objects. The caculate methods instead use the
 * sizes of the files already on disk.
 */
using LitJson;
using System;
using UnityEngine;

public class FaceDownloadVo : DownloadVo
{
    
    public int type;
    public int field;
    public string filename;
    public DownloadFileVo dat = new DownloadFileVo();
    public DownloadFileVo xml = new DownloadFileVo();

    public override float Progress
    {
        get
        {
            // Each file counts for half whatever its size; dat at 0.5 and xml at 1.0 give 0.75.
            return (dat.Progress + xml.Progress)/2;
        }
    }

    public bool caculateDownloadCompleted()
    {

        // Compares on-disk bytes with the recorded totals, so it is true only when the two files
        // on disk add up to exactly the expected size.
        long loadedByte = DownloadManager.instance.GetBytesOfLocalFile(dat) + DownloadManager.instance.GetBytesOfLocalFile(xml);
        return TotalBytes == loadedByte;

    }

    public float caculateProgress()
    {
        long loadedByte = DownloadManager.instance.GetBytesOfLocalFile(dat) + DownloadManager.instance.GetBytesOfLocalFile(xml);
        // When TotalBytes is 0, this float division gives NaN or infinity instead of throwing.
        return (float)loadedByte / (float)TotalBytes;
    }

    public override bool DownloadCompleted
    {
        get
        {
            if (dat != null)
            {
                return dat.DownloadCompleted && xml.DownloadCompleted;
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
                return dat.loadedChange || xml.loadedChange;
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
                return dat.LoadedBytes + xml.LoadedBytes;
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
                return dat.totalBytes + xml.totalBytes;
            }
            return 0;
        }
    }

    public override bool Read
    {
        get
        {
            return dat.totalBytes > 0 && xml.totalBytes > 0;
        }
    }

    public override void Reset()
    {
        base.Reset();
        dat.Reset();
        xml.Reset();
    }

    public override void Clear()
    {
        base.Clear();
        dat.Clear();
        xml.Clear();
    }
}

/*
 * A story download with three files: videoData and iconBiggerData drive every progress member, and
 * iconLittleData is not measured, reset or cleared here. StoryItemVo below is a separate plain
 * holder of a story's urls, name and index.
 */
using LitJson;
using System;
using UnityEngine;

public class StoryDownloadVo : DownloadVo
{

    public StoryType type;

    //视频本体数据
    public DownloadFileVo videoData = new DownloadFileVo();

    //表情
    public DownloadFileVo iconLittleData = new DownloadFileVo();

    //图片
    public DownloadFileVo iconBiggerData = new DownloadFileVo();

    public override bool DownloadCompleted
    {
        get
        {
            return (videoData.DownloadCompleted && iconBiggerData.DownloadCompleted);
        }
    }

    public override bool Read
    {
        get
        {
            // Both sizes must be known; a video with 0 total bytes keeps Read false.
            return videoData.totalBytes > 0 && iconBiggerData.totalBytes > 0;
        }
    }

    public override bool LoadedChange
    {
        get
        {
            return videoData.loadedChange || iconBiggerData.loadedChange;
        }
    }

    public override long LoadedBytes
    {
        get
        {
            return videoData.LoadedBytes + iconBiggerData.LoadedBytes;
        }
    }

    public override long TotalBytes
    {
        get
        {
            return videoData.totalBytes + iconBiggerData.totalBytes;
        }
    }
    /// <summary>
    /// Averages the same two files as Progress, so the two properties always agree.
    /// </summary>
    public float NoIconProgress
    {
        get
        {
            float progress = 0;
            progress += iconBiggerData.Progress;
            progress += videoData.Progress;
            progress = progress / 2;
            return progress;
        }
    }
    public override float Progress
    {
        get
        {
            return (videoData.Progress+iconBiggerData.Progress)/2;
        }
    }
    public override void Reset()
    {
        base.Reset();
        videoData.Reset();
        iconBiggerData.Reset();
    }

    public override void Clear()
    {
        base.Clear();
        videoData.Clear();
        iconBiggerData.Clear();
    }

}

/// <summary>
/// Plain field holder for one story's urls, name and curIndex.
/// </summary>
public class StoryItemVo
{
    public string VideoUrl;
    public string IconLittleUrl;
    public string IconBiggerUrl;
	public string name;
    public int curIndex;
}

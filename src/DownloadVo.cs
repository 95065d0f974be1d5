/*
 * Base record for a downloadable item. It holds shared flags, an error state and a retry budget,
 * plus virtual progress members that return zero or false until a subclass overrides them with
 * results over its DownloadFileVo parts.
 */
using LitJson;
using System;
using UnityEngine;

public class DownloadVo
{
	public Error error;
    public const int RELOAD_COUNT = 3;//下载资源失败的最大重新下载循环
    /// <summary>
    /// Starts at RELOAD_COUNT, which is 3.
    /// </summary>
    public int reloadcount = RELOAD_COUNT; //资源下载错误后重新下载的循环次数

    //卡片类型备用
    public int cardtype;
    public int actioncount;
    /// <summary>
    /// 声音类型 大于0 才有声音
    /// </summary>
    public int soundtype;
    public enum Error
    {
        no,//没有错误
        download_reload,//重新下载
        download_error,//资源本身下载失败
        open_file_error,//读取zip包里面的文件解析失败
    }

    public string name;

    /**
    * 是否已经下载成功并解压成功
    */
    public bool loaded;

    /**
     * 是否还在下载
     */
    public bool loading;

    /**
     * 是否还已经开始下载
     */
    public bool start;

    public virtual bool LoadedChange
    {
        get
        {
            return false;
        }
    }

    public virtual float Progress
    {
        get
        {
            return 0f;
        }
    }

    public virtual bool DownloadCompleted
    {
        get
        {
            return false;
        }
    }
    public virtual long LoadedBytes
    {
        get { return 0; }
    }
    public virtual long TotalBytes
    {
        get { return 0; }
    }

    /// <summary>
    /// 资源是否读取
    /// </summary>
    public virtual bool Read
    {
        get { return false; }
    }

    /// <summary>
    /// Not virtual, so every subclass reports false here.
    /// </summary>
    public bool Version
    {
        get
        {
            
            return false;
        }
    }

    /// <summary>
    /// Clears loading and start but leaves loaded and reloadcount as they are.
    /// </summary>
    public virtual void Reset()
    {
        loading = false;
        start = false;
    }

    public virtual void Clear()
    {
       
    }
}

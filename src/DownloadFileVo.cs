/*
 * Tracks one file of a download: its byte counts, its local and remote paths, and whether the
 * count grew on the last update. The package classes combine several of these into one progress
 * figure.
 */
using LitJson;
using System;
using UnityEngine;

public class DownloadFileVo
{
    public DownloadVo.Error error;
    public string _md5;
    
    public long LoadedBytes
    {
        get { return _loadedBytes; }
        // loadedChange is true only when the new count is larger; setting 100 then 250 sets it,
        // and setting 250 again clears it.
        set {
            loadedChange = _loadedBytes < value;
            _loadedBytes = value;
        }
    }

    public bool loadedChange;
    private long _loadedBytes;
    public long totalBytes;
    public string name;
    public string localDir;

    public int version;

    private string _localUrl;
    
    public string fileLocalUrl;

    public string remoteUrl;
    public string cardType;

    public string md5
    {
        get { return _md5; }
        set { _md5 = value; }
    }
    public string localUrl
    {
        get { return _localUrl; }
        // Setting the local path also refreshes fileLocalUrl through Config.AddFilePrefix, keeping
        // the two in step.
        set {
            _localUrl = value;
            fileLocalUrl = Config.AddFilePrefix(_localUrl);
        }
    }

    public bool DownloadCompleted
    {
        get {
            // A file with a totalBytes of 0 is never complete, even when nothing has been loaded.
            return _loadedBytes == totalBytes && totalBytes != 0;
        }
    }
    public long TatalBytes
    {
        get
        {
            return totalBytes;
        }
    }
    public float Progress
    {
        get
        {
            if (totalBytes > 0)
            {
                return (float)_loadedBytes / (float)totalBytes;
            }
            else
            {
                return 0;
            }
        }
    }

    public void Reset()
    {
        _loadedBytes = 0;
        totalBytes = 0;
    }

    /// <summary>
    /// Unlike Reset, this keeps totalBytes so the size stays known; neither method touches
    /// loadedChange.
    /// </summary>
    public void Clear()
    {
        _loadedBytes = 0;
    }

    public string Infomation()
    {
        return localUrl + "  ********  " +  remoteUrl;
    }
}

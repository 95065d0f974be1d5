/*
 * Downloads the files of one download item on the calling thread through HttpWebRequest, and
 * resumes partial files with a Range request that starts at each file's LoadedBytes. Down picks
 * the files by item type, fetches them one after another, then marks the thread complete and
 * reports to DownloadManager. DownloadFile handles a single file given to the second constructor.
 * Pause, Resume and Destory only set flags that the read loop in Download checks between chunks,
 * and the fs, ns and request fields hold the current file's streams until Close releases them.
 */
using UnityEngine;
using System.IO;
using System.Net;
using System.Collections.Generic;

/// <summary>
/// 下载线程
/// </summary>
public class DownThread
{
    public DownloadVo downloadVo;
    private VRCardDownloadVo vrData;
    private DownloadFileVo fileVo;

    /// <summary>
    /// Pause sets this and Resume clears it; while it is true, the read loop keeps turning without
    /// reading or writing.
    /// </summary>
    private bool isStop;
    /// <summary>
    /// Destory sets this; it ends the read loop after the current chunk and skips the MD5 check.
    /// </summary>
    private bool isExit;
    /// <summary>
    /// When Destory sets this, Download removes the whole item's files with Delete after the
    /// streams are closed.
    /// </summary>
    private bool isDelete;

    private object lockObject = new object();
    private FileStream fs;
    private Stream ns;
    private HttpWebRequest request;
    private bool isComplete;

    public DownThread(DownloadVo vo)
    {
        this.downloadVo = vo;

    }

    /// <summary>
    /// 层级下载
    /// </summary>
    /// <param name="fileVo"></param>
    public DownThread(DownloadFileVo fileVo)
    {
        // Used for a single-file download through DownloadFile; downloadVo stays null with this
        // constructor.
        this.fileVo = fileVo;
    }

    public DownloadVo data
    {
        get
        {
            return downloadVo;
        }
    }

    public bool IsComplete
    {
        get
        {
            return isComplete;
        }
    }

    public void Destory(bool isDelete = false)
    {
        ValnoniaDebug.Log("Thread destory");
        this.isDelete = isDelete;
        isExit = true;
    }

    public void Down()
    {
        // When Read is false, ProgressCala.Calculate runs on the item before any file is fetched.
        if (!downloadVo.Read)
        {
            ProgressCala.Calculate(downloadVo, false);
        }

        if (downloadVo is VRCardDownloadVo)
        {
            ValnoniaDebug.Log("-------------下载一个模�?------- " + downloadVo.name);
            vrData = (VRCardDownloadVo)downloadVo;
            Download(vrData.data);
        }
        else if (downloadVo is VRCardPackageDownloadVo)
        {
            Debug.Log("-------------下载整本书的模型-------- " + downloadVo.name);
            VRCardPackageDownloadVo packageVo = (VRCardPackageDownloadVo)downloadVo;
            // Each card's data file is fetched in turn on this same thread.
            for (int i = 0;i< packageVo.downloads.Count;i++)
            {
                Download(packageVo.downloads[i].data);
            }

        }
        else if (downloadVo is FaceDownloadVo)
        {
            FaceDownloadVo v= (FaceDownloadVo)downloadVo;
            Download(v.xml);
            Download(v.dat);

        }
        else if (downloadVo is SurfaceDownloadVo)
        {
            SurfaceDownloadVo v = (SurfaceDownloadVo)downloadVo;
            Download(v.xml);
            Download(v.dat);
            Download(v.json);
            Download(v.icon);
        }
        // Download handles its own errors, so this line runs after every file, however each one
        // ended.
        isComplete = true;
        DownloadManager.instance.OnDownloadComplete(this);
    }
    public void DownloadFile()
    {
        if (fileVo != null)
        {
            // A local file whose length already equals totalBytes counts as finished: LoadedBytes
            // is set to totalBytes and no request is made.
            if (File.Exists(fileVo.localUrl))
            {
                ValnoniaDebug.Log("**DownloadFile打开文件:" + fileVo.localUrl);
                fs = File.OpenRead(fileVo.localUrl);
                if (fs.Length == fileVo.totalBytes)
                {
                    ValnoniaDebug.Log("文件已完�?");
                    fileVo.LoadedBytes = fileVo.totalBytes;
                    Close();
                    return;
                }
                else
                {
                    Close();
                }
            }
            else
            {
                ValnoniaDebug.Log("no such file in local" + fileVo.localDir);
                DirectoryInfo localDir = new DirectoryInfo(fileVo.localDir);
                if (localDir.Exists)
                {
                    foreach (FileInfo localFile in localDir.GetFiles())
                    {
                        ValnoniaDebug.Log("F :" + localFile.FullName + "--" + fileVo.name);
                        // Names are matched with Contains, so for the name bear both bear.dat and
                        // bigbear.xml in localDir are deleted.
                        if (localFile.Name.Contains(fileVo.name))
                        {
                            File.Delete(localFile.FullName);
                        }
                    }
                }
            }
            ValnoniaDebug.Log("开始下�?!!!");
            Download(fileVo);
        }
    }
    public void Download(DownloadFileVo downloadVo)
    {
        ValnoniaDebug.Log("start download +" + downloadVo.name);
        if (downloadVo.DownloadCompleted)
        {
            ValnoniaDebug.Log("文件已经下载完成，无需下载");
            return;
        }
        try
        {
            ValnoniaDebug.Log("尝试我的访问:" + downloadVo.remoteUrl);

            request = WebRequest.Create(downloadVo.remoteUrl) as HttpWebRequest;
            ValnoniaDebug.Log("文件长度:" + downloadVo.totalBytes);
            // An existing file is resumed: the Range header asks for bytes from LoadedBytes
            // onward, so a LoadedBytes of 4096 requests everything from byte 4096 to the end.
            if (File.Exists(downloadVo.localUrl))
            {
                ValnoniaDebug.Log("打开文件:" + downloadVo.localUrl);
                try
                {
                    fs = File.OpenWrite(downloadVo.localUrl);
                }
                catch (IOException)
                {
                    // Another download (the whole book's) is writing this file: a repeated
                    // download, which leaves the file to that one, as AddLoad does.
                    ValnoniaDebug.Log("重复下载:" + downloadVo.name);
                    Close();
                    return;
                }
                //断点续传
                request.AddRange((int)(downloadVo.LoadedBytes));
                if (!downloadVo.DownloadCompleted)
                {
                    // OpenWrite starts at position 0, so seeking LoadedBytes from Current puts the
                    // writer right after the bytes already saved.
                    fs.Seek(downloadVo.LoadedBytes, SeekOrigin.Current);
                }
                else
                {
                    ValnoniaDebug.Log("文件已完成下�?" + downloadVo.LoadedBytes + "/" + downloadVo.totalBytes);
                    Close();
                    return;
                }

            }
            else {
                //创建文件夹
                ValnoniaDebug.Log(downloadVo.localDir);
                // CreateDirectory does nothing when localDir already exists, and FileMode.Create
                // starts an empty file.
                Directory.CreateDirectory(downloadVo.localDir);
                fs = new FileStream(downloadVo.localUrl, FileMode.Create);
                ValnoniaDebug.Log("创建文件!!:" + downloadVo.localUrl);
            }
            //获取网络文件字节�?
            ns = request.GetResponse().GetResponseStream();

            if (!downloadVo.DownloadCompleted)
            {
                ValnoniaDebug.Log("开始下载文件，位移�?" + downloadVo.LoadedBytes);
                int BufferSize = 8192;
                byte[] nbytes = new byte[BufferSize];
                int nReadSize = 0;
                // The first chunk is read before the loop; each pass then writes the chunk it
                // holds and reads the next, and a Read that returns 0 bytes ends the stream.
                nReadSize = ns.Read(nbytes, 0, BufferSize);
                // LoadedBytes grows by every byte written and becomes the resume offset for the
                // next attempt, while nsSize counts only the bytes of this session.
                long nsSize = 0;
            
                while (nReadSize > 0 && !isExit)
                {

                    if (!isStop)
                    {
                        fs.Write(nbytes, 0, nReadSize);
                        nsSize += nReadSize;
                        downloadVo.LoadedBytes += nReadSize;
                        nReadSize = ns.Read(nbytes, 0, BufferSize);
                    }
                }
                ValnoniaDebug.Log("本次写入文件字节数:" + nsSize);
            }

            Close();
            if (isExit)
            {
                ValnoniaDebug.Log("Thread eixt");

            }
            else
            {
                ValnoniaDebug.Log("Loading complete");
                // Only a file whose loop ended by itself, and not through Destory, is passed to
                // ProgressCala.calaFileMd5.
                ProgressCala.calaFileMd5(downloadVo);
            }
    
            // Delete runs after Close, so no stream still holds a file when it is removed.
            if (isDelete)
            {
                Delete();
            }
        }
        catch (System.Exception ex)
        {
            // The error is reported to DownloadManager and the streams are released, and the
            // exception is not thrown further.
            ValnoniaDebug.Log(downloadVo.name + " :下载出错:" + ex.StackTrace);
            downloadVo.error = DownloadVo.Error.download_error;
            DownloadManager.instance.OnDownloadError(this);
            Close();
        }
    }

    /// <summary>
    /// 满地下载请删除已经下载的文件
    /// </summary>
    private void Delete()
    {
        // Removes the item's local files according to its type: a card's data file, a face's dat
        // and xml files, or the data file of each card in a package.
        DownloadVo downloadVo = data; 
        if (downloadVo is VRCardDownloadVo)
        {
            VRCardDownloadVo v = downloadVo as VRCardDownloadVo;
            if (File.Exists(v.data.localUrl))
            {
                File.Delete(v.data.localUrl);
            }

        }
        //面捕
        else if (downloadVo is FaceDownloadVo)
        {
            FaceDownloadVo vo = downloadVo as FaceDownloadVo;
            if (File.Exists(vo.dat.localUrl))
            {
                File.Delete(vo.dat.localUrl);
            }
            if (File.Exists(vo.xml.localUrl))
            {
                File.Delete(vo.xml.localUrl);
            }
        }
        else if (downloadVo is VRCardPackageDownloadVo)
        {
            VRCardPackageDownloadVo v = (VRCardPackageDownloadVo)downloadVo;
            for (int i = 0; i < v.downloads.Count; i++)
            {
                if (File.Exists(v.downloads[i].data.localUrl))
                {
                    File.Delete(v.downloads[i].data.localUrl);
                }
            }
        }
    }

    /// <summary>
    /// 关闭流
    /// </summary>
    private void Close()
    {
        // Closes the network stream, aborts the request, then closes the file, and sets each field
        // to null so that a second call does nothing.
        if (ns != null)
        {
            ns.Close();
            ns.Dispose();
            ns = null;
            ValnoniaDebug.Log("Close NetStream");
        }
        if (request != null)
        {
            request.Abort();
            request = null;
        }
        if (fs != null)
        {
            ValnoniaDebug.Log("关闭文件，文件长度：" + fs.Length);
            fs.Close();
            fs.Dispose();
            fs = null;
        }

    }
    public void Pause()
    {
        // Pause and Resume only flip isStop, and the loop in Download sees the change before its
        // next write.
        isStop = true;
    }

    public void Resume()
    {
        isStop = false;
    }
}

/*
 * Downloads one file over HTTP to a local path, resuming from the byte count already held in the
 * file record. DownloadFile first checks for an existing file and treats it as done when its
 * length equals totalBytes. Download then asks the server for bytes from LoadedBytes onward and
 * writes them in 8192-byte chunks. Each chunk is added to LoadedBytes, so the record's progress
 * rises while the transfer runs. Close releases the response stream, request and file stream on
 * every way out.
 */
using UnityEngine;
using System.IO;
using System.Net;

/// <summary>
/// UI download thead.
/// </summary>
public class UIDownThead
{
    
    public DownloadVo downloadVo;
    private DownloadFileVo fileVo;
    
    private FileStream fs;
    private Stream ns;
    private HttpWebRequest request;

    private bool isExit = false;
    private bool isStop = false;

    private bool isDelete = false;

    /// <summary>
    /// Built with this constructor, fileVo stays null, so DownloadFile only logs.
    /// </summary>
    public UIDownThead(DownloadVo vo)
    {
        this.downloadVo = vo;
    }
	
	public UIDownThead(DownloadFileVo fileVo)
	{
		this.fileVo = fileVo;
	}

    public DownloadVo data
    {
        get
        {
            return downloadVo;
        }
    }

    public void DownloadFile()
    {
		if(fileVo!=null)
		{
			if (File.Exists(fileVo.localUrl))
		    {
		        fs = File.OpenRead(fileVo.localUrl);
		        // A file whose length matches totalBytes counts as done: LoadedBytes is set to the
		        // total, and Download then returns at once.
		        if (fs.Length == fileVo.totalBytes)
		        {
		            fileVo.LoadedBytes = fileVo.totalBytes;                                                                                                                                                                                     
		            Close();
		            return;
		        }
		        else
		        {
		            // A partial file is kept, and the resume offset comes from the record's
		            // LoadedBytes, not from the file's length.
		            Close();
		        }
		    }else{
				// With no file at localUrl, any file in localDir whose name contains fileVo.name
				// is removed before a new file is created.
				DirectoryInfo di = new DirectoryInfo(fileVo.localDir);
				if(di.Exists)
				{ 				
			        foreach(FileInfo fi in di.GetFiles())
			        {
			            ValnoniaDebug.Log ("F :"+fi.FullName+"--"+fileVo.name);
			            if(fi.Name.Contains(fileVo.name))
			            {
			                File.Delete(fi.FullName);
			            }
			        }
				}
		    }
		    Download(fileVo);
		}else{
			ValnoniaDebug.Log("fileVo is null!!!!!!!!!!!!!");
		}

    }



    public void Download(DownloadFileVo downloadVo)
    {
        if (downloadVo.DownloadCompleted)
        {
            return;
        }

        try
        {
            ValnoniaDebug.Log("尝试访问!!!!!!：" + downloadVo.remoteUrl);
            request = (HttpWebRequest)WebRequest.Create(downloadVo.remoteUrl);
            if (File.Exists(downloadVo.localUrl))  //有这个存储路径
            {
                ValnoniaDebug.Log("打开文件:" + downloadVo.localUrl);
                fs = File.OpenWrite(downloadVo.localUrl);   //获取这个文件的写入流
				ValnoniaDebug.Log("loadbytes : "+downloadVo.LoadedBytes+"  totalbytes: "+downloadVo.totalBytes);
                // The server is asked only for bytes from LoadedBytes onward, so a record at 5000
                // of 8000 receives the remaining 3000.
                request.AddRange((int)downloadVo.LoadedBytes);  //指定连接的接受字节，在这之后的才发送到客户端
                if (!downloadVo.DownloadCompleted)
                {
                    // A newly opened write stream is at position 0, so seeking LoadedBytes from
                    // the current position lands on the same offset as the requested range.
                    fs.Seek(downloadVo.LoadedBytes, SeekOrigin.Current);
                }
                else
                {
                    Close();
                    return;
                }

            }
            else
            {
                Directory.CreateDirectory(downloadVo.localDir);
                fs = new FileStream(downloadVo.localUrl, FileMode.Create);
                ValnoniaDebug.Log("创建文件:" + downloadVo.localUrl);
            }

            ns = request.GetResponse().GetResponseStream();

            if (!downloadVo.DownloadCompleted)
            {
                ValnoniaDebug.Log("开始下载文件，位移为:" + downloadVo.LoadedBytes);
                int bufferSize = 2 * 4096;
                byte[] buffer = new byte[bufferSize];  //下载的速度。

                int realReadLen = 0;
                // The first chunk is read and counted before the loop, and each pass writes the
                // previous chunk before reading the next.
                realReadLen = ns.Read(buffer, 0, bufferSize);  //数据读取流

                downloadVo.LoadedBytes += realReadLen;
                long totalDownLoadedLen = 0;
                totalDownLoadedLen += realReadLen;
                // The loop ends when Read returns 0 at the end of the stream; chunks of 8192 and
                // 1000 bytes add 9192 to LoadedBytes.
                while (realReadLen > 0 && !isExit)   //有数据，无下载完成
                {
                    if (!isStop)   //是否暂停下载
                    {
                        fs.Write(buffer, 0, realReadLen);  //写入文件流，传进来的字节组，开始下载位移点，和字节组的最大值相差多少
                        realReadLen = ns.Read(buffer, 0, bufferSize);  //bufferSize缓冲的大小，输入字节组，传进来的是第几个，输入字节的最大值。
                        totalDownLoadedLen += realReadLen;
                        downloadVo.LoadedBytes += realReadLen;
                    }
                }
                ValnoniaDebug.Log("本次写入文件字节数" + totalDownLoadedLen);

            }
            Close();

            if (isExit)
            {
                ValnoniaDebug.Log("Thread eixt");
            }
            else
            {
                ValnoniaDebug.Log("Loading complete");
            }

            if (isDelete)
            {
                Delete();
            }


        }
        catch (System.Exception e)
        {
            ValnoniaDebug.Log(downloadVo.remoteUrl + "下载出错:" + e.StackTrace);
            Close();
        }

    }
	
	
	private void Delete()
    {
        DownloadVo downloadVo = data;
    }



    /// <summary>
    /// Each field is nulled after release, so Close can run more than once, as the early returns
    /// and the catch do.
    /// </summary>
    private void Close()
    {
        if (ns != null)
        {
            ns.Close();
            ns.Dispose();
            ns = null;
        }
        if (request != null)
        {
            request.Abort();
            request = null;
        }
        if (fs != null)
        {
            fs.Close();
            fs.Dispose();
            fs = null;
        }
    }
}

/*
 * Streams a remote file to a local path over HTTP, continuing from the byte count stored on a
 * DownloadFileVo. DownloadFile first deletes matching files in the target folder and then calls
 * Download. Download opens the output file, asks the server for the range from LoadedBytes on, and
 * copies the response in 8192-byte chunks, adding each chunk's size to LoadedBytes. The file
 * stream, response stream and request are kept in fields so that Close can release whichever are
 * open, whether the download succeeded, returned early or threw. The copy loop checks the isExit
 * and isStop flags on every pass.
 */
using System.Net;
using System.IO;
using UnityEngine;
using System;

public class JsonDownThead : MonoBehaviour {
	
	/// <summary>
	/// 下载的文件资源实体
	/// </summary>
	public DownloadVo downloadVo;
	
	/// <summary>
	/// The js vo.
	/// </summary>
	private DownloadFileVo fileVo;
	
	// 输出文件流
	private FileStream fs;
	
	// 下载的流
	private Stream ns;
	
	// 下载请求
	private HttpWebRequest request;
	
	//是否退出下载
	private bool isExit = false;
	
	//是否暂停下载
	private bool isStop = false;
	
	//是否删除下载
	private bool isDelete = false;
	
	/// <summary>
	/// 构造方法
	/// </summary>
	/// <param name="vo">Vo.</param>
	public JsonDownThead(DownloadVo vo):base() {
		this.downloadVo = vo;
	}
	
	/// <summary>
	/// The js.
	/// </summary>
	/// <param name="fileVo">File vo.</param> 
	public JsonDownThead(DownloadFileVo fileVo):base() {
		this.fileVo = fileVo;
	}
	
	// 下载数据
	public DownloadVo data {
		get {
			return this.downloadVo;
		}
	}
	
	/// <summary>
	/// Downloads the file.
	/// </summary>
	public void DownloadFile(){
		// Only the DownloadFileVo constructor sets fileVo, so an instance built from a DownloadVo
		// just logs here.
		if(fileVo!=null){
			/*
			 * 删除文件夹内完全一致的文件包
			 */
			DirectoryInfo folder=new DirectoryInfo(fileVo.localDir);
			if(folder.Exists){
				foreach (FileInfo file in folder.GetFiles()){
					ValnoniaDebug.Log("F :"+file.FullName+"--"+fileVo.name);
					// The match is by substring, so a record named "a" also deletes "ab.json".
					if(file.Name.Contains(fileVo.name)){
						File.Delete(file.FullName);
					}
				}
			}
			Download(fileVo);
		}else{
			ValnoniaDebug.Log("fileVo is null!!!!!!!!!!!!!");
		}
	}
	
	/// <summary>
	/// 开始下载
	/// </summary>
	public void Download(DownloadFileVo downloadVo) {
		// A record already marked complete is not fetched again.
		if(downloadVo.DownloadCompleted){
			print("------------------------------------------downloadVo.DownloadCompleted----------------");
			return ;
		}
		try {
			// 从网络加载文件
			request = (HttpWebRequest)WebRequest.Create(downloadVo.remoteUrl);
			
			// 判断本地存储该文件是否存在，如果存在则继续下载，否则从零开始
			if (File.Exists(downloadVo.localUrl)) {
				
				// 文件存在则直接写入数据，和本地结合成一个完整的文件
				fs = File.OpenWrite(downloadVo.localUrl);
				
				// 增加下载请求范围
				request.AddRange((int) downloadVo.LoadedBytes);
					
				// 判断是否已经下载完成
				if(!downloadVo.DownloadCompleted){
					fs.Seek(downloadVo.LoadedBytes,SeekOrigin.Current);
				}else{
					Close();
					return ;
				}
				
			} else {
				
				// Creates the target folder if it is missing and leaves an existing one as it is.
				Directory.CreateDirectory(downloadVo.localDir);
				
				// 文件不存在则获取文件流
				fs = new FileStream(downloadVo.localUrl,FileMode.Create);
			}
			
			// 获取下载文件流
			ns = request.GetResponse().GetResponseStream();
			
			if(!downloadVo.DownloadCompleted){
				
				// 设置一个接收缓冲
				int readCount = 8192;
	
				byte[] bytes = new byte[readCount];
	
				// 接收数据
				int receive = 0;
				// The first chunk is read before the loop so it can be counted. It is written at
				// the top of the first pass, and a read that returns 0 bytes ends the loop.
				receive = ns.Read(bytes, 0, readCount);
				
				// 已经下载量
				downloadVo.LoadedBytes += receive;
				
				// 已经读取的数据流大小
				long total = 0;
				total += receive;
				
				// 循环接收数据
				while (receive > 0 && !isExit) {
					if(!isStop){
						// 写数据到文件
						fs.Write(bytes, 0, receive);
						// 继续接收数据
						receive = ns.Read(bytes, 0, readCount);
						
						// 计算总量
						total += receive;
						
						// 回调函数计算进度
						downloadVo.LoadedBytes += receive;
					}
				}
			}
			
			// The streams are released before logging, so the local file is closed whether the
			// copy ran to the end or isExit stopped it.
			Close();
			if (isExit) {
				ValnoniaDebug.Log("Thread eixt");
			} else {
				ValnoniaDebug.Log("Loading complete");
			}
			if(isDelete){
				Delete();
			}
		} catch (Exception ex) {
			// Any failure while creating the request, opening the file or reading the response
			// lands here. Close releases what was opened, and LoadedBytes keeps the count reached
			// so far.
			ValnoniaDebug.Log("下载出错:"+ex.StackTrace);
			Close();
		} 
	}
	
	
	/// <summary>
	/// 删除本地文件
	/// </summary>
	private void Delete(){
		DownloadVo vo=data;	
	}
	
	/// <summary>
	/// 关闭文件流和下载请求
	/// </summary>
	private void Close() {
		// Each resource is checked and then set to null, so a repeated call does nothing.
		if(ns!=null){
			ns.Close();
			ns.Dispose();
			ns=null;
		}
		if(request!=null){
			request.Abort();
			request=null;
		}
		if(fs!=null){
			fs.Close();
			fs.Dispose();
			fs=null;
		}
	}
}

/*
 * Measures how much of a download is already on disk. For each file of a DownloadVo, it gets the
 * remote size with an HTTP HEAD request when that size is unknown, and copies the local file's
 * length into LoadedBytes. Calculate runs this scan either on a new thread or on the caller's
 * thread. The scan ends by setting the vo's start flag when the vo reports loaded bytes, which
 * LoadBundles shows as a paused download. File hashes are also computed through
 * DownloadManager.getFileHash.
 */
using UnityEngine;
using System.Net;
using System.IO;
using System.Threading;
using System;

public class ProgressCala {

	public DownloadVo data;

	/// <summary>
	/// With asyn true the caller returns at once and the vo's fields are written later by the
	/// worker thread; with false the scan blocks the caller until it finishes.
	/// </summary>
	public static void Calculate(DownloadVo data, bool asyn) {
		if (data != null) {
			ProgressCala pc = new ProgressCala ();
			pc.data = data;
		
			if (asyn) {
				Thread thread = new Thread (pc.Start);
				thread.Start ();
			} else {
				pc.Start ();
			}
		}
	}

	private void Start() {
		CalaSize (data);
	}

	private void CalaSize(DownloadVo vo) {
		// Only the first type that matches in this chain is scanned. BookType, BookKind,
		// UIDownloadVo, AdTexture and JsonVo get sizes but no hashes, and any other type only has
		// its start flag set.
		if (vo is FaceDownloadVo) {
			FaceDownloadVo vb = vo as FaceDownloadVo;
			calaFileSize (vb.dat);
			calaFileSize (vb.xml);
            calaFileMd5(vb.dat);
            calaFileMd5(vb.xml);
        } else if (vo is VRCardDownloadVo) {
            VRCardDownloadVo vd = vo as VRCardDownloadVo;
			calaFileSize (vd.icon);
			calaFileSize (vd.data);
            calaFileMd5(vd.data);
            calaFileMd5(vd.icon);
        } else if (vo is VRCardPackageDownloadVo) {
			VRCardPackageDownloadVo vdp = vo as VRCardPackageDownloadVo;
			// Every entry of a card package contributes both its data file and its icon file.
			for (int i = 0; i < vdp.downloads.Count; i++) {
				calaFileSize (vdp.downloads[i].data);
				calaFileSize (vdp.downloads[i].icon);
                calaFileMd5(vdp.downloads[i].data);
                calaFileMd5(vdp.downloads[i].icon);
            }            
		} else if (vo is FieldDownloadVo) {
			FieldDownloadVo fieldVo = vo as FieldDownloadVo;
			calaFileSize (fieldVo.icon);
            calaFileMd5(fieldVo.icon);
        } else if (vo is SurfaceDownloadVo) {
            SurfaceDownloadVo surfaceDownVo = vo as SurfaceDownloadVo;
            calaFileSize(surfaceDownVo.dat);
            calaFileSize(surfaceDownVo.xml);
            calaFileSize(surfaceDownVo.json);
            calaFileSize(surfaceDownVo.icon);
            calaFileMd5(surfaceDownVo.dat);
            calaFileMd5(surfaceDownVo.xml);
            calaFileMd5(surfaceDownVo.json);
            calaFileMd5(surfaceDownVo.icon);
        } else if (vo is BookType) {
            BookType bookVo = vo as BookType;
            calaFileSize(bookVo.tex);
        } else if (vo is BookKind) {
            BookKind bookKindVo = vo as BookKind;
            calaFileSize(bookKindVo.kind);
        } else if (vo is UIDownloadVo)
        {
            UIDownloadVo uiDownVo = vo as UIDownloadVo;
            calaFileSize(uiDownVo.ui);
        } else if (vo is AdTexture)
        {
            AdTexture adTextureVo = vo as AdTexture;
            calaFileSize(adTextureVo.ad);
        } else if (vo is JsonVo)
        {
            JsonVo jsonVo = vo as JsonVo;
            calaFileSize(jsonVo.js);
        }
        vo.start = vo.LoadedBytes > 0;
    }

	private void calaFileSize(DownloadFileVo vo) {
		HttpWebRequest httpRequest = null;
		FileStream fs = null;
        try
        {
			// A nonzero totalBytes is kept, so the server is asked at most once per file per
			// successful scan. A failed request is logged and leaves the value at 0 for a later
			// scan, and the local size below is still read.
			if (vo.totalBytes == 0) {
				try {
				httpRequest = (HttpWebRequest)WebRequest.Create(vo.remoteUrl); 
                ValnoniaDebug.Log(httpRequest.Method);
				httpRequest.Method = "HEAD"; 
				vo.totalBytes = httpRequest.GetResponse().ContentLength;   
				httpRequest.GetResponse().Close();  
				httpRequest.Abort();
				} catch (Exception e) {
					if (httpRequest != null) {
						httpRequest.Abort ();
						httpRequest = null;
					}
					ValnoniaDebug.Log("Exception:" + e.ToString());
				}
            }
			
            // A missing local file leaves LoadedBytes unchanged.
            if (File.Exists(vo.localUrl))
            {
                fs = File.Open (vo.localUrl, FileMode.Open);
				vo.LoadedBytes = fs.Length;
                ValnoniaDebug.Log (vo.LoadedBytes + " " + vo.name);
                fs.Close();
                fs.Dispose();
            }
        }
        catch (Exception ex)
        {
			if (httpRequest != null) {
				httpRequest.Abort ();
				httpRequest = null;
			}
            if (fs != null)
            {
                fs.Close();
                fs.Dispose();
                fs = null;
            }
            ValnoniaDebug.Log("Exception:" + ex.ToString());
        }

	}

    /// <summary>
    /// Returns the hash of the local file, or an empty string when the file is missing or hashing
    /// throws.
    /// </summary>
    public static string calaFileMd5(DownloadFileVo vo)
    {
        string result = string.Empty;
        try
        {
            if (File.Exists(vo.localUrl))
            {
                result = DownloadManager.getFileHash(vo.localUrl);
                return result;
            }
        }
        catch (Exception ex)
        {
            ValnoniaDebug.Log("Exception:" + ex.ToString());
        }
        return result;
    }
}

/*
 * Tracks an ad download whose progress and completion come from its inner file download;
 * completion reads false when no file record exists.
 */
using UnityEngine;

public class AdTexture : DownloadVo {
    public string filename;
    public string adUrl;
    public DownloadFileVo ad = new DownloadFileVo();

    public override float Progress
    {
        get
        {
            return ad.Progress;
        }
    }

    public override bool DownloadCompleted
    {
        get
        {
            if (ad != null)
            {
                return ad.DownloadCompleted;
            }
            return false;
        }
    }
}

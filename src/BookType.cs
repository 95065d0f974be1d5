/*
 * Download record for one book type, holding its names and description. Progress and completion
 * come from its tex file, and completion reads false while tex is null.
 */
using UnityEngine;

public class BookType : DownloadVo {
    public string filename;
    public int field;
    public int type;
    public string ch_name;
    public string description;
    public DownloadFileVo tex = new DownloadFileVo();

    public override float Progress {
        get { return tex.Progress; }
    }

    public override bool DownloadCompleted {
        get { return tex != null ? tex.DownloadCompleted : false; }
    }
}

/*
 * Download record for a book kind. Its progress and completion both come from its kind file, and
 * completion reads false while kind is null.
 */
using UnityEngine;

public class BookKind : DownloadVo {
    public string filename;
    public string isOpen;
    public int field;

    public DownloadFileVo kind = new DownloadFileVo();

    public override float Progress {
        get { return kind.Progress; }
    }

    public override bool DownloadCompleted {
        get { return kind != null ? kind.DownloadCompleted : false; }
    }
}

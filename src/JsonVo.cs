/// <summary>
/// Describes a download whose progress and completion come entirely from its single js file record.
/// DownloadCompleted reports false if js has been set to null, while Progress reads js directly.
/// </summary>
public class JsonVo : DownloadVo {

    /* 文件名称 */
    public string filename;

    /* json文件资源 */
    public DownloadFileVo js = new DownloadFileVo();

    public JsonVo() : base() {

    }

    /// <summary>
    /// 下载进度
    /// </summary>
    /// <value>The progress.</value>
    public override float Progress {
        get {
            return js.Progress;
        }
    }

    public override bool DownloadCompleted {
        get {
            // 判断文件是否已经下载完成，进度判断
            if (js != null) return js.DownloadCompleted;
            
            return false;
        }
    }
}

/*
 * A video-category button whose mask and flag follow a VideoPackageDownloadVo; when clicked, it
 * opens a referral panel for its VideoType. While the package loads, Update shrinks the mask. When
 * the download completes, Update hides the mask and adds a downloaded flag once. When there is no
 * download vo, Update changes nothing.
 */
using UnityEngine;


public class MamaVideoTypeButton : MonoBehaviour
{
    public VideoType type;

    public GameObject referralPanel;

    public UISprite downloadMask;
    private bool downloadMaskVisible;

    public GameObject downloadedFalg;
    public GameObject downloadedFalgGameObject;
    private VideoPackageDownloadVo downloadVo;
    // Use this for initialization
    void Start () {
        // The mask starts out visible, so the progress branch does not need to show it again until
        // completion has hidden it.
        downloadMaskVisible = true;        
        downloadMask.gameObject.SetActive(downloadMaskVisible);
    }
	
	// Update is called once per frame
	void Update () {
        if (downloadVo == null && DownloadManager.instance != null 
		   && DownloadManager.instance.ConfigReaded)
        {
            return;
        }

        if(downloadVo != null)
        {
            // While incomplete, the mask covers the part not yet loaded: fillAmount is 1 minus
            // NoIconProgress, so 0.25 progress leaves 0.75 covered.
            if(!downloadVo.DownloadCompleted)
            {
                if (!downloadMaskVisible &&
                    downloadVo.LoadedBytes > 0)
                {
                    downloadMaskVisible = true;
                    downloadMask.gameObject.SetActive(downloadMaskVisible);
                }
                //下载进度
                downloadMask.fillAmount = 1.0f - downloadVo.NoIconProgress;
            }
            else
            {
                if(downloadMaskVisible)
                {
                    downloadMaskVisible = false;
                    downloadMask.gameObject.SetActive(downloadMaskVisible);
                }
                //下载完成添加下载完成的图标
                if(downloadedFalgGameObject == null)
                {
                    // The null check on downloadedFalgGameObject means the flag is added only
                    // once; a value assigned in the Inspector stops it from being added.
                    AddDownloadedFalg();
                }
            }
        }
    }

    private void AddDownloadedFalg()
    {
        if(downloadedFalg != null)
        {
            // The flag is made a child of this button at local offset (-50, -50) with unit scale.
            downloadedFalgGameObject = Instantiate(downloadedFalg);
            downloadedFalgGameObject.transform.parent = transform;

            downloadedFalgGameObject.transform.localPosition = new Vector3(-50, -50);
            downloadedFalgGameObject.transform.localScale = Vector3.one;
        }
    }

    void OnClick()
	{
        if (referralPanel !=null)
		{
            GameObject panel = Instantiate(referralPanel);
            Referral referProperty = panel.GetComponent<Referral>();
            // Tells the new panel it is for videos of this type, then puts it at the UIRoot origin
            // at double scale.
            referProperty.downloadType = DownloadType.Video;
            referProperty.videoType = type;
            UIRoot root = FindObjectOfType<UIRoot>();
			panel.transform.parent = root.transform;
			panel.transform.localPosition = Vector3.zero;
			panel.transform.localScale = new Vector3(2f, 2f, 1f);
        }
	}
}

/*
 * Shows download progress for an asset update. START_UPDATE_ASSET opens the panel and fetches the
 * total size once. After that, Update asks LoadingManager for the loaded bytes every frame and
 * shows the ratio on the slider and both sizes in megabytes. CLOSE_UPDATE_ASSET hides the panel
 * and stops the polling.
 */
using UnityEngine;

public class UpdateView : MonoBehaviour
{

    private LoadingVo vo;

    public UILabel m_UILabel;

    public UISlider m_UISlider;

    /// <summary>
    /// 整个下载资源的大小
    /// </summary>
    public UILabel size;

    public GameObject panel_loading;

    private float allAseetSize = 0;

    private bool isUpdate = false;

    private bool isLoad = false;

    void Awake()
    {
        vo = LoadingManager.Instance.Vo;

        EventListener.registerEvent("START_UPDATE_ASSET", StartUpdateAsset);

        EventListener.registerEvent("CLOSE_UPDATE_ASSET", CloseUpdateAsset);
    }

    void OnDestroy()
    {

        EventListener.deleteEvent("START_UPDATE_ASSET", StartUpdateAsset);

        EventListener.deleteEvent("CLOSE_UPDATE_ASSET",CloseUpdateAsset);
    }

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {

        if (isUpdate)
        {

            //下载的大小
            float loadData = LoadingManager.Instance.SizeOfLoadUpdateAsset();


            float value;

            // The guard keeps the slider at 0 while the total is still zero instead of dividing by
            // it.
            if (allAseetSize > 0)
            {
                value = loadData / allAseetSize;
            }
            else
            {
                value = 0;
            }


            m_UISlider.value = value;

            // With 5,242,880 of 10,485,760 bytes loaded, the slider reads 0.5 and the label reads
            // "5M/10M".
            size.text = LoadingManager.Instance.ConversionMB(loadData) + "M/" + LoadingManager.Instance.ConversionMB(allAseetSize) + "M";
        }


        if (isLoad)
        {
            m_UISlider.value = vo.LoadProgress;
           
        }
	}


    

    public void StartUpdateAsset(object data)
    {   

        m_UILabel.text = "正在下载和更新资源......";

        panel_loading.SetActive(true);

        // Read once per update run, so the total reflects whatever changUI held when
        // StartUpdateAsset dispatched the event.
        allAseetSize = LoadingManager.Instance.SizeOfAllUpdateAsset();

        ValnoniaDebug.Log(" 总共要更新的资源大小有 ：" + allAseetSize);

        isUpdate = true;
    }

    public void CloseUpdateAsset(object data)
    {
        
        m_UILabel.text = string.Empty;

        allAseetSize = 0;

        isUpdate = false;

        panel_loading.SetActive(false);
    }


    
}

/*
 * Shows the shared loading panel for scene and configuration loads and spawns prompt popups, all
 * driven by EventListener events. It survives scene changes through DontDestroyOnLoad, registers
 * its handlers in Awake and removes them in OnDestroy. While a scene load is running, Update
 * copies LoadingManager's LoadProgress onto the slider each frame.
 */
using UnityEngine;

public class LoadingView : MonoBehaviour
{
    public UILabel m_UILabel;

    public UISlider m_UISlider;

    public GameObject panel_loading;

    private float allAseetSize = 0;

    private LoadingVo vo;

    private bool isUpdate = false;

    private bool isLoad = false;

    void Awake()
    {
        //当该节点加载的时候，不进行销毁
        DontDestroyOnLoad(this.gameObject);
        // Keeps the same LoadingVo instance that LoadingManager writes progress into.
        vo = LoadingManager.Instance.Vo;

        ValnoniaDebug.Log(50,"www", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

        EventListener.registerEvent("START_LOAD_CONFIG",StartLoadCongfig);

        EventListener.registerEvent("CLOSE_LOAD_CONFIG", CloseLoadCongfig);

        EventListener.registerEvent("START_LOAD_SENCE", StartLoadSence);

        // This name must exactly match the string that LoadingManager.CloseLoadSence dispatches.
        EventListener.registerEvent("CLOSE_LOAD_SENVE", CloseLoadSence);


        EventListener.registerEvent("GAME_PROMPT",SetPrompt);
    }


    void SetPrompt(object data)
    {

        // Prompts are not shown in the StartSence scene.
        if ("StartSence" != UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)
        {
            GameObject prompt = Instantiate(Resources.Load("Prompt")) as GameObject;


            prompt.name = "Prompt";

            UILabel[] temp = prompt.GetComponentsInChildren<UILabel>();

            // The Prompt prefab needs at least one UILabel, and the first one found receives
            // PromptManager's text. A UIRoot must exist in the scene to parent the prompt.
            temp[0].text = PromptManager.Instance.Vo.Prompt;

            UIRoot root = FindObjectOfType<UIRoot>();

            prompt.transform.parent = root.transform;

            prompt.transform.localScale = Vector3.one;

            prompt.transform.localPosition = Vector3.zero;
        }

        
    }

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (isLoad)
        {
            m_UISlider.value = vo.LoadProgress;
           
        }
	}

    void OnDestroy()
    {
        EventListener.deleteEvent("START_LOAD_CONFIG", StartLoadCongfig);

        EventListener.deleteEvent("CLOSE_LOAD_CONFIG", CloseLoadCongfig);

        EventListener.deleteEvent("START_LOAD_SENCE", StartLoadSence);

        EventListener.deleteEvent("CLOSE_LOAD_SENVE", CloseLoadSence);


        EventListener.deleteEvent("GAME_PROMPT", SetPrompt);
    }

    public void StartLoadSence(object data)
    {
        panel_loading.SetActive(true);

        // Turns on the per-frame slider update; CloseLoadSence turns it off.
        isLoad = true;

        m_UILabel.text = "正在载入场景.......";
    }

    public void CloseLoadSence(object data)
    {
        isLoad = false;

        m_UILabel.text = string.Empty;

        panel_loading.SetActive(false);
    }

    
    public void StartLoadCongfig(object date)
    {
        panel_loading.SetActive(true);

        m_UILabel.text = "正在加载配置......";


        // Configuration loading shows a full bar instead of tracking progress.
        m_UISlider.value = 1.0f;
    }

    public void CloseLoadCongfig(object data)
    {
        m_UILabel.text = string.Empty;

        m_UISlider.value = 1.0f;

        panel_loading.SetActive(false);
    }
}

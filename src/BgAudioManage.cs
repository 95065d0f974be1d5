/*
 * Keeps one persistent background-music object across scenes and applies the audio settings to it.
 * The first instance becomes the static instance, reads the setting values and reapplies them
 * whenever either audio-setting event fires, while later copies destroy themselves. With all audio
 * on, UI sound volume is 1 and background music plays only in "StartSence"; with all audio off,
 * the music stops and UI volume is 0.
 */
using UnityEngine;
/// <summary>
/// 背景音乐
/// </summary>
public class BgAudioManage : MonoBehaviour {
    public static BgAudioManage instance;
    public AudioSource m_bgAudio;//背景音乐
    private SettingVo vo;
    private int bgAudioState = 1;
    private int allAudioState = 1;

    void Awake()
    {
        ValnoniaDebug.Log("downloadManager awake");
        ValnoniaDebug.EnableDebug = true;
        m_bgAudio.Play();
        // Copies created when a scene holding this object loads again are removed here, before
        // they can register events or overwrite instance.
        if (instance != null)
        {
            ValnoniaDebug.Log("destroy downloadManager before");
            Destroy(this.gameObject);
            ValnoniaDebug.Log("destroy downloadManager after");
            return;
        }
        else if(Application.loadedLevelName == "ARGame")
        {
            m_bgAudio.enabled = false;
        }
        instance = this;
       
        SettingManager.Instance.InitSetting();
        vo = SettingManager.Instance.Vo;
        SetBgAudio(new object());
        EventListener.registerEvent("SETTING_AUDIO_BG", SetBgAudio);
        EventListener.registerEvent("SETTING_ADUIO_ALL", SetBgAudio);

    }

    void Start()
    {
       
        DontDestroyOnLoad(this.gameObject);
    }
	void Update () {
	
	}
    public void SetBgAudio(object data)
    {
        ValnoniaDebug.Log("downloadManager SetBgAudio");
        ValnoniaDebug.Log(vo.AudioBg + " 背景音乐：全部音乐 " + vo.AudioAll+ " vo.AudioBg " + vo.AudioBg);
        if (vo.AudioAll)
        {
            NGUITools.soundVolume = 1;
            if (vo.AudioBg)
            {
                if (Application.loadedLevelName != "StartSence")
                {
                    if(m_bgAudio != null)
                    ValnoniaDebug.Log("downloadmanager ArGame");
                    m_bgAudio.enabled = false;
                }else if (m_bgAudio != null)
                {
                    m_bgAudio.enabled = true;
                }
            }
            else if (m_bgAudio != null)
            {
                m_bgAudio.enabled = false;
            }
        }else
        {
            if (m_bgAudio != null)
            {
                m_bgAudio.enabled = false;
            }
            NGUITools.soundVolume = 0;
        }
        
    }
}

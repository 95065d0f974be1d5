/*
 * UI root that keeps a single live instance. The first copy claims Instance, starts the default
 * music, finds its mask collider and login child, and activates Main's children. Any later copy
 * still activates Main's children and then destroys its own object. It also offers background
 * music control, blocking of all UI input through the mask collider, auto-login, and delayed
 * callbacks run as coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.Events;

public class GlobalUIManager : BaseUIManager
{
    public static GlobalUIManager Instance;
    public int levelIndex = 0;
    public AudioClip bgClip;
    //背景音乐的实例对象
    GameObject bgMusic;
    //背景块
    Collider Col;
    //登陆界面
    GameObject Login;
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            PlayBgMusic(bgClip);
            Col = this.transform.Find("MaskCollider").GetComponent<BoxCollider>();
            Login = this.transform.Find("_UserLogin").gameObject;
            m_Start();
            base.m_Start();
        }else
        {
            m_Start();
            GameObject.Destroy(this.gameObject);
        }
      
       
    }
	
    public override void m_Start()
    {
        // Throws if no object named Main is in the scene.
        Transform t1 = GameObject.Find("Main").transform;
        for (int i = 0; i < t1.childCount; i++)
        {
            t1.GetChild(i).gameObject.SetActive(true);
        }
    }
    #region 背景音乐播放方法
    //播放默认的音乐
    public void PlayBgMusic()
    {
        PlayBgMusic(bgClip);
    }
    //播放技能音乐
    public void PlayBgMusic(AudioClip clip)
    {
        // The music object is built from the bgMusicObj prefab on first use and parented here.
        if (bgMusic == null)
        {
            bgMusic = GameObject.Instantiate(Resources.Load<GameObject>("bgMusicObj"));        //播放的音效实例对象
            bgMusic.transform.parent = this.transform;
            bgMusic.transform.localPosition = Vector3.zero;
        }
        AudioSource ab = bgMusic.GetComponent<AudioSource>();  //获取播放音乐的组件
        // Passing the clip that is already set restarts it only if it has stopped, so repeated
        // calls do not rewind the track.
        if (ab.clip != clip)
        {
            ab.clip = clip;
            ab.Play();                              //播放组件的音乐
        }
        else if (!ab.isPlaying)
        {
            ab.Play();                              //播放组件的音乐
        }
    }

    //停音乐播放
    public void StopBgMusic()
    {
        // Relies on bgMusic having been created, which PlayBgMusic does in Awake for the first
        // instance.
        AudioSource ab = bgMusic.GetComponent<AudioSource>();  //获取播放音乐的组件
        ab.Stop();
    }

    #endregion

    /// <summary>
    /// 自动登陆
    /// </summary>
    public void AutoLogin()
    {
        AccountView mAccountView = Login.GetComponent<AccountView>();
        mAccountView.autoRegister();
    }

    #region 控制UI交互状态
    /// <summary>
    /// 激活所有的UI交互
    /// </summary>
    public void ActiveAllUICollider()
    {
        // Col is the mask collider: enabling it blocks input and disabling it lets input through,
        // hence the inverted names.
        Col.enabled = false;
    }
    /// <summary>
    /// 关闭所有的UI交互
    /// </summary>
    public void NotActveAllUICollider()
    {
        Col.enabled = true;
    }
    #endregion

    #region 延迟执行方法
    public void StartIEMethod(float delay, UnityAction call)
    {
        StartCoroutine(IECall(delay, call));
    }

    IEnumerator IECall(float delay, UnityAction call)
    {
        // Negative delays are clamped to 0, and a null call waits and then does nothing.
        var t = Mathf.Max(0, delay);
        yield return new WaitForSeconds(t);
        if (call != null)
            call.Invoke();
    }
    #endregion
}

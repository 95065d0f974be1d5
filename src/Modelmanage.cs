/*
 * Loads one card's 3D model at a time from a downloaded asset bundle and plays the sounds that
 * come with it. Start registers event handlers that route load, destroy and playback requests into
 * LoadModel, DestroyModel and the Play methods. LoadModel starts the LoadResrouceOfModel
 * coroutine, which reads the bundle with WWW, fills the clip fields through
 * LoadAudioClipFromBundle, instantiates the prefab, tags its hierarchy and attaches behaviour by
 * card type. Loading and teardown share the flags m_bbundle, m_binited, m_startcourte and
 * m_isDestroying: a new load is refused while m_bbundle is set, and DestroyModel does nothing
 * while the coroutine runs. GameManage's current show number is set when a load begins and reset
 * on every failure path and on destroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Modelmanage : MonoBehaviour
{
    /// <summary>
    /// Minimum gap in seconds between load starts, measured from the time stored by SetTime.
    /// </summary>
    public float m_perTime = 2;
    /// <summary>
    /// Set in Awake, so it refers to the last instance awakened; SimpleManage reaches LoadModel
    /// through it.
    /// </summary>
    public static Modelmanage instance;

	public ParticleSystem m_particle;
	public AudioSource m_particlesource;			        // 粒子声音组件

	public AudioSource m_audio;					            // audiosource of model
	public AudioSource m_AudioSourceOfShout;                // 叫声的audiouource


    public bool ViewModel = false;				            // 是否是模型
	public GameObject quad;								    // quad

	//  声音部分
	private AudioClip[] m_audioclipOfModel;
    private AudioClip m_AudioOfBaike;
    /// <summary>
    /// Shout clips, indexed by the num passed to PlayShout; the list is only cleared in
    /// DestroyModel.
    /// </summary>
    private List<AudioClip> m_AudioOfAction;
	//  声音部分

	// AB包部分
	private AssetBundle bundle;
	/// <summary>
	/// True while LoadResrouceOfModel runs; DestroyModel is skipped while it is set, so a destroy
	/// must come after the load ends.
	/// </summary>
	private bool m_startcourte;
	/// <summary>
	/// Keeps DestroyModel from running its teardown twice at the same time.
	/// </summary>
	private bool m_isDestroying;

	/// <summary>
	/// Time.time at the last load start.
	/// </summary>
	private float m_curTime;

    //  对象部分
    private GameObject m_obj;   //  模型创建出的对象
    /// <summary>
    /// Set once the prefab is instantiated; a running load with this set only resets the show
    /// number.
    /// </summary>
    private bool m_binited;     //  创建出对象之后

	// AB包部分
	private bool m_bbundle;		// 创建AB包之后
    
    /// <summary>
    /// Receives a GyroController for type-6 paint cards when GameManage allows camera control.
    /// </summary>
    public GameObject mArCamera;

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start()
	{
		// 订阅事件 
		EventListener.registerEvent ("RESOURCE_INIT_LOAD", OnLoadModel);
		EventListener.registerEvent ("RESOURCE_DESTROY", OnDestroyModel);
		EventListener.registerEvent ("RESOURCE_PLAY_ISCHINESE", OnPlayChineseOrEnglish);
		EventListener.registerEvent ("RESOURCE_PLAY_SHOUT", OnShoutWithAnimator);
		EventListener.registerEvent ("RESOURCE_PLAY_BAIKE", OnPlayBaike);

        // Both slots start null; LoadAudioClipFromBundle writes them on each load with audio.
        m_audioclipOfModel = new AudioClip[2];

        m_AudioOfAction = new List<AudioClip>();

        m_AudioSourceOfShout.volume = 0.5f;
	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnDestroy()
	{
		// Removes the same method groups that Start registered, one for one.
		EventListener.deleteEvent("RESOURCE_INIT_LOAD", OnLoadModel);
		EventListener.deleteEvent("RESOURCE_DESTROY", OnDestroyModel);
		EventListener.deleteEvent("RESOURCE_PLAY_ISCHINESE", OnPlayChineseOrEnglish);
		EventListener.deleteEvent("RESOURCE_PLAY_SHOUT", OnShoutWithAnimator);
		EventListener.deleteEvent("RESOURCE_PLAY_BAIKE", OnPlayBaike);
	}

    /// <summary>
    /// Called just before each download, so GetAvaliable throttles the next LoadModel from this
    /// moment.
    /// </summary>
    public void SetTime()
    {
        m_curTime = Time.time;
    }

    /// <summary>
    /// Worked example with m_perTime 2: after SetTime at t=10, this returns false until Time.time
    /// passes 12. m_curTime starts at 0, so the first load needs Time.time above m_perTime.
    /// </summary>
    public bool GetAvaliable()
    {
        float t = Time.time;
        if (t - m_curTime > m_perTime)
        {
            return true;
        }
        return false;
    }

	/// <summary>
	/// The whole load runs as one coroutine so the WWW read, clip loading and timed narration delay
	/// can yield across frames. m_startcourte stays true until the final line, which is how
	/// DestroyModel knows to wait.
	/// </summary>
	IEnumerator LoadResrouceOfModel(ShowObject so)
	{
		// When a model already exists, no load happens and the else branch only resets the show
		// number.
		if (!m_binited)
		{
			m_startcourte = true;
			//	设置 显示的编号
			GameManage.instance.SetCurrentShowNum(so.num);
			//	创建bundle
			m_bbundle = true;

			    // Time.time is sampled here and again after the assets load; the elapsed time
			    // between the two samples sets the narration delay.
			    float TTimedelt1 = Time.time;
                string path = string.Empty;
                // Restarts the throttle window before the download begins.
                SetTime();
                path = so.localPath;
                ValnoniaDebug.Log("model: " + path);
                WWW www = new WWW(path);
                yield return www;
                if (www.error != null)
                {
                    m_bbundle = false;
                    GameManage.instance.ReSetCurrentShowNum();
                    ValnoniaDebug.Log(www.error);
                    m_startcourte = false;
                    www.Dispose();
                    yield return null;
                }
                else
                {
                    ValnoniaDebug.Log("***********************start to load");
                    {
                        //粒子的声音
                        if (m_particlesource != null)
                        {
                            m_particlesource.Play();
                        }

                        //  粒子
                        if (m_particle != null)
                        {
                            m_particle.Play();
                        }
                    }
                    m_bbundle = true;
                    bundle = www.assetBundle;

                    // Logs every asset name in the bundle, which is useful when the prefab lookup
                    // by name below fails.
                    for (int i = 0; i < bundle.GetAllAssetNames().Length; i++)
                    {
                        ValnoniaDebug.Log(bundle.GetAllAssetNames()[i]);
                    }
                    ValnoniaDebug.Log(so.name);
                    Object obj = null;
                    // The prefab is looked up as the card name plus the suffix "55"; the audio
                    // assets use the same base with longer suffixes.
                    obj = bundle.LoadAsset(so.name + "55");
                    if (obj != null)
                    {
                        // Clips are loaded before instantiation, so the narration choice after the
                        // delay can read them.
                        if (so.isaudio)
                        {
                            yield return StartCoroutine(LoadAudioClipFromBundle(bundle, so));
                        }
                        float TTimedelt2 = Time.time;
                        ValnoniaDebug.Log("t2" + TTimedelt2);
                        float tmptime = 0;
                        // Worked example: samples of 10.0 and 10.4 differ by 0.4; if so.ctime is 1,
                        // tmptime is 1 − 0.4 = 0.6 s of waiting before narration.
                        // Otherwise tmptime stays 0.
                        if ((TTimedelt2 - TTimedelt1) < so.ctime)
                        {
                            tmptime = so.ctime - (TTimedelt2 - TTimedelt1);
                        }
                        // Only a GameObject asset is instantiated; any other asset type just
                        // resets the show number.
                        if (obj.GetType() == typeof(GameObject))
                        {
                            // Yielding the new object waits one frame before it is configured.
                            yield return m_obj = (GameObject)GameObject.Instantiate(obj);
                            m_binited = true;
                            m_obj.SetActive(true);
                            m_obj.transform.position = new Vector3(0, 0, 0);
                            {//  模型上的控制
                                if (m_obj != null)
                                {
                                    // The root, its children and its grandchildren are tagged
                                    // "animation", because ParticlesAttribution only reacts to
                                    // raycast hits on colliders with that tag. Deeper descendants
                                    // keep their own tags.
                                    m_obj.tag = "animation";
                                    int count = m_obj.transform.childCount;
                                    for (int i = 0; i < count; i++)
                                    {
                                        m_obj.transform.GetChild(i).tag = "animation";
                                        int tmpcount = m_obj.transform.GetChild(i).childCount;
                                        for (int j = 0; j < tmpcount; j++)
                                        {
                                            GameObject tmp = m_obj.transform.GetChild(i).GetChild(j).gameObject;
                                            if (tmp != null)
                                            {
                                                tmp.tag = "animation";
                                                SkinnedMeshRenderer tmpr = tmp.GetComponent<SkinnedMeshRenderer>();
                                                if (tmpr != null)
                                                {
                                                    tmpr.updateWhenOffscreen = true; //当物体不渲染的时候也要骨骼动画
                                                }
                                            }
                                        }
                                    }
                                    // Removes any animationAction built into the prefab, so only
                                    // card type 1 ends up with one (added in the switch below).
                                    animationAction act = m_obj.GetComponent<animationAction>();
                                    Destroy(act);
                                    // translateObj is added unless ViewModel is set; card type 7
                                    // removes it again below.
                                    if (!this.ViewModel)
                                    {
                                        translateObj tran = m_obj.GetComponent<translateObj>();
                                        if (m_obj != null && tran == null)
                                        {
                                            m_obj.AddComponent<translateObj>();
                                        }
                                    }

                                }
                            }
                            // Card type picks the extra behaviour: 1 adds animationAction, 3 adds
                            // animationAndAudio, 4 adds ParticlesAttribution, 6 sets up painting
                            // and 7 removes translateObj. Types 0, 2 and any unlisted value add
                            // nothing.
                            switch (so.cardtype)
                            {
                                case 0:
                                    break;
                                case 1:
                                    animationAction act = m_obj.AddComponent<animationAction>();
                                    break;
                                case 2:
                                    break;
                                case 3:
                                    m_obj.AddComponent<animationAndAudio>();
                                    break;
                                case 4:
                                    ParticlesAttribution attr = m_obj.AddComponent<ParticlesAttribution>();
                                    break;
                                case 6:
                                    {
                                        //赋予涂鸦管理
                                        if (m_obj.GetComponent<ARPaintModel>() == null && so.name.IndexOf("d3_") == 0)
                                        {
                                            ARPaintModel arpm = m_obj.AddComponent<ARPaintModel>();
                                            arpm.Description = so.description;
                                            EventListener.dispatchEvent("HUAKUANG_ACTIVE", new object());
                                            if (GameManage.instance.isControlCamera == true)
                                            {
                                                GyroController cameraComponent = mArCamera.GetComponent<GyroController>();
                                                if (cameraComponent == null)
                                                {
                                                    mArCamera.gameObject.AddComponent<GyroController>();
                                                }
                                            }
                                        }

                                        //  设置贴图
                                        MyGetTexture mgt = m_obj.GetComponentInChildren<MyGetTexture>();
                                        if (mgt != null)
                                        {
                                            // Waits until this frame has finished rendering before
                                            // mgt.GetTexture runs.
                                            yield return new WaitForEndOfFrame();
                                            mgt.GetTexture();
                                        }
                                    }
                                    break;
                                case 7:
                                    {
                                        //删除translateObj脚本
                                        translateObj tranObj = m_obj.GetComponent<translateObj>();
                                        Destroy(tranObj);
                                        break;
                                    }
                            }
                            // 模型时延后播放 
                            yield return new WaitForSeconds(tmptime);
                            // The narration choice: a non-Chinese card prefers slot 0 and falls
                            // back to slot 1, and a Chinese card prefers slot 1 and falls back to
                            // slot 0. The clip is assigned only if its data is fully loaded;
                            // otherwise m_audio keeps its current clip, which DestroyModel leaves
                            // null.
                            if (so.isaudio) //  模型播放声音
                            {
                                if (!so.ischinese)
                                {
                                    if (m_audioclipOfModel[0] != null)
                                    {
                                        if (m_audio != null && m_audioclipOfModel[0].loadState == AudioDataLoadState.Loaded)
                                            m_audio.clip = m_audioclipOfModel[0];
                                    }
                                    else if (m_audioclipOfModel[1] != null)
                                    {
                                        if (m_audio != null && m_audioclipOfModel[1].loadState == AudioDataLoadState.Loaded)
                                            m_audio.clip = m_audioclipOfModel[1];
                                    }
                                }
                                else if (m_audioclipOfModel[1] != null)
                                {
                                    if (m_audio != null && m_audioclipOfModel[1].loadState == AudioDataLoadState.Loaded)
                                        m_audio.clip = m_audioclipOfModel[1];
                                }
                                else if (m_audioclipOfModel[0] != null)
                                {
                                    if (m_audio != null && m_audioclipOfModel[0].loadState == AudioDataLoadState.Loaded)
                                        m_audio.clip = m_audioclipOfModel[0];
                                }

                                // Play is called even when no clip was assigned above.
                                if (m_audio != null)
                                    m_audio.Play();
                            }

                            // Unload(false) drops the bundle but keeps the instantiated model and
                            // the clips already loaded from it.
                            if (bundle != null)
                                bundle.Unload(false);
                        }
                        else
                        {
                            GameManage.instance.ReSetCurrentShowNum();
                        }

                    }
                    else  //  情况一 ： 模型加载失败
                    {
                        //  修改状态
                        GameManage.instance.ReSetCurrentShowNum();
                    }

                    www.Dispose();
                }
            }
        else    //   情况二 ：  未处于该状态中
        {
            GameManage.instance.ReSetCurrentShowNum();
        }


		// Reached on every path, so DestroyModel becomes allowed again once the coroutine ends.
		m_startcourte = false;
	}

	/// <summary>
	/// Looks up narration, encyclopedia and shout clips by name suffix. A missing asset sets its
	/// slot to null, so clips from an earlier card never carry over into the narration or
	/// encyclopedia slots.
	/// </summary>
	IEnumerator LoadAudioClipFromBundle(AssetBundle mbundle, ShowObject so)
	{
        Object audio = null;
        Object audio2 = null;
        Object audio3 = null;

        audio = (bundle.LoadAsset(so.name + "55_audio_en") as AudioClip);
        if (audio != null)
        {
            m_audioclipOfModel[0] = audio as AudioClip;
            // The 0.2 s wait only affects the load-state log line; the clip is stored whether or
            // not it is loaded.
            yield return new WaitForSeconds(0.2f);
            ValnoniaDebug.Log("状态 ：" + m_audioclipOfModel[0].loadState);
            if (m_audioclipOfModel[0].loadState == AudioDataLoadState.Loaded)
            {
                ValnoniaDebug.Log(audio.name + " 加载完成");
            }
            else
            {
                ValnoniaDebug.Log("no audio en 1");
            }
        }
        else
        {
            ValnoniaDebug.Log("no audio en 2");
            m_audioclipOfModel[0] = null;
        }

        audio2 = (bundle.LoadAsset(so.name + "55_audio") as AudioClip);
        if (audio2 != null)
        {
            m_audioclipOfModel[1] = audio2 as AudioClip;
            if (m_audioclipOfModel[1].loadState == AudioDataLoadState.Loaded)
            {
                ValnoniaDebug.Log(audio2.name + " 加载完成");
            }
            else
            {
                ValnoniaDebug.Log("no audio 1");
            }
        }
        else
        {
            ValnoniaDebug.Log("no audio 2");
            m_audioclipOfModel[1] = null;
        }

        audio3 = (bundle.LoadAsset(so.name + "55_audio_baike") as AudioClip);
        if (audio3 != null)
        {
            AudioClip audioclip = null;
            audioclip = (audio3 as AudioClip);
            // The encyclopedia clip is stored in both branches; PlayBaike does not check its load
            // state.
            if (audioclip.loadState == AudioDataLoadState.Loaded)
            {
                m_AudioOfBaike = audioclip;
                ValnoniaDebug.Log(audio3.name + " 加载完成");
            }
            else
            {
                m_AudioOfBaike = audioclip;
            }
        }
        else
        {
            m_AudioOfBaike = null;
        }

        ValnoniaDebug.Log("声音数量 ： "+ so.count);
        // Shout clips are numbered from 0 to so.count − 1. Missing ones are skipped, so later
        // clips shift down. Example: with count 3 and shout1 missing, the list is [shout0,
        // shout2], and num 1 plays shout2.
        for (int t = 0; t < so.count; t++)
        {
            Object audio4 = null;
            audio4 = (bundle.LoadAsset(so.name + "55_audio_shout" + t.ToString()) as AudioClip);
            ValnoniaDebug.Log(100, "7",so.name);
            // Yields one frame per shout index, spreading the lookups across frames.
            yield return null;
            if (audio4 != null)
            {
                ValnoniaDebug.Log("存在这个叫声文件 " + so.name + "55_audio_shout" + t.ToString());
                AudioClip audioclip = null;
                audioclip = audio4 as AudioClip;
                m_AudioOfAction.Add(audioclip);
            }
            else
            {
                ValnoniaDebug.Log("不存在这个叫声！！" + so.name + "55_audio_shout" + t.ToString());
            }

            // With sound type 3, a narration clip is appended after each shout index. Example:
            // count 2 with both shouts present gives shout0, narration, shout1, narration. A null
            // narration slot adds a null entry.
            if (so.soundype == 3)
            {
                if (!so.ischinese)
                {
                    m_AudioOfAction.Add(m_audioclipOfModel[0]);
                }
                else
                {
                    m_AudioOfAction.Add(m_audioclipOfModel[1]);
                }
            }
        }
    }


    //		叫声
    public void PlayShout(int num, bool bplay)
    {
        ValnoniaDebug.Log("开始播放声音" + num);
        if (m_AudioSourceOfShout != null)
        {
            m_AudioSourceOfShout.Stop();
            ValnoniaDebug.Log("声音数量  :shout :" + m_AudioOfAction.Count);
            if (num >= 0 && num < m_AudioOfAction.Count)
            {
                if (bplay && m_AudioOfAction[num] != null)
                {
                    ValnoniaDebug.Log("开始叫声" + m_AudioOfAction[num].name);
                    m_AudioSourceOfShout.clip = m_AudioOfAction[num];
                    m_AudioSourceOfShout.Play();
                }
                else
                {
                    if (m_AudioSourceOfShout.isPlaying)
                    {
                        this.m_AudioSourceOfShout.Stop();
                    }
                }
            }
        }
    }
    //  //    叫声 播放百科
    public void PlayBaike(bool bplay)
    {
        ValnoniaDebug.Log("play baike");
        if (m_audio != null && m_AudioOfBaike != null)
        {
            ValnoniaDebug.Log(m_AudioOfBaike.name);
            if (bplay)
            {
                m_audio.clip = m_AudioOfBaike;
                m_audio.Play();
            }
            else
            {
                m_audio.Stop();
            }
        }
    }

    //  叫声  播放中文或英文
    public void PlayChineseOrEnglish(bool benglish)
    {
        ValnoniaDebug.Log("play benglish " + benglish);
        if (benglish)
        {
            if (m_audio != null && m_audioclipOfModel[0] != null)
            {
                ValnoniaDebug.Log(m_audioclipOfModel[0].name);
                m_audio.clip = m_audioclipOfModel[0];
            }
        }
        else
        {
            if (m_audio != null && m_audioclipOfModel[1] != null)
            {
                ValnoniaDebug.Log(m_audioclipOfModel[1].name);
                m_audio.clip = m_audioclipOfModel[1];
            }
        }
        if (m_audio != null)
        {
            m_audio.Play();
        }
    }



	// 播放叫声
	private void OnShoutWithAnimator(object data)
    {
        // The payload must be a boxed ShoutOBJ, for example the one ParticlesAttribution sends
        // with num 0.
        ShoutOBJ obj = (ShoutOBJ)data;
        PlayShout(obj.num, obj.bplay);
    }

	private void OnPlayChineseOrEnglish(object data)
    {
        // The bool is passed through as PlayChineseOrEnglish's benglish argument, so true selects
        // slot 0.
        bool bchinese = (bool)data;
        PlayChineseOrEnglish(bchinese);
    }

	private void OnPlayBaike(object data)
    {
        bool bchinese = (bool)data;
        PlayBaike(bchinese);
    }

	private void OnLoadModel(object data)
	{
        // The payload is the ShowObject describing the card to load.
        ShowObject so = (ShowObject)data;
        ValnoniaDebug.Log(" so "+so.name);
        LoadModel(so);
	}

	private void OnDestroyModel(object data)
	{
		DestroyModel();
	}

	// 加载模型
	public void LoadModel(ShowObject so)
    {
        if (m_bbundle)
        {
            return;
        }
        if (!GetAvaliable())
        {
            return;
        }
        ValnoniaDebug.Log("start load model");
        // Started by method name, with the ShowObject as its single argument.
        StartCoroutine("LoadResrouceOfModel", so);
    }

    public bool GetInitedBunddle()
    {
        return m_bbundle;
    }

    public bool GetInitedModel()
    {
        return m_binited;
    }

    /// <summary>
    /// Skipped entirely while a load or another teardown runs, so a destroy sent mid-load is lost.
    /// </summary>
    public void DestroyModel()
    {
        if (!m_isDestroying && !m_startcourte)
        {
            // Destroy takes effect at the end of the frame, so the model is first moved far away
            // to hide it right away.
            if (m_obj != null)
                m_obj.transform.position = new Vector3(1000, 1000, 1000);
            m_isDestroying = true;

            GameManage.instance.ReSetCurrentShowNum();

            // Unload(true) also releases assets loaded from the bundle, when it is still held.
            if (m_bbundle && bundle != null)
                bundle.Unload(true);

            if (m_obj != null)
            {
                Destroy(m_obj);
                m_obj = null;
            }

            //      粒子

            if (m_particlesource != null)                         //      声音部分
            {
                m_particlesource.Stop();
            }
            if (m_particle != null)
            {
                m_particle.Stop();
            }

            //      叫声

            if (m_AudioSourceOfShout != null)                       //      播放叫声得控制
            {
                m_AudioSourceOfShout.Stop();
                m_AudioSourceOfShout.clip = null;

                // The shout list is cleared only inside this null check on the shout source.
                m_AudioOfAction.Clear();
            }

            //      播放声音

            if (m_audio != null)
            {
                m_audio.Stop();
                m_audio.clip = null;
            }

            // Frees clips and other assets that lost their last reference when the model and clips
            // were released above.
            Resources.UnloadUnusedAssets();
            m_binited = false;
            // Clearing m_bbundle is what allows the next LoadModel.
            m_bbundle = false;
            m_isDestroying = false;
        }

    }

}

/*
 * Plays the feedback effects and sounds for answer hits, coins, rewards, props and speed. m_Start
 * subscribes handlers on GameFacade's event bus and builds one AnsEffect per prefab from
 * Resources, so it must run before any of those events fire. The hitboxevent handler, Play,
 * branches on the kind of hit. A hit gets a colour chosen from GameFacade.PropState, plus either a
 * prop effect or a speed rating. A miss gets the punish effect. Sounds come from two pools of
 * three AudioSources, and each request takes the first idle source.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using UnityEngine.UI;
using DG.Tweening;
using cn.bmob.api;
using cn.bmob.io;
using cn.bmob.http;
using cn.bmob.tools;
using iBoxDB.LocalServer;
using MobaCommon;

public class AnsEffectManager : UIBase
{

    public AudioClip rightclip;
    public AudioClip erroclip;
    public AudioClip jinbiclip;


    /// <summary>
    ///ansroot上的位置 
    /// </summary>
    public GameObject[] PPos;//道具位置

    /// <summary>
    /// 答案点击背景特效
    /// </summary>
    private AnsEffect erroeffect;

    private AnsEffect normalffect;
    private AnsEffect redeffect;
    private AnsEffect yelloweffect;
    private AnsEffect laneffect;//爆点蓝
    private AnsEffect hongeffect;//爆点红
    private AnsEffect huangeffect;//爆点黄
    private AnsEffect rewardeffect;//金币增加特效

    private AnsEffect addcoinseffect;//上飘金币
    private AnsEffect punisheffect;//惩罚特效

    /// <summary>
    /// 金币特效
    /// </summary>
    private AnsEffect jinbieffect;
    private Transform jinbiTransp;//金币特效位置


    /// <summary>
    /// 飞行道具效果
    /// </summary>
    private AnsEffect propflylveffect;//绿色飞行效果
    private AnsEffect propflyhuangeffect;//黄色飞行效果
    private AnsEffect propflylaneffect;//蓝色飞行效果

    /// <summary>
    /// 加速特效
    /// </summary>
    private AnsEffect proptimeeffect;
    private Transform timeTPos;//时间补充特效的位置
    private AnsEffect kuaieffect;//快
    private AnsEffect sheneffect;//神
    private AnsEffect guangeffect;//光
    private AnsEffect autoneffect;
    /// <summary>
    /// 道具特效
    /// </summary>
    Dictionary<int, PropEffect> peffect;

    /// <summary>
    /// Time.time of the last hit rated by PlayATimeEff. It starts at zero, so the first rated hit
    /// is measured from game start.
    /// </summary>
    private float timer;//判断答案点击速度

    /// <summary>
    /// 金币音效
    /// </summary>
    private List<AudioSource> jinbiaudios;

    /// <summary>
    /// Shared by right and wrong hit sounds; PlayHitAudio sets the clip each time before playing.
    /// </summary>
    private List<AudioSource> hitaudios;

    /// <summary>
    /// 能量管理器
    /// </summary>
    EnergyPower EP;


    public override void m_Start()
    {
        EP = GameObject.FindObjectOfType<EnergyPower>();
        // Play is registered through registerEvents and takes an object array, while the other
        // handlers each take a single object.
        GameFacade.Instance.registerEvents("hitboxevent", Play);
        GameFacade.Instance.registerEvent("AddCoinsEvent", PlayJinbi);
        GameFacade.Instance.registerEvent("AutoAnsEff", PlayAutoEff);
        GameFacade.Instance.registerEvent("PropFly", Playflyeffect);
        GameFacade.Instance.registerEvent("ReawardEff", PlayRewardEff);
        GameFacade.Instance.registerEvent("UPropAddTime", PlayAddTime);
        erroeffect = new AnsEffect((GameObject)Resources.Load("AnsEffect/eff_hong"), base.transform.root);
        normalffect = new AnsEffect((GameObject)Resources.Load("AnsEffect/eff_lan"), base.transform.root);
        redeffect = new AnsEffect((GameObject)Resources.Load("AnsEffect/eff_cheng"), base.transform.root);
        yelloweffect = new AnsEffect((GameObject)Resources.Load("AnsEffect/eff_huang"), base.transform.root);
        laneffect = new AnsEffect((GameObject)Resources.Load("AnsEffect/eff_baodian_lan"), base.transform.root);
        hongeffect = new AnsEffect((GameObject)Resources.Load("AnsEffect/eff_baodian_hong"), base.transform.root);
        huangeffect = new AnsEffect((GameObject)Resources.Load("AnsEffect/eff_baodian_huang"), base.transform.root);
        jinbieffect = new AnsEffect((GameObject)Resources.Load("AnsEffect/eff_shan"), base.transform.root);
        rewardeffect = new AnsEffect((GameObject)Resources.Load("AnsEffect/eff_+2miao"), base.transform.root);
        addcoinseffect = new AnsEffect((GameObject)Resources.Load("AnsEffect/eff_addcoinsLabel"), base.transform.root);
        punisheffect = new AnsEffect((GameObject)Resources.Load("AnsEffect/eff_-1miao"), base.transform.root);
        kuaieffect = new AnsEffect((GameObject)Resources.Load("AnsEffect/eff_kuaisu"), base.transform.root);
        sheneffect = new AnsEffect((GameObject)Resources.Load("AnsEffect/eff_shensu"), base.transform.root);
        guangeffect = new AnsEffect((GameObject)Resources.Load("AnsEffect/eff_guangsu"), base.transform.root);
        propflylveffect = new AnsEffect((GameObject)Resources.Load("AnsEffect/eff_flylv"), null);
        propflyhuangeffect = new AnsEffect((GameObject)Resources.Load("AnsEffect/eff_flyhuang"), null);
        propflylaneffect = new AnsEffect((GameObject)Resources.Load("AnsEffect/eff_flylan"), null);
        // Keys are each prop's PINDEX, the same number otherAnsUIbehavior sends as the third
        // hitboxevent argument, so PlayPropeff can look the effect up directly.
        peffect = new Dictionary<int, PropEffect>()
    {
      {
        PropAddTimer.PINDEX,
        new PropEffect((GameObject) Resources.Load("AnsEffect/eff_feixing_add"), Camera.main.transform, this.PPos[0].transform)
      },
      {
        PropFiveCoins.PINDEX,
        new PropEffect((GameObject) Resources.Load("AnsEffect/eff_feixing_cf"), Camera.main.transform, this.PPos[1].transform)
      },
      {
        PropAutoAns.PINDEX,
        new PropEffect((GameObject) Resources.Load("AnsEffect/eff_feixing_auto"), Camera.main.transform, this.PPos[2].transform)
      },
      {
        PropdoubleCoins.PINDEX,
        new PropEffect((GameObject) Resources.Load("AnsEffect/eff_feixing_ct"), Camera.main.transform, this.PPos[3].transform)
      }
    };
        GameObject time = (GameObject)Resources.Load("AnsEffect/eff_+5miao");
        proptimeeffect = new AnsEffect(time, transform);
        // Found by name among this object's children; PlayAddTime passes it as the second Play
        // argument.
        timeTPos = transform.Find("eff_+5miao");
        autoneffect = new AnsEffect((GameObject)Resources.Load("AnsEffect/eff_auto"), base.transform.root);
        jinbiTransp = base.transform;
        jinbiaudios = ReturnAudio(jinbiclip);
        // The clip a hit source starts with is never heard, because PlayHitAudio assigns one
        // before every play.
        hitaudios = ReturnAudio(null);
    }

    private void PlayAddTime(object data)
    {
        proptimeeffect.Play(transform, timeTPos);
    }

    /// <summary>
    /// data[0] is the kind of hit: otherAnsUIbehavior sends 0 for a right answer, 1 for a picked
    /// prop and 2 for a wrong answer. data[1] is the box transform, and data[2], only for kind 1,
    /// is the prop's SerialNum.
    /// </summary>
    private void Play(object[] data)
    {
        if (data.Length < 2)
            Debug.LogError("参数传递错误，请重新尝试！");
        int index = (int)data[0];
        Transform Trans = (Transform)data[1];
        AudioClip clip;
        // Any kind other than 2 counts as a hit: kind 1 adds the prop effect, and every other kind
        // is rated for speed.
        if (index != 2)
        {
            PlayHitNormalEff(Trans);
            if (index == 1)
            {
                if (data.Length < 3)
                    Debug.LogError("参数传递错误，请重新尝试！");
                int pos = (int)data[2];
                PlayPropeff(pos, Trans);
            }
            else
                PlayATimeEff();
            clip = rightclip;
        }
        else
        {
            // A miss shows the punish effect at this object and the error burst at the box.
            punisheffect.Play(jinbiTransp, jinbiTransp);
            clip = erroclip;
            erroeffect.Play(Trans, Trans);
        }
        PlayHitAudio(clip);
    }

    private void PlayRewardEff(object data)
    {
        StartCoroutine(rewardeff(data));
    }

    private IEnumerator rewardeff(object data)
    {
        // data must be a boxed int; for example, 5 gives a label starting with "+5".
        int coin = (int)data;
        GameObject go = addcoinseffect.Play(jinbiTransp, jinbiTransp);
        go.GetComponentInChildren<UILabel>().text = "+" + coin.ToString() + "金币";
        // A zero-second wait still suspends the coroutine once, so rewardeffect starts after this
        // call returns rather than together with the label.
        yield return new WaitForSeconds(0f);
        rewardeffect.Play(jinbiTransp, jinbiTransp);
    }

    private void PlayHitNormalEff(Transform Trans)
    {
        // State 0 plays the normalffect and laneffect pair, PropdoubleCoins.PINDEX the yellow pair
        // and PropFiveCoins.PINDEX the red pair. Any other state plays no colour effect.
        int state = GameFacade.Instance.PropState;
        if (state == 0)
        {
            normalffect.Play(base.transform.root, Trans);
            laneffect.Play(base.transform.root, Trans);
        }
        else if (state == PropdoubleCoins.PINDEX)
        {
            yelloweffect.Play(base.transform.root, Trans);
            huangeffect.Play(base.transform.root, Trans);
        }
        else
        {
            if (state != PropFiveCoins.PINDEX)
                return;
            redeffect.Play(base.transform.root, Trans);
            hongeffect.Play(base.transform.root, Trans);
        }
    }

    private void PlayAutoEff(object data)
    {
        Transform Trans = (Transform)data;
        autoneffect.Play(Trans, Trans);
    }

    private void PlayHitAudio(AudioClip clip)
    {
        // Takes the first idle source; if all three are playing, the sound is dropped instead of
        // cutting one off.
        for (int i = 0; i < this.hitaudios.Count; ++i)
        {
            if (!this.hitaudios[i].isPlaying)
            {
                this.hitaudios[i].clip = clip;
                this.hitaudios[i].Play();
                break;
            }
        }
    }

    private void PlayATimeEff()
    {
        // Rates the gap since the previous rated hit. Up to 0.5 s plays guangeffect and adds 5
        // power, up to 1 s sheneffect and 3, up to 1.5 s kuaieffect and 2, and longer gaps play
        // nothing. Example: hits at 10.0 s and 10.7 s give a 0.7 s gap, so sheneffect and 3 power.
        float time = Time.time - timer;
        if (time <= 0.5f)
        {
            guangeffect.Play(transform, transform);
            EP.AddPower(5);
        }
        else if (time <= 1)
        {
            sheneffect.Play(transform, transform);
            EP.AddPower(3);
        }
        else if (time <= 1.5f)
        {
            kuaieffect.Play(transform, transform);
            EP.AddPower(2);
        }
        // Updated on every call, slow ones included, so each gap counts only from the immediately
        // preceding rated hit.
        this.timer = Time.time;
    }

    private void PlayPropeff(int pindex, Transform TPos)
    {
        if (!peffect.ContainsKey(pindex))
            return;
        peffect[pindex].Play(Camera.main.transform, TPos);
    }

    private void Playflyeffect(object data)
    {
        // The box was set by otherAnsUIbehavior.Play before PropFly was dispatched; Icon must be a
        // PropData.
        AnsPropUIData adata = (AnsPropUIData)data;
        PropData pdata = (PropData)adata.Icon;
        // The SerialNum picks the fly effect. Both coin props share propflyhuangeffect, and any
        // other number plays nothing.
        if (pdata.SerialNum == PropAddTimer.PINDEX)
        {
            propflylveffect.Play(adata.box, adata.box);
        }
        else if (pdata.SerialNum == PropAutoAns.PINDEX)
        {
            propflylaneffect.Play(adata.box, adata.box);
        }
        else if (pdata.SerialNum == PropdoubleCoins.PINDEX || pdata.SerialNum == PropFiveCoins.PINDEX)
        {
            propflyhuangeffect.Play(adata.box, adata.box);
        }
    }

    public void PlayJinbi(object data)
    {
        StartCoroutine(PlayJinbieffect());
        Debug.Log("金币特效触发了！");
    }

    private IEnumerator PlayJinbieffect()
    {
        // Delays the coin flash and sound by 0.5 s after AddCoinsEvent.
        yield return new WaitForSeconds(0.5f);
        jinbieffect.Play(jinbiTransp, jinbiTransp);
        for (int i = 0; i < jinbiaudios.Count; i++)
        {
            if (!jinbiaudios[i].isPlaying)
            {
                jinbiaudios[i].Play();
                break;
            }
        }

    }

    public override void Dispose()
    {
    }

    public override string NAME()
    {
        return "AnsEffectManager";
    }

    private List<AudioSource> ReturnAudio(AudioClip clip)
    {
        // Creates three eff_JinbiAudio instances under this object at zero offset and unit scale,
        // so each pool can play at most three overlapping sounds.
        List<AudioSource> audios = new List<AudioSource>();

        for (int i = 0; i < 3; i++)
        {
            GameObject go = GameObject.Instantiate(Resources.Load<GameObject>("eff_JinbiAudio"));
            go.transform.parent = this.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            AudioSource audio = go.GetComponent<AudioSource>();
            audio.clip = jinbiclip;
            audios.Add(audio);
        }
        return audios;
    }
}

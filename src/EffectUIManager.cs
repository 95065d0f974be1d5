/*
 * Groups child EffectUIBehavoir components by their state value and switches them on the
 * "PaoTaState" and "PaotAEffect" events. Awake starts the Init coroutine, which freezes child
 * animators and records their state hashes. m_Start collects the UIBase children, runs the base
 * start, files the effects by state and clones three audio sources from the "eff_PaoTaAudio"
 * resource. SetState stops the looping effects of the old state, stores the new one in
 * GameFacade.PropState and plays its looping effects. A Play event with a position fires the
 * one-shot effects, restarts the frozen animators and plays the clip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class EffectUIManager : BaseUIManager
{
    /// <summary>
    /// The key is each effect's state. It is read after base.m_Start, and an effect whose state was
    /// never assigned stays at the int default 0.
    /// </summary>
    Dictionary<int, List<EffectUIBehavoir>> EffectUI;

    List<UIBase> UIS = new List<UIBase>();

    int prev = -1;
    List<Animator> anims;

    Dictionary<Animator, int> nameHashes;

    public AudioClip clip;

    List<AudioSource> audios;
         void Awake()
    {
        anims = new List<Animator>();
        EffectUI = new Dictionary<int, List<EffectUIBehavoir>>();
        StartCoroutine(Init());
    }
     public override void m_Start()
    {
        Formula.RegistorCom<UIBase>(ref UIS, this.transform, null);
        UIManagers = UIS.ToArray();
        base.m_Start();
        for (int i=0;i<UIS.Count;i++)
        {
            EffectUIBehavoir behavor = UIS[i] as EffectUIBehavoir;
            if (behavor == null) continue;
            if (!EffectUI.ContainsKey(behavor.state)) {
                EffectUI[behavor.state] = new List<EffectUIBehavoir>();
            }
            // The Contains check keeps a behaviour from being listed twice in one bucket.
            if (!EffectUI[behavor.state].Contains(behavor))
                EffectUI[behavor.state].Add(behavor);
        }
        GameFacade.Instance.registerEvent("PaoTaState", SetState);
        GameFacade.Instance.registerEvent("PaotAEffect", Play);
        // The manager starts in state 0 with prev in step, so the first SetState stops the state-0
        // looping effects.
        GameFacade.Instance.PropState = 0;
        prev = 0;
        audios = new List<AudioSource>();
        for(int i=0;i<3;i++)
        {
            // Each clone is placed at this transform's origin at unit scale and given the clip set
            // in the inspector.
            GameObject item = GameObject.Instantiate<GameObject>
                (Resources.Load<GameObject>("eff_PaoTaAudio"));
            item.transform.parent = this.transform;
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            AudioSource source = item.GetComponent<AudioSource>();
            source.clip = clip;
            audios.Add(source);
        }
    }
    void SetState(object data)
    {
        Stop(prev);
        // The payload must be a boxed int, or the cast throws.
        GameFacade.Instance.PropState = (int)data;
        prev = GameFacade.Instance.PropState;
        Play(null);
    }

    void Play(object data)
    { 
        int _state = GameFacade.Instance.PropState;
        // A null payload marks a state change, and only looping effects play, at the origin. A
        // Vector3 payload marks a trigger: only non-looping effects play at that position,
        // followed by the animators and the sound.
        Vector3 Pos = (data == null)?Vector3.zero:(Vector3)data;
        bool active = (data == null) ? true : false;
        if(EffectUI.ContainsKey(_state))
        {
            for(int i=0;i<EffectUI[_state].Count;i++)
            {
                EffectUIBehavoir behavoir = EffectUI[_state][i];
                if(behavoir.isLoop == active)
                EffectUI[_state][i].Play(Pos);
            }
        }
        if (!active)
        {
            if(nameHashes.Count>0)
            {
                foreach (KeyValuePair<Animator, int> kvp in nameHashes)
                {
                    kvp.Key.speed = 1;
                    // Replays each frozen animator's recorded state from normalized time 0 at
                    // normal speed.
                    kvp.Key.Play(kvp.Value, 0, 0);
                }
            }
            // Takes the first idle source. If all three are still playing, no sound is played for
            // this trigger.
            for (int i = 0; i < audios.Count; i++)
            {
                if(!audios[i].isPlaying)
                {
                    audios[i].Play();
                    break;
                }
            }
        }
    }

    void Stop(int _state)
    {
        if (EffectUI.ContainsKey(_state))
        {
            for (int i = 0; i < EffectUI[_state].Count; i++)
            {
                EffectUIBehavoir behavoir = EffectUI[_state][i];
                // Only looping effects are stopped; one-shot effects are left to finish on their
                // own.
                if (behavoir.isLoop)
                    EffectUI[_state][i].Stop();
            }
        }
    }

    IEnumerator Init()
    {
        Formula.RegistorCom<Animator>(ref anims, transform, null);
        // The animator states are read after this zero-second wait, which resumes on a later frame
        // rather than in Awake.
        yield return new WaitForSeconds(0f);
        nameHashes = new Dictionary<Animator, int>();
        if (anims.Count > 0)
        {
            for (int i = 0; i < anims.Count; i++)
            {
                // Animators on these two named objects are neither frozen nor recorded, so Play
                // does not restart them.
                if (anims[i].gameObject.name == "nengliangbaofa"
                    || anims[i].gameObject.name == "eff_nengliang")
                    continue;
                AnimatorStateInfo state = anims[i].GetCurrentAnimatorStateInfo(0);
                nameHashes.Add(anims[i], state.shortNameHash);
                // Speed 0 holds the animator at its current pose until a Play event sets speed
                // back to 1.
                anims[i].speed = 0;
            }
        }
    }
}

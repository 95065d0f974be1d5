/*
 * Plays the right, wrong and barbette clips when ids 5, 3 and 4 arrive, using a pool of
 * AudioSources. A source is reused only when it is not playing. Otherwise a new one is
 * instantiated from the eff_JinbiAudio resource under this object and added to the pool, so
 * overlapping sounds make the pool grow, and nothing ever removes entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioMgr : BaseBhv {
    public AudioClip RightAudio;
    public AudioClip WrongAudio;
    public AudioClip BarbetteAudio;

    private List<AudioSource> Audioes = new List<AudioSource>();
    protected override void InitSub(params object[] data)
    {
    }

    protected override void InitID()
    {
        IDs.Add((short)5);
        IDs.Add((short)3);
        IDs.Add((short)4);
    }

    protected override void CallMethod(short id, BehaviorState BS, params object[] data)
    {
        switch (id)
        {
            case 5:
                PlayAudioClip(RightAudio);
                break;
            case 3:
                PlayAudioClip(WrongAudio);
                break;
            case 4:
                PlayAudioClip(BarbetteAudio);
                break;
        }
    }

    private void PlayAudioClip(AudioClip clip)
    {
        AudioSource source = null;
        bool isFree = false;
        for (int i = 0; i < Audioes.Count; i++)
        {
            // The first idle source, in the order they were added, is reused.
            if(!Audioes[i].isPlaying)
            {
                source = Audioes[i];
                isFree = true;
                break;
            }
        }
        if(!isFree)
        {
            var audioMgr =
            Instantiate(Resources.Load<GameObject>("eff_JinbiAudio"));
            audioMgr.transform.parent = transform;
            // The new source is parented with zero local position and unit scale, so it sits
            // exactly at this object.
            audioMgr.transform.localPosition =Vector3.zero;
            audioMgr.transform.localScale = Vector3.one;
            var audioSource = audioMgr.GetComponent<AudioSource>();
            audioSource.clip = null;
            source = audioSource;
            Audioes.Add(audioSource);
        }
        source.clip = clip;
        source.Play();
    }
}

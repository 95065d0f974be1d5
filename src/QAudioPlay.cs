/*
 * Plays clips back to back on the attached AudioSource, with PlayAudio starting the first and
 * Update chaining the rest.
 */
using UnityEngine;

public class QAudioPlay : MonoBehaviour
{
    int aIndex;
    bool IsPlay;
    AudioSource audio;
    AudioClip[] audios;
	private void Awake()
	{
        audio = GetComponent<AudioSource>();
    }

	private void Update()
	{
		if (IsPlay&& !audio.isPlaying)
		{
            // Advances once the current clip has stopped; after the last one the index resets to 0
            // and the component disables itself, halting Update until PlayAudio enables it.
            if (aIndex+1<audios.Length)
			{
                audio.clip = audios[aIndex + 1];
                audio.Play();
                aIndex++;
			}else
			{
                IsPlay = false;
                aIndex = 0;
                this.enabled = false;
            }
		}
    }

    public void SetAudio(string[] audioname)
	{
	
	}

    public void PlayAudio()
	{
        if (audios.Length>0)
        {
            IsPlay = true;
            this.enabled = true;
            aIndex = 0;
            audio.clip = audios[0];
            audio.Play();
        }
       
	}

    public void Dispose()
	{
	
	}
}

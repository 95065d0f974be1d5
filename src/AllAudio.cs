/*
 * Turns every listed audio source on or off at start from the saved "AduioAll" preference, where 0
 * means off and any other value, or no saved key, means on.
 */
using UnityEngine;
/// <summary>
/// Summary: 游戏中所有音乐，包括背景音音乐，闹钟等
/// </summary>
public class AllAudio : MonoBehaviour {
    public AudioSource[] m_audio;//游戏中的音乐播放器
    private int allAudioState = 1;
	void Start () {
        if (PlayerPrefs.HasKey("AduioAll"))
        {
            allAudioState = PlayerPrefs.GetInt("AduioAll");
        }
        if (allAudioState == 0)
        {
            for (int i = 0; i < m_audio.Length; i++)
            {
                m_audio[i].enabled = false;
            }
        }
        else
        {
            for (int i = 0; i < m_audio.Length; i++)
            {
                m_audio[i].enabled = true;
            }
        }
	}
	
	void Update () {
	
	}
}

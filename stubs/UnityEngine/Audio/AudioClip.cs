// Stand-in for UnityEngine.AudioClip and AudioDataLoadState (Unity engine): a named sound of a given length. No
// samples are kept; a blank clip (missing art) is loaded and zero seconds long.
namespace UnityEngine
{
    public enum AudioDataLoadState
    {
        Unloaded = 0,
        Loading = 1,
        Loaded = 2,
        Failed = 3,
    }

    public class AudioClip : Object
    {
        int m_Samples;
        int m_Frequency;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, m_Samples = lengthSamples, m_Frequency = frequency };
        }

        // Seconds.
        public float length { get { return m_Frequency > 0 ? (float)m_Samples / m_Frequency : 0f; } }

        public AudioDataLoadState loadState { get { return AudioDataLoadState.Loaded; } }
    }
}

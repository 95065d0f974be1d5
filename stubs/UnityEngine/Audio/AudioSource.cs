// Stand-in for UnityEngine.AudioSource (Unity engine): nothing is heard. A source plays its clip for the clip's
// length of game time (for ever when it loops), so isPlaying and time behave as on a device; the host logs what
// starts playing ("[host] OBJECT plays CLIP"), the speaker being the device's. A disabled source plays nothing, and stops when disabled.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        float m_Volume = 1f;
        bool m_Loop;
        bool m_PlayOnAwake = true;
        bool m_Playing;
        float m_PlayStart;      // game time at which position 0 of the clip would have played
        float m_Position;       // position while not playing (set through time, taken by Play)

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public bool playOnAwake
        {
            get { return m_PlayOnAwake; }
            set { m_PlayOnAwake = value; }
        }

        public void Play()
        {
            if (m_Clip == null) return;
            if (!enabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            Debug.Log("[host] " + gameObject.name + " plays " + m_Clip.name);
            m_Playing = true;
            m_PlayStart = Time.time - m_Position;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Position = 0f;
        }

        // Disabling a source (or its object) stops it.
        void OnDisable() { Stop(); }

        public bool isPlaying
        {
            get
            {
                if (!m_Playing) return false;
                if (m_Clip == null || (!m_Loop && Time.time - m_PlayStart >= m_Clip.length)) Stop();
                return m_Playing;
            }
        }

        // Playback position in seconds.
        public float time
        {
            get
            {
                if (!isPlaying) return m_Position;
                float t = Time.time - m_PlayStart;
                return m_Loop && m_Clip.length > 0f ? t % m_Clip.length : t;
            }
            set
            {
                m_Position = Mathf.Max(0f, value);
                if (m_Playing) m_PlayStart = Time.time - m_Position;
            }
        }
    }
}

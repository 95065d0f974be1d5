// Stand-in for UnityEngine.Animation (Unity's legacy animation component). Nothing moves: Play starts the default
// clip, which plays for its length of game time.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        [SerializeField] AnimationClip m_Clip;
        bool m_Playing;
        float m_StartTime;

        // Plays the default clip; false when there is none.
        public bool Play()
        {
            if (m_Clip == null) return false;
            m_Playing = true;
            m_StartTime = Time.time;
            return true;
        }
    }
}

// Stand-in for UnityEngine.ParticleSystem (Unity engine): no particles are drawn; the system holds whether it is
// playing and its looping flag.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool m_Loop = true;
        bool m_Playing;

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public void Play() { m_Playing = true; }

        public void Stop() { m_Playing = false; }

        // Fast-forwards the system by t seconds and pauses it there, as in Unity.
        public void Simulate(float t) { m_Playing = false; }
    }
}

// Stand-in for UnityEngine.Gyroscope (what Input.gyro returns): a device lying still, so its attitude stays the
// identity rotation, until the host turns it (Player.Turn): then it is held upright, its camera to the horizon, and
// turned to the right of where it first faced by that many degrees (the attitude in the gyroscope's right-handed
// frame, z up).
namespace UnityEngine
{
    public class Gyroscope
    {
        internal Quaternion m_Attitude = Quaternion.identity;

        public bool enabled { get; set; }
        public Quaternion attitude => m_Attitude;
    }
}

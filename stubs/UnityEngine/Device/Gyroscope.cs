// Stand-in for UnityEngine.Gyroscope (what Input.gyro returns): a device lying still, so its attitude stays the
// identity rotation.
namespace UnityEngine
{
    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Quaternion attitude => Quaternion.identity;
    }
}

// Stand-in for UnityEngine.Random (Unity's shared random number source). Starts from a fixed seed so that a
// run of the stand-in repeats itself; setting seed restarts the sequence.
namespace UnityEngine
{
    public static class Random
    {
        static readonly object s_Lock = new object();
        static int s_Seed;
        static System.Random s_Rng = new System.Random(0);

        public static int seed
        {
            get { return s_Seed; }
            set { lock (s_Lock) { s_Seed = value; s_Rng = new System.Random(value); } }
        }

        /// <summary>A float in [0, 1] (both ends included, as Unity).</summary>
        public static float value
        {
            get { lock (s_Lock) return (float)(s_Rng.Next(0, 16777217) / 16777216.0); }
        }

        /// <summary>An int in [min, max); min when max &lt;= min.</summary>
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            lock (s_Lock) return s_Rng.Next(min, max);
        }

        /// <summary>A float in [min, max] (both ends included).</summary>
        public static float Range(float min, float max) => min + (max - min) * value;
    }
}

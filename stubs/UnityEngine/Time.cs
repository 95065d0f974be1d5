// Stand-in for UnityEngine.Time (Unity engine). Game time advances by a fixed step of 1/30 s per frame
// (FrameStep), scaled by timeScale, so a run is the same every time; realtimeSinceStartup is the unscaled game
// time for the same reason. FixedUpdate runs every fixedDeltaTime (0.02 s) of game time.
namespace UnityEngine
{
    public sealed class Time
    {
        internal const float FrameStep = 1f / 30f;
        internal static bool s_InFixed;
        static float s_LevelLoadTime;

        public static float time { get; private set; }
        internal static float unscaledTime { get; private set; }
        public static float deltaTime { get { return s_InFixed ? fixedDeltaTime : FrameStep * timeScale; } }
        public static float unscaledDeltaTime { get { return FrameStep; } }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime { get; internal set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static int frameCount { get; private set; }
        public static float timeSinceLevelLoad { get { return time - s_LevelLoadTime; } }

        internal static void Advance()
        {
            frameCount++;
            time += FrameStep * timeScale;
            unscaledTime += FrameStep;
        }

        internal static void LevelLoaded() { s_LevelLoadTime = time; }

        internal static void Reset()
        {
            time = unscaledTime = fixedTime = s_LevelLoadTime = 0f;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}

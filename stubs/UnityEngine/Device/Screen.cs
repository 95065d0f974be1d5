// Stand-in for UnityEngine.Screen and ScreenOrientation: a 1080x1920 phone screen held in portrait; turning it to
// a landscape orientation swaps width and height, as the device would.
namespace UnityEngine
{
    public static class Screen
    {
        const int LongSide = 1920, ShortSide = 1080;
        static ScreenOrientation s_Orientation = ScreenOrientation.Portrait;

        static bool landscape => s_Orientation == ScreenOrientation.LandscapeLeft || s_Orientation == ScreenOrientation.LandscapeRight;

        public static int width => landscape ? LongSide : ShortSide;
        public static int height => landscape ? ShortSide : LongSide;

        /// <summary>Setting AutoRotation leaves the still device as it is.</summary>
        public static ScreenOrientation orientation
        {
            get { return s_Orientation; }
            set { if (value != ScreenOrientation.AutoRotation && value != ScreenOrientation.Unknown) s_Orientation = value; }
        }

        public static bool autorotateToPortrait { get; set; } = true;
        public static bool autorotateToPortraitUpsideDown { get; set; } = true;
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
    }

    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5
    }
}

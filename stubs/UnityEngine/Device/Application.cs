// Stand-in for UnityEngine.Application (the device and app side; the scene members LoadLevel/LoadLevelAsync/
// loadedLevelName are the engine part's, in its own part of this class), RuntimePlatform, NetworkReachability
// and UserAuthorization.
// The device is set by the environment: GAME_PLATFORM names the RuntimePlatform (default Android); GAME_DATA is the
// root of the app's folders (default a folder under the system temp dir): persistentDataPath = GAME_DATA/files,
// temporaryCachePath = GAME_DATA/cache, dataPath = GAME_DATA/data; GAME_SERVER set means the device is online.
// Quit() only asks: it sets Application.quitRequested, which the host's player loop watches to end the run.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed partial class Application
    {
        static readonly HashSet<UserAuthorization> s_Granted = new HashSet<UserAuthorization>();

        /// <summary>Stand-in only: set by Quit(); the host ends its player loop when it sees it.</summary>
        public static bool quitRequested { get; private set; }

        /// <summary>Root folder of everything the device keeps (GAME_DATA or a temp folder).</summary>
        internal static string dataRoot
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("GAME_DATA");
                if (string.IsNullOrEmpty(root)) root = Path.Combine(Path.GetTempPath(), "unity-standin-data");
                return Path.GetFullPath(root);
            }
        }

        static string Folder(string name)
        {
            string path = Path.Combine(dataRoot, name);
            Directory.CreateDirectory(path);
            return path;
        }

        public static string persistentDataPath => Folder("files");
        public static string temporaryCachePath => Folder("cache");
        public static string dataPath => Folder("data");
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");

        public static RuntimePlatform platform
        {
            get
            {
                string name = Environment.GetEnvironmentVariable("GAME_PLATFORM");
                return !string.IsNullOrEmpty(name) && Enum.TryParse(name, true, out RuntimePlatform p) && Enum.IsDefined(typeof(RuntimePlatform), p)
                    ? p : RuntimePlatform.Android;
            }
        }

        public static bool isEditor => platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor;
        public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;

        public static NetworkReachability internetReachability =>
            string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER"))
                ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;

        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        public static void Quit()
        {
            Debug.Log("Application.Quit()");
            quitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL(" + url + ")");
        }

        /// <summary>The stand-in's user allows what is asked; the answer is there at once.</summary>
        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode)
        {
            Debug.Log("Application.RequestUserAuthorization(" + mode + "): allowed");
            lock (s_Granted) s_Granted.Add(mode);
            var op = new AsyncOperation();
            op.SetDone();
            return op;
        }

        public static bool HasUserAuthorization(UserAuthorization mode)
        {
            lock (s_Granted) return s_Granted.Contains(mode);
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum UserAuthorization
    {
        WebCam = 1,
        Microphone = 2
    }
}

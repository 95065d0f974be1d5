// Stand-in for UnityEngine.SystemInfo (facts about the device). The device id is made once per GAME_DATA and kept
// in GAME_DATA/device-id, so it stays the same across runs, as on one phone.
using System;
using System.IO;

namespace UnityEngine
{
    public static class SystemInfo
    {
        static readonly object s_Lock = new object();

        public static string deviceUniqueIdentifier
        {
            get
            {
                lock (s_Lock)
                {
                    string file = Path.Combine(Application.dataRoot, "device-id");
                    if (File.Exists(file)) return File.ReadAllText(file).Trim();
                    string id = Guid.NewGuid().ToString("N");
                    Directory.CreateDirectory(Application.dataRoot);
                    File.WriteAllText(file, id);
                    return id;
                }
            }
        }

        public static string deviceModel => Application.isMobilePlatform ? "StandIn Phone" : Environment.MachineName;

        public static string operatingSystem
        {
            get
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.Android: return "Android OS 10 / API-29";
                    case RuntimePlatform.IPhonePlayer: return "iOS 13.0";
                    default: return Environment.OSVersion.ToString();
                }
            }
        }

        /// <summary>Phones have one (it reports a device lying still, see Gyroscope).</summary>
        public static bool supportsGyroscope => Application.isMobilePlatform;
    }
}

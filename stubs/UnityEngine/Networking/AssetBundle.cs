// Stand-in for UnityEngine.AssetBundle (a downloadable archive of assets). In the stand-in a bundle file is plain
// UTF-8 text, one asset a line, named as Unity lists them (a path or a name, e.g. "assets/ui/MainMenuUI.prefab"),
// which blank model data (NUL bytes) may follow;
// a prefab's line may go on with ": " and the app's scripts it holds (Placeholders.Prefab; lines split by ';').
// An asset loads by its name or path (case ignored) as a blank placeholder (UnityEngine.StandIn.Placeholders);
// its type comes from the file extension (.prefab and no extension: GameObject), and the same asset comes back
// until the bundle is unloaded. As in Unity, a bundle can't be loaded twice from the same source at the same time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        static readonly Dictionary<string, AssetBundle> s_Loaded = new Dictionary<string, AssetBundle>();

        // Extension → type name of the asset (types resolved from this assembly by name).
        static readonly Dictionary<string, string> s_TypeByExtension = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".prefab", "GameObject" }, { ".fbx", "GameObject" }, { ".obj", "GameObject" },
            { ".wav", "AudioClip" }, { ".mp3", "AudioClip" }, { ".ogg", "AudioClip" },
            { ".png", "Texture2D" }, { ".jpg", "Texture2D" }, { ".jpeg", "Texture2D" }, { ".tga", "Texture2D" },
            { ".mat", "Material" }, { ".anim", "AnimationClip" }, { ".controller", "RuntimeAnimatorController" },
            { ".txt", "TextAsset" }, { ".json", "TextAsset" }, { ".xml", "TextAsset" }, { ".bytes", "TextAsset" }
        };

        string m_Source;
        string[] m_Entries = new string[0];
        Dictionary<string, string[]> m_Descriptions = new Dictionary<string, string[]>();
        readonly Dictionary<string, Object> m_Assets = new Dictionary<string, Object>();

        /// <summary>Opens a bundle from its bytes; null (and an error logged) while one from the same source is loaded.</summary>
        internal static AssetBundle Open(string source, byte[] data)
        {
            lock (s_Loaded)
            {
                AssetBundle loaded;
                if (s_Loaded.TryGetValue(source, out loaded) && loaded)
                {
                    Debug.LogError("The AssetBundle '" + source + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                    return null;
                }
                var entries = new List<string>();
                var descriptions = new Dictionary<string, string[]>();
                foreach (string line in Encoding.UTF8.GetString(data).Split('\n'))
                {
                    string entry = line.Trim().Trim('\0').TrimStart('\uFEFF');
                    if (entry.Length == 0) continue;
                    int colon = entry.IndexOf(':');
                    if (colon >= 0)
                    {
                        descriptions[entry.Substring(0, colon).Trim()] = entry.Substring(colon + 1).Split(';');
                        entry = entry.Substring(0, colon).Trim();
                    }
                    entries.Add(entry);
                }
                var bundle = new AssetBundle { m_Source = source, m_Entries = entries.ToArray(), m_Descriptions = descriptions };
                bundle.name = Path.GetFileName(source);
                s_Loaded[source] = bundle;
                return bundle;
            }
        }

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            return Open(Path.GetFullPath(path), File.ReadAllBytes(path));
        }

        /// <summary>The asset paths in the bundle, lower case as Unity gives them.</summary>
        public string[] GetAllAssetNames()
        {
            return Array.ConvertAll(m_Entries, e => e.ToLowerInvariant());
        }

        /// <summary>The named asset (a placeholder of its type), or null when the bundle holds no such name.</summary>
        public Object LoadAsset(string name)
        {
            if (name == null) throw new ArgumentNullException(nameof(name));
            foreach (string entry in m_Entries)
            {
                string file = Path.GetFileName(entry);
                if (!string.Equals(name, entry, StringComparison.OrdinalIgnoreCase)
                    && !string.Equals(name, file, StringComparison.OrdinalIgnoreCase)
                    && !string.Equals(name, Path.GetFileNameWithoutExtension(file), StringComparison.OrdinalIgnoreCase))
                    continue;
                Object asset;
                if (!m_Assets.TryGetValue(entry, out asset))
                {
                    string typeName;
                    Type type = s_TypeByExtension.TryGetValue(Path.GetExtension(file), out typeName)
                        ? typeof(Object).Assembly.GetType("UnityEngine." + typeName) : null;
                    string[] description;
                    m_Descriptions.TryGetValue(entry, out description);
                    asset = type == null || type == typeof(GameObject)
                        ? Placeholders.Prefab(Path.GetFileNameWithoutExtension(file), description ?? new string[0])
                        : Placeholders.Create(type, Path.GetFileNameWithoutExtension(file));
                    m_Assets[entry] = asset;
                }
                return asset;
            }
            return null;
        }

        /// <summary>Frees the bundle; with true also destroys the assets loaded from it.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
                foreach (Object asset in m_Assets.Values) DestroyImmediate(asset, true);
            m_Assets.Clear();
            lock (s_Loaded)
            {
                AssetBundle loaded;
                if (s_Loaded.TryGetValue(m_Source, out loaded) && ReferenceEquals(loaded, this)) s_Loaded.Remove(m_Source);
            }
            DestroyImmediate(this, true);
        }
    }
}

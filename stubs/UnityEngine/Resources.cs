// Stand-in for UnityEngine.Resources and TextAsset (Unity engine). Data is read from the `Resources` folder next
// to the running program (src/Resources is copied there): a text file at the path loads as a TextAsset, and a
// TextAsset path with no file gives null. Anything else (prefabs, textures, sprites, audio...) is art that is not
// here: it loads as a blank placeholder of the asked type, one per type and path; a prefab whose description
// (NAME.prefab: the app's scripts it holds, see Placeholders.Prefab) is there holds those scripts.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        byte[] m_Bytes = new byte[0];
        string m_Text;

        public TextAsset() { }

        public TextAsset(string text)
        {
            m_Text = text ?? "";
            m_Bytes = System.Text.Encoding.UTF8.GetBytes(m_Text);
        }

        internal TextAsset(string name, byte[] bytes)
        {
            m_Name = name;
            m_Bytes = bytes;
        }

        public byte[] bytes { get { return m_Bytes; } }

        public string text
        {
            get
            {
                if (m_Text == null)
                    using (StreamReader r = new StreamReader(new MemoryStream(m_Bytes), System.Text.Encoding.UTF8, true))
                        m_Text = r.ReadToEnd();
                return m_Text;
            }
        }

        public override string ToString() { return text; }
    }

    public sealed class Resources
    {
        static readonly string[] s_Extensions = { ".txt", ".xml", ".json", ".bytes", ".csv", ".html", ".htm", ".yaml", ".fnt" };
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        // The file or folder at a Resources path, matching names without regard to case as Unity does.
        static readonly string[] s_Prefab = { ".prefab" };

        static string Resolve(string path, bool folder, string[] extensions = null)
        {
            string dir = Root;
            string[] parts = path.Replace('\\', '/').Trim('/').Split('/');
            for (int i = 0; i < parts.Length; i++)
            {
                if (!Directory.Exists(dir)) return null;
                bool last = i == parts.Length - 1;
                string found = null;
                if (last && !folder)
                {
                    foreach (string ext in extensions ?? s_Extensions)
                        foreach (string f in Directory.GetFiles(dir))
                            if (string.Equals(Path.GetFileName(f), parts[i] + ext, StringComparison.OrdinalIgnoreCase)) return f;
                    return null;
                }
                foreach (string d in Directory.GetDirectories(dir))
                    if (string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase)) { found = d; break; }
                if (found == null) return null;
                dir = found;
            }
            return dir;
        }

        static TextAsset Text(string file)
        {
            Object o;
            if (!s_Cache.TryGetValue(file, out o) || !o)
            {
                o = new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
                s_Cache[file] = o;
            }
            return (TextAsset)o;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            Type type = systemTypeInstance ?? typeof(Object);
            string file = Resolve(path, false);
            if (file != null && type.IsAssignableFrom(typeof(TextAsset))) return Text(file);
            if (type == typeof(TextAsset)) return null;
            string key = type.FullName + ":" + path.ToLowerInvariant();
            Object o;
            if (!s_Cache.TryGetValue(key, out o) || !o)
            {
                int slash = path.TrimEnd('/').LastIndexOf('/');
                string name = slash < 0 ? path : path.TrimEnd('/').Substring(slash + 1);
                string prefab = Resolve(path, false, s_Prefab);
                if (prefab != null && (type == typeof(Object) || type == typeof(GameObject)))
                    o = Placeholders.Prefab(name, File.ReadAllLines(prefab));
                else o = Placeholders.Create(type, name);
                s_Cache[key] = o;
            }
            return o;
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in LoadAll(path, typeof(T))) list.Add((T)o);
            return list.ToArray();
        }

        // The data files in the folder (or the file) at the path; art in a missing folder can't be counted: none.
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> list = new List<Object>();
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return list.ToArray();
            string dir = Resolve(path, true);
            if (dir != null)
            {
                List<string> files = new List<string>(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
                files.Sort(StringComparer.Ordinal);
                foreach (string f in files)
                    if (Array.IndexOf(s_Extensions, Path.GetExtension(f).ToLowerInvariant()) >= 0) list.Add(Text(f));
            }
            else
            {
                string file = Resolve(path, false);
                if (file != null) list.Add(Text(file));
            }
            return list.ToArray();
        }

        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            ResourceRequest r = new ResourceRequest();
            r.m_Asset = Load(path, type);
            r.SetDone();
            return r;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.SetDone();
            return op;
        }

        public static void UnloadAsset(Object assetToUnload) { }

        internal static void Reset() { s_Cache.Clear(); }
    }
}

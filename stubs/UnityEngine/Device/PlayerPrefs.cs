// Stand-in for UnityEngine.PlayerPrefs (the app's key-value settings store). Kept in GAME_DATA/playerprefs.json,
// read at first use and written after every change (a run may end at any moment), as int, float or string per key.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>
        /// This lock lets any thread call in, whereas Unity's PlayerPrefs throws when called from
        /// any thread but the main one.
        /// </summary>
        static readonly object s_Lock = new object();
        static Dictionary<string, object> s_Values;
        static string s_File;

        // The store for the current GAME_DATA (reloaded if GAME_DATA changes).
        static Dictionary<string, object> Values
        {
            get
            {
                string file = Path.Combine(Application.dataRoot, "playerprefs.json");
                if (s_Values == null || s_File != file)
                {
                    s_File = file;
                    s_Values = Load(file);
                }
                return s_Values;
            }
        }

        static Dictionary<string, object> Load(string file)
        {
            var values = new Dictionary<string, object>();
            if (!File.Exists(file)) return values;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllBytes(file)))
            {
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                {
                    foreach (JsonProperty v in p.Value.EnumerateObject())
                    {
                        if (v.Name == "int") values[p.Name] = v.Value.GetInt32();
                        else if (v.Name == "float") values[p.Name] = v.Value.GetSingle();
                        else values[p.Name] = v.Value.GetString();
                    }
                }
            }
            return values;
        }

        static void Write()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(s_File));
            var buffer = new MemoryStream();
            using (var w = new Utf8JsonWriter(buffer, new JsonWriterOptions { Indented = true }))
            {
                w.WriteStartObject();
                foreach (KeyValuePair<string, object> kv in s_Values)
                {
                    w.WriteStartObject(kv.Key);
                    if (kv.Value is int i) w.WriteNumber("int", i);
                    else if (kv.Value is float f) w.WriteNumber("float", f);
                    else w.WriteString("string", (string)kv.Value);
                    w.WriteEndObject();
                }
                w.WriteEndObject();
            }
            string tmp = s_File + ".tmp";
            File.WriteAllBytes(tmp, buffer.ToArray());
            File.Move(tmp, s_File, true);
        }

        static void Set(string key, object value)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            lock (s_Lock)
            {
                Values[key] = value;
                Write();
            }
        }

        static T Get<T>(string key, T defaultValue)
        {
            lock (s_Lock)
                return key != null && Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");

        public static int GetInt(string key) => Get(key, 0);
        public static float GetFloat(string key) => Get(key, 0f);
        public static string GetString(string key) => Get(key, "");
        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);

        public static bool HasKey(string key)
        {
            lock (s_Lock) return key != null && Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            lock (s_Lock)
            {
                if (key != null && Values.Remove(key)) Write();
            }
        }

        public static void DeleteAll()
        {
            lock (s_Lock)
            {
                Values.Clear();
                Write();
            }
        }
    }
}

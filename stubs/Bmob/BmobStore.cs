// Stands in for the Bmob cloud's table storage: every table's rows (column → int, string or bool)
// in one JSON file under Application.persistentDataPath, read on first use and written after each
// change. Used by the BmobUnity stand-in.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace cn.bmob.tools
{
    internal static class BmobStore
    {
        static string loadedPath;
        static Dictionary<string, List<Dictionary<string, object>>> tables;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "bmob_tables.json"); }
        }

        public static List<Dictionary<string, object>> Table(string name)
        {
            if (loadedPath != FilePath)
            {
                Load();
            }
            List<Dictionary<string, object>> rows;
            if (!tables.TryGetValue(name, out rows))
            {
                rows = new List<Dictionary<string, object>>();
                tables[name] = rows;
            }
            return rows;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(loadedPath));
            File.WriteAllText(loadedPath, JsonSerializer.Serialize(tables));
        }

        static void Load()
        {
            loadedPath = FilePath;
            tables = new Dictionary<string, List<Dictionary<string, object>>>();
            if (!File.Exists(loadedPath))
            {
                return;
            }
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(loadedPath)))
            {
                foreach (JsonProperty table in doc.RootElement.EnumerateObject())
                {
                    List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
                    foreach (JsonElement r in table.Value.EnumerateArray())
                    {
                        Dictionary<string, object> row = new Dictionary<string, object>();
                        foreach (JsonProperty c in r.EnumerateObject())
                        {
                            int i;
                            // Only numbers, strings and booleans survive a load, and a column
                            // holding an array or an object is left out. The Bmob cloud also keeps
                            // array and object columns.
                            switch (c.Value.ValueKind)
                            {
                                case JsonValueKind.Number:
                                    row[c.Name] = c.Value.TryGetInt32(out i) ? (object)i : c.Value.GetDouble();
                                    break;
                                case JsonValueKind.String:
                                    row[c.Name] = c.Value.GetString();
                                    break;
                                case JsonValueKind.True:
                                case JsonValueKind.False:
                                    row[c.Name] = c.Value.GetBoolean();
                                    break;
                            }
                        }
                        rows.Add(row);
                    }
                    tables[table.Name] = rows;
                }
            }
        }
    }
}

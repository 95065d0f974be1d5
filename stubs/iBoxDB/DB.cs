// Stands in for the iBoxDB embedded database (iBoxDB.LocalServer: DB, DB.AutoBox, DatabaseConfig):
// a small table store kept as one JSON file per database address ("db<address>.json" under the
// folder given to DB.Root). A record is a plain class (its public fields and properties) or a
// Dictionary<string, object>; tables keep their records in key order. Queries take the forms the
// app writes: "from Table", optionally "where Field==?" (several joined by &), values as parameters.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace iBoxDB.LocalServer
{
    public class DB
    {
        static string root = ".";
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
        };

        readonly long address;
        readonly DatabaseConfig config = new DatabaseConfig();

        public DB(long address)
        {
            this.address = address;
        }

        public static void Root(string path)
        {
            root = path;
        }

        public DatabaseConfig GetConfig()
        {
            return config;
        }

        /// <summary>
        /// Returns the same config object as GetConfig, so there are no separate memory settings
        /// here; in iBoxDB, MinConfig gives a low-memory configuration.
        /// </summary>
        public DatabaseConfig MinConfig()
        {
            return config;
        }

        /// <summary>
        /// The whole database lives in memory as one JSON object read when the box opens. Every
        /// successful Insert, Update or Delete rewrites the entire file, rather than using iBoxDB's
        /// own file format and transactions.
        /// </summary>
        public AutoBox Open()
        {
            return new AutoBox(Path.Combine(root, "db" + address + ".json"), config.Keys);
        }

        public static string ToString(object obj)
        {
            return obj == null ? "null" : JsonSerializer.Serialize(obj, obj.GetType(), Options);
        }

        public class AutoBox
        {
            readonly string path;
            readonly Dictionary<string, string[]> keys;
            readonly JsonObject data;

            internal AutoBox(string path, Dictionary<string, string[]> keys)
            {
                this.path = path;
                this.keys = keys;
                data = File.Exists(path) ? (JsonObject)JsonNode.Parse(File.ReadAllText(path)) : new JsonObject();
            }

            /// <summary>Adds the record; false when its key is taken.</summary>
            public bool Insert<T>(string tableName, T value)
            {
                JsonObject record = ToNode(value);
                JsonArray table = Table(tableName);
                int i = 0;
                while (i < table.Count && CompareKeys(tableName, (JsonObject)table[i], record) < 0) i++;
                if (i < table.Count && CompareKeys(tableName, (JsonObject)table[i], record) == 0) return false;
                table.Insert(i, record);
                Save();
                return true;
            }

            /// <summary>Replaces the record with the same key; false when there is none.</summary>
            public bool Update<T>(string tableName, T value)
            {
                JsonObject record = ToNode(value);
                JsonArray table = Table(tableName);
                for (int i = 0; i < table.Count; i++)
                {
                    if (CompareKeys(tableName, (JsonObject)table[i], record) == 0)
                    {
                        table[i] = record;
                        Save();
                        return true;
                    }
                }
                return false;
            }

            public bool Delete(string tableName, object key)
            {
                JsonArray table = Table(tableName);
                for (int i = 0; i < table.Count; i++)
                {
                    if (KeyMatches(tableName, (JsonObject)table[i], key))
                    {
                        table.RemoveAt(i);
                        Save();
                        return true;
                    }
                }
                return false;
            }

            public T SelectKey<T>(string tableName, object key)
            {
                foreach (JsonNode record in Table(tableName))
                {
                    if (KeyMatches(tableName, (JsonObject)record, key)) return FromNode<T>(record);
                }
                return default(T);
            }

            public T[] Select<T>(string ql, params object[] args)
            {
                return Query(ql, args).Select(FromNode<T>).ToArray();
            }

            public long SelectCount(string ql, params object[] args)
            {
                return Query(ql, args).Count();
            }

            IEnumerable<JsonNode> Query(string ql, object[] args)
            {
                // Any query that is not "from Table", optionally followed by Field==? conditions
                // joined by &, throws NotSupportedException here. iBoxDB's query language accepts
                // more, such as other comparison operators.
                Match m = Regex.Match(ql, @"^\s*from\s+(\w+)(?:\s+where\s+(.+?))?\s*$", RegexOptions.IgnoreCase);
                if (!m.Success) throw new NotSupportedException("iBoxDB stand-in: query not understood: " + ql);
                List<string> fields = new List<string>();
                if (m.Groups[2].Success)
                {
                    foreach (string condition in m.Groups[2].Value.Split('&'))
                    {
                        Match c = Regex.Match(condition, @"^\s*(\w+)\s*==\s*\?\s*$");
                        if (!c.Success) throw new NotSupportedException("iBoxDB stand-in: condition not understood: " + ql);
                        fields.Add(c.Groups[1].Value);
                    }
                }
                if (args.Length < fields.Count) throw new ArgumentException("iBoxDB stand-in: missing parameters for " + ql);
                return Table(m.Groups[1].Value).Where(r =>
                {
                    for (int i = 0; i < fields.Count; i++)
                    {
                        if (Text(r[fields[i]]) != Text(ToValueNode(args[i]))) return false;
                    }
                    return true;
                }).ToList();
            }

            JsonArray Table(string tableName)
            {
                JsonArray table = data[tableName] as JsonArray;
                if (table == null)
                {
                    table = new JsonArray();
                    data[tableName] = table;
                }
                return table;
            }

            string[] KeysOf(string tableName)
            {
                string[] k;
                if (!keys.TryGetValue(tableName, out k)) throw new ArgumentException("iBoxDB stand-in: table not ensured: " + tableName);
                return k;
            }

            int CompareKeys(string tableName, JsonObject a, JsonObject b)
            {
                foreach (string k in KeysOf(tableName))
                {
                    int c = CompareValues(a[k], b[k]);
                    if (c != 0) return c;
                }
                return 0;
            }

            bool KeyMatches(string tableName, JsonObject record, object key)
            {
                return Text(record[KeysOf(tableName)[0]]) == Text(ToValueNode(key));
            }

            static int CompareValues(JsonNode a, JsonNode b)
            {
                if (a != null && b != null && a.GetValueKind() == JsonValueKind.Number && b.GetValueKind() == JsonValueKind.Number)
                {
                    return Number(a).CompareTo(Number(b));
                }
                return string.CompareOrdinal(Text(a), Text(b));
            }

            static double Number(JsonNode node)
            {
                return double.Parse(node.ToJsonString(), NumberStyles.Float, CultureInfo.InvariantCulture);
            }

            static string Text(JsonNode node)
            {
                return node == null ? "null" : node.ToJsonString();
            }

            static JsonNode ToValueNode(object value)
            {
                return value == null ? null : JsonSerializer.SerializeToNode(value, value.GetType(), Options);
            }

            static JsonObject ToNode<T>(T value)
            {
                // The runtime type: a record class may derive from Dictionary<string, object>.
                return (JsonObject)JsonSerializer.SerializeToNode(value, value.GetType(), Options);
            }

            static T FromNode<T>(JsonNode node)
            {
                if (typeof(IDictionary<string, object>).IsAssignableFrom(typeof(T)))
                {
                    T record = Activator.CreateInstance<T>();
                    IDictionary<string, object> dict = (IDictionary<string, object>)record;
                    foreach (KeyValuePair<string, JsonNode> kv in (JsonObject)node)
                    {
                        dict[kv.Key] = Plain(kv.Value);
                    }
                    return record;
                }
                return node.Deserialize<T>(Options);
            }

            /// <summary>A stored value as the plain CLR value it was written from.</summary>
            static object Plain(JsonNode node)
            {
                if (node == null) return null;
                switch (node.GetValueKind())
                {
                    case JsonValueKind.Number:
                        int i;
                        long l;
                        string text = node.ToJsonString();
                        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
                        if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return l;
                        return Number(node);
                    case JsonValueKind.String:
                        return node.GetValue<string>();
                    case JsonValueKind.True:
                    case JsonValueKind.False:
                        return node.GetValue<bool>();
                    default:
                        return node.ToJsonString();
                }
            }

            void Save()
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
                File.WriteAllText(path, data.ToJsonString());
            }
        }
    }

    public class DatabaseConfig
    {
        internal readonly Dictionary<string, string[]> Keys = new Dictionary<string, string[]>();

        /// <summary>Declares a table and its key fields ("Name(20)": field Name, at most 20 long).</summary>
        public DatabaseConfig EnsureTable<T>(string tableName, params string[] keys)
        {
            // The bracketed length is stripped and kept nowhere, so this stub never checks how
            // long a key is, while iBoxDB uses it as the key's size limit.
            Keys[tableName] = keys.Select(k => Regex.Replace(k, @"\(.*\)", "").Trim()).ToArray();
            return this;
        }
    }
}

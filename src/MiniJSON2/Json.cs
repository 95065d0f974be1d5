/*
 * Turns JSON text into plain dictionaries, lists and scalars by parsing with LitJson and walking
 * the JsonData tree recursively. It can then copy such a dictionary onto an object's public
 * instance fields. ToObject matches each field to the first key equal to its name, ignoring case,
 * and Convert coerces the value to the field type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using LitJson;

namespace MiniJSON2
{
    /// <summary>
    /// 小型 JSON 读取：对象为 Dictionary&lt;string, object&gt;，数组为 List&lt;object&gt;，
    /// 整数为 long，小数为 double；格式错误返回 null（由 LitJson 读取）。ToObject 按名字填写对象的公有字段
    /// </summary>
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null)
                return null;
            try
            {
                // Only JsonException is caught; any other exception from parsing reaches the
                // caller.
                return Value(JsonMapper.ToObject(json));
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object Value(JsonData data)
        {
            if (data == null)
                return null;
            if (data.IsObject)
            {
                Dictionary<string, object> dict = new Dictionary<string, object>();
                foreach (string key in data.Keys)
                    dict[key] = Value(data[key]);
                return dict;
            }
            if (data.IsArray)
            {
                List<object> list = new List<object>();
                for (int i = 0; i < data.Count; i++)
                    list.Add(Value(data[i]));
                return list;
            }
            switch (data.GetJsonType())
            {
                case JsonType.String: return (string)data;
                case JsonType.Boolean: return (bool)data;
                case JsonType.Double: return (double)data;
                // Ints are widened to long so callers see one integer type; for example, 5 becomes
                // 5L.
                case JsonType.Int: return (long)(int)data;
                case JsonType.Long: return (long)data;
                default: return null;
            }
        }

        /// <summary>
        /// value 为 Deserialize 得到的对象（字典），按键名（不分大小写）给 target 的同名公有字段赋值
        /// </summary>
        public static void ToObject(object target, object value)
        {
            Dictionary<string, object> dict = value as Dictionary<string, object>;
            if (target == null || dict == null)
                return;
            foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                foreach (KeyValuePair<string, object> item in dict)
                {
                    if (string.Equals(item.Key, field.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        // A field with no matching key keeps its value, and a key with no matching
                        // field is ignored.
                        field.SetValue(target, Convert(item.Value, field.FieldType));
                        break;
                    }
                }
            }
        }

        static object Convert(object value, Type type)
        {
            if (value == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value))
                return value;
            if (type == typeof(string))
                return System.Convert.ToString(value, CultureInfo.InvariantCulture);
            if (type.IsEnum)
                return Enum.Parse(type, value.ToString(), true);
            // Other types go through ChangeType, so a long 3 fills an int field and a double 2.5
            // fills a float; a value that does not fit throws.
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}

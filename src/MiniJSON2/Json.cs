using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace MiniJSON2
{
    /// <summary>
    /// 小型 JSON 读取：对象为 Dictionary&lt;string, object&gt;，数组为 List&lt;object&gt;，
    /// 整数为 long，小数为 double；格式错误返回 null。ToObject 按名字填写对象的公有字段
    /// </summary>
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null)
                return null;
            Parser p = new Parser(json);
            try
            {
                object value = p.ParseValue();
                p.SkipWhite();
                return p.AtEnd ? value : null;
            }
            catch (FormatException)
            {
                return null;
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
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        class Parser
        {
            readonly string s;
            int i;

            public Parser(string json)
            {
                s = json;
            }

            public bool AtEnd
            {
                get { return i >= s.Length; }
            }

            public void SkipWhite()
            {
                while (i < s.Length && char.IsWhiteSpace(s[i]))
                    i++;
            }

            char Next()
            {
                SkipWhite();
                if (i >= s.Length)
                    throw new FormatException();
                return s[i];
            }

            void Expect(string word)
            {
                if (string.CompareOrdinal(s, i, word, 0, word.Length) != 0)
                    throw new FormatException();
                i += word.Length;
            }

            public object ParseValue()
            {
                char c = Next();
                switch (c)
                {
                    case '{':
                        return ParseObject();
                    case '[':
                        return ParseArray();
                    case '"':
                        return ParseString();
                    case 't':
                        Expect("true");
                        return true;
                    case 'f':
                        Expect("false");
                        return false;
                    case 'n':
                        Expect("null");
                        return null;
                    default:
                        return ParseNumber();
                }
            }

            Dictionary<string, object> ParseObject()
            {
                Dictionary<string, object> dict = new Dictionary<string, object>();
                i++;
                if (Next() == '}')
                {
                    i++;
                    return dict;
                }
                while (true)
                {
                    if (Next() != '"')
                        throw new FormatException();
                    string key = ParseString();
                    if (Next() != ':')
                        throw new FormatException();
                    i++;
                    dict[key] = ParseValue();
                    char c = Next();
                    i++;
                    if (c == '}')
                        return dict;
                    if (c != ',')
                        throw new FormatException();
                }
            }

            List<object> ParseArray()
            {
                List<object> list = new List<object>();
                i++;
                if (Next() == ']')
                {
                    i++;
                    return list;
                }
                while (true)
                {
                    list.Add(ParseValue());
                    char c = Next();
                    i++;
                    if (c == ']')
                        return list;
                    if (c != ',')
                        throw new FormatException();
                }
            }

            string ParseString()
            {
                StringBuilder sb = new StringBuilder();
                i++;
                while (true)
                {
                    if (i >= s.Length)
                        throw new FormatException();
                    char c = s[i++];
                    if (c == '"')
                        return sb.ToString();
                    if (c != '\\')
                    {
                        sb.Append(c);
                        continue;
                    }
                    if (i >= s.Length)
                        throw new FormatException();
                    c = s[i++];
                    switch (c)
                    {
                        case 'b': sb.Append('\b'); break;
                        case 'f': sb.Append('\f'); break;
                        case 'n': sb.Append('\n'); break;
                        case 'r': sb.Append('\r'); break;
                        case 't': sb.Append('\t'); break;
                        case 'u':
                            if (i + 4 > s.Length)
                                throw new FormatException();
                            sb.Append((char)System.Convert.ToInt32(s.Substring(i, 4), 16));
                            i += 4;
                            break;
                        default: sb.Append(c); break;
                    }
                }
            }

            object ParseNumber()
            {
                int start = i;
                while (i < s.Length && "+-0123456789.eE".IndexOf(s[i]) >= 0)
                    i++;
                string num = s.Substring(start, i - start);
                long l;
                if (long.TryParse(num, NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
                    return l;
                double d;
                if (double.TryParse(num, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                    return d;
                throw new FormatException();
            }
        }
    }
}

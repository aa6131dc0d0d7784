// Stand-in for Unity's PlayerPrefs: real key-value storage kept in the file "PlayerPrefs.txt" in
// Application.persistentDataPath, written on every change, one "type<TAB>key<TAB>value" a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        static Dictionary<string, object> Values
        {
            get
            {
                var file = FilePath;
                if (values == null || loadedFrom != file)
                {
                    values = new Dictionary<string, object>();
                    loadedFrom = file;
                    if (File.Exists(file))
                    {
                        foreach (var line in File.ReadAllLines(file, Encoding.UTF8))
                        {
                            var parts = line.Split('\t');
                            if (parts.Length != 3)
                            {
                                continue;
                            }
                            var key = Unescape(parts[1]);
                            var text = Unescape(parts[2]);
                            if (parts[0] == "i")
                            {
                                values[key] = int.Parse(text, CultureInfo.InvariantCulture);
                            }
                            else if (parts[0] == "f")
                            {
                                values[key] = float.Parse(text, CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                values[key] = text;
                            }
                        }
                    }
                }
                return values;
            }
        }

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        static void Write()
        {
            var sb = new StringBuilder();
            foreach (var pair in Values)
            {
                var type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                var text = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(text)).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (var i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    i++;
                    sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i]);
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            Write();
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        /// <summary>
        /// A missing key, or one stored as another type, reads as the default.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object value;
            return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
            {
                Write();
            }
        }

        public static void Save()
        {
            // Each Set has already written the file, so this only rewrites it; Unity keeps changes
            // in memory until Save or quit.
            Write();
        }

        /// <summary>
        /// Host hook: the stored value as text, or null when the key is missing.
        /// </summary>
        public static string Peek(string key)
        {
            object value;
            return Values.TryGetValue(key, out value) ? Convert.ToString(value, CultureInfo.InvariantCulture) : null;
        }
    }
}

// Stand-in for the Unity engine: PlayerPrefs, kept in PlayerPrefs.txt beside the running assembly.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// One line per key: key TAB type(i/f/s) TAB value, with backslash, tab and newlines escaped.
    /// Read on first use, rewritten on every change.
    public static class PlayerPrefs
    {
        private static Dictionary<string, KeyValuePair<char, string>> s_values;

        private static string FilePath
        {
            // Unity keeps prefs in a platform store, such as the registry on Windows, not in a
            // text file beside the assembly.
            get { return Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string text = Get(key, 'i');
            return text == null ? defaultValue : int.Parse(text, CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string text = Get(key, 's');
            return text == null ? defaultValue : text;
        }

        public static void SetString(string key, string value)
        {
            Set(key, 's', value ?? "");
        }

        public static void DeleteAll()
        {
            s_values = new Dictionary<string, KeyValuePair<char, string>>();
            if (File.Exists(FilePath))
            {
                File.Delete(FilePath);
            }
        }

        // A value stored with another type reads as missing, as in Unity.
        private static string Get(string key, char type)
        {
            KeyValuePair<char, string> entry;
            if (Values.TryGetValue(key, out entry) && entry.Key == type)
            {
                return entry.Value;
            }
            return null;
        }

        private static void Set(string key, char type, string value)
        {
            Values[key] = new KeyValuePair<char, string>(type, value);
            // This stub writes the file on every change; Unity keeps changes in memory until
            // PlayerPrefs.Save or a normal quit.
            Write();
        }

        private static Dictionary<string, KeyValuePair<char, string>> Values
        {
            get
            {
                if (s_values == null)
                {
                    s_values = new Dictionary<string, KeyValuePair<char, string>>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length == 3 && parts[1].Length == 1)
                            {
                                s_values[Unescape(parts[0])] = new KeyValuePair<char, string>(parts[1][0], Unescape(parts[2]));
                            }
                        }
                    }
                }
                return s_values;
            }
        }

        private static void Write()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, KeyValuePair<char, string>> pair in Values)
            {
                sb.Append(Escape(pair.Key)).Append('\t').Append(pair.Value.Key).Append('\t').Append(Escape(pair.Value.Value)).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString());
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    i++;
                    char n = s[i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}

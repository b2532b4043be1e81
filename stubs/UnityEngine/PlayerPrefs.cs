// Stand-in for the Unity engine: PlayerPrefs, kept in one text file so that saves survive a restart.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// The file holds one entry a line: "s" or "i", a tab, the key, a tab, the value; backslash,
    /// tab, CR and LF in keys and values are written as \\, \t, \r and \n.
    /// </summary>
    public static class PlayerPrefs
    {
        private static string path;
        // A string or an int per key; null until the file is read.
        private static Dictionary<string, object> values;

        /// <summary>
        /// Unity's PlayerPrefs has no such property and keeps its data where the platform sets.
        /// Here the setter also clears the loaded values, so unsaved changes are dropped and the
        /// next read comes from the new file.
        /// </summary>
        public static string filePath
        {
            get
            {
                if (path == null)
                {
                    string fromEnvironment = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                    path = Path.GetFullPath(string.IsNullOrEmpty(fromEnvironment) ? "playerprefs.txt" : fromEnvironment);
                }
                return path;
            }
            set
            {
                path = value == null ? null : Path.GetFullPath(value);
                values = null;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            object value;
            if (Values.TryGetValue(key, out value) && value is string)
            {
                return (string)value;
            }
            return "";
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? "";
        }

        public static int GetInt(string key)
        {
            object value;
            if (Values.TryGetValue(key, out value) && value is int)
            {
                return (int)value;
            }
            return 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
        }

        /// <summary>
        /// Only Save writes the file here, and it writes nothing when no key has been read or set
        /// since the file was last chosen. Unity's PlayerPrefs also writes its data when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            if (values == null)
            {
                return;
            }
            StringBuilder text = new StringBuilder();
            List<string> keys = new List<string>(values.Keys);
            keys.Sort(StringComparer.Ordinal);
            foreach (string key in keys)
            {
                object value = values[key];
                text.Append(value is int ? "i" : "s").Append('\t').Append(Escape(key)).Append('\t');
                text.Append(value is int ? ((int)value).ToString(CultureInfo.InvariantCulture) : Escape((string)value));
                text.Append('\n');
            }
            string file = filePath;
            string directory = Path.GetDirectoryName(file);
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }
            string temp = file + ".tmp";
            File.WriteAllText(temp, text.ToString(), new UTF8Encoding(false));
            File.Move(temp, file, true);
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = Read(filePath);
                }
                return values;
            }
        }

        private static Dictionary<string, object> Read(string file)
        {
            Dictionary<string, object> read = new Dictionary<string, object>();
            if (!File.Exists(file))
            {
                return read;
            }
            foreach (string line in File.ReadAllText(file, Encoding.UTF8).Split('\n'))
            {
                string[] parts = line.TrimEnd('\r').Split('\t');
                if (parts.Length != 3)
                {
                    continue;
                }
                string key = Unescape(parts[1]);
                int number;
                if (parts[0] == "i" && int.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                {
                    read[key] = number;
                }
                else if (parts[0] == "s")
                {
                    read[key] = Unescape(parts[2]);
                }
            }
            return read;
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        private static string Unescape(string s)
        {
            StringBuilder result = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    i++;
                    switch (s[i])
                    {
                        case 't': result.Append('\t'); break;
                        case 'r': result.Append('\r'); break;
                        case 'n': result.Append('\n'); break;
                        default: result.Append(s[i]); break;
                    }
                }
                else
                {
                    result.Append(c);
                }
            }
            return result.ToString();
        }
    }
}

// Stand-in for Unity (UnityEngine.PlayerPrefs): key/value settings kept in a file under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, each Set writes the whole file at once, and there is no GetFloat, SetFloat,
    /// HasKey, DeleteKey, DeleteAll or one-argument GetString.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        // One "kind key=value" line per entry, key and value escaped.
        static Dictionary<string, string> Values
        {
            get
            {
                if (s_values != null) return s_values;
                s_values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                    {
                        int eq = line.IndexOf('=');
                        if (eq > 0) s_values[Unescape(line.Substring(0, eq))] = Unescape(line.Substring(eq + 1));
                    }
                return s_values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("=", "\\e"); }
        static string Unescape(string s) { return s.Replace("\\e", "=").Replace("\\n", "\n").Replace("\\\\", "\\"); }

        static void Set(string key, string value) { Values[key] = value; Save(); }
        static string Get(string key) { string v; return Values.TryGetValue(key, out v) ? v : null; }

        public static void SetInt(string key, int value) { Set(key, "i" + value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s" + value); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v = Get(key); int r;
            return v != null && v[0] == 'i' && int.TryParse(v.Substring(1), NumberStyles.Integer, CultureInfo.InvariantCulture, out r) ? r : defaultValue;
        }
        public static string GetString(string key, string defaultValue)
        {
            string v = Get(key);
            return v != null && v[0] == 's' ? v.Substring(1) : defaultValue;
        }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var kv in Values) sb.Append(Escape(kv.Key)).Append('=').Append(Escape(kv.Value)).Append('\n');
            File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
        }

        // Forgets the cached values so the next read comes from the file (a test's new data folder).
        internal static void Reload() { s_values = null; }
    }
}

// Stand-in for the Unity engine's PlayerPrefs, written for this project from its calls; not Unity's code.
// The values live in a plain-text file: path from the environment variable PLAYERPREFS, by default
// playerprefs.txt in the current folder. One entry a line, `type key=value`:
//   int GetLevel=2
//   string CardSave5={"Count":5,...}
// In strings, \ is written \\ and a line break \n (\r for a carriage return). The file is read at the first
// access and written whole by Save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // Values are int or string; a key holds one type, as in Unity (a Get of another type gives the default).
        private static Dictionary<string, object> values;
        private static string path;

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) { Values[key] = value; }

        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }

        /// <summary>Writes every entry to the file (through a temporary file, so a crash leaves the old one whole).</summary>
        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var pair in Values)
            {
                switch (pair.Value)
                {
                    case int i: sb.Append("int ").Append(pair.Key).Append('=').Append(i.ToString(CultureInfo.InvariantCulture)); break;
                    case string s: sb.Append("string ").Append(pair.Key).Append('=').Append(Escape(s)); break;
                }
                sb.Append('\n');
            }
            try
            {
                string full = Path.GetFullPath(path);
                string dir = Path.GetDirectoryName(full);
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                string tmp = full + ".tmp";
                File.WriteAllText(tmp, sb.ToString(), new UTF8Encoding(false));
                File.Move(tmp, full, true);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                Debug.LogError("PlayerPrefs: cannot write " + path + ": " + e.Message);
            }
        }

        /// <summary>Forgets the in-memory copy; the next access reads the file again.</summary>
        internal static void Reset()
        {
            values = null;
            path = null;
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null) Load();
                return values;
            }
        }

        private static void Load()
        {
            string env = Environment.GetEnvironmentVariable("PLAYERPREFS");
            path = string.IsNullOrEmpty(env) ? Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.txt") : env;
            values = new Dictionary<string, object>();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                if (line.Trim().Length == 0) continue;
                int space = line.IndexOf(' ');
                int eq = space < 0 ? -1 : line.IndexOf('=', space + 1);
                if (eq < 0) { Debug.LogWarning("PlayerPrefs: skipped line: " + line); continue; }
                string type = line.Substring(0, space).Trim();
                string key = line.Substring(space + 1, eq - space - 1).Trim();
                string text = line.Substring(eq + 1);
                if (type == "string") values[key] = Unescape(text);
                else if (type == "int" && int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) values[key] = i;
                else Debug.LogWarning("PlayerPrefs: skipped line: " + line);
            }
        }

        private static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r");

        private static string Unescape(string s)
        {
            if (s.IndexOf('\\') < 0) return s;
            var sb = new StringBuilder(s.Length);
            for (int k = 0; k < s.Length; k++)
            {
                char c = s[k];
                if (c == '\\' && k + 1 < s.Length)
                {
                    char n = s[++k];
                    sb.Append(n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}

// Stand-in for Unity's engine (UnityEngine.PlayerPrefs): int/float/string values in memory, kept in the file EngineHost.PrefsPath names.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(System.StringComparer.Ordinal);
        static string loadedFrom;
        static bool loaded, dirty;

        static SortedDictionary<string, object> Data
        {
            get
            {
                if (!loaded || loadedFrom != EngineHost.PrefsPath) Load();
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Data.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Data.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Data.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static void DeleteAll() { Data.Clear(); dirty = true; }
        public static void Save() { dirty = true; Flush(); }

        static void Set(string key, object value) { Data[key] = value; dirty = true; }

        internal static SortedDictionary<string, object> Copy() { return new SortedDictionary<string, object>(Data, System.StringComparer.Ordinal); }

        static void Load()
        {
            values.Clear();
            loaded = true;
            dirty = false;
            loadedFrom = EngineHost.PrefsPath;
            if (loadedFrom == null || !File.Exists(loadedFrom)) return;
            foreach (string line in File.ReadAllLines(loadedFrom))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                string key = Unescape(p[1]), v = Unescape(p[2]);
                if (p[0] == "i" && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) values[key] = i;
                else if (p[0] == "f" && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) values[key] = f;
                else if (p[0] == "s") values[key] = v;
            }
        }

        internal static void Flush()
        {
            if (!dirty || !loaded) return;
            dirty = false;
            if (loadedFrom == null) return;
            var sb = new StringBuilder();
            foreach (var kv in values)
            {
                string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : System.Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(kind).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            File.WriteAllText(loadedFrom, sb.ToString());
        }

        internal static void Reset() { values.Clear(); loaded = false; dirty = false; }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }
}

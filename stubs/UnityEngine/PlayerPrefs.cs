// Stand-in for Unity's engine: PlayerPrefs, kept in a file under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // key -> [type ("i", "s"), value]
        static Dictionary<string, string[]> s_Values;
        static string s_File;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string[]> Values
        {
            get
            {
                if (s_Values == null || s_File != FilePath) Reload();
                return s_Values;
            }
        }

        internal static void Reload()
        {
            s_File = FilePath;
            s_Values = File.Exists(s_File)
                ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(s_File))
                : new Dictionary<string, string[]>();
        }

        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }

        /// <summary>
        /// Each Set writes the whole file at once, unlike Unity, which writes preferences to disk
        /// on Save or on quit.
        /// </summary>
        static void Set(string key, string type, string value) { Values[key] = new[] { type, value }; Save(); }
        static string Get(string key, string type)
        {
            return Values.TryGetValue(key, out var v) && v[0] == type ? v[1] : null;
        }

        public static void SetInt(string key, int value) { Set(key, "i", value.ToString(CultureInfo.InvariantCulture)); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            var s = Get(key, "i");
            return s == null ? defaultValue : int.Parse(s, CultureInfo.InvariantCulture);
        }
        public static void SetString(string key, string value) { Set(key, "s", value ?? ""); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, "s") ?? defaultValue; }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }
}

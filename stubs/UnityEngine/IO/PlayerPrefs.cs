// Stand-in of Unity's PlayerPrefs (UnityEngine): typed key/value settings kept in a JSON file,
// persistentDataPath/PlayerPrefs.json, written on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // Values are stored with a type prefix ("s:" for strings).
        private static Dictionary<string, string> prefs;
        private static string loadedFrom;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        // Reloads when persistentDataPath points somewhere else.
        private static Dictionary<string, string> Prefs
        {
            get
            {
                string file = FilePath;
                if (prefs == null || loadedFrom != file)
                {
                    loadedFrom = file;
                    prefs = File.Exists(file)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
                        : new Dictionary<string, string>();
                }
                return prefs;
            }
        }

        public static void SetString(string key, string value) { Set(key, "s:" + value); }

        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue)
        {
            string v = Get(key, "s:");
            return v ?? defaultValue;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
        }

        private static void Set(string key, string typed)
        {
            Prefs[key] = typed;
            Save();
        }

        // The value of that type, or null when the key is missing or of another type.
        private static string Get(string key, string prefix)
        {
            string v;
            return Prefs.TryGetValue(key, out v) && v.StartsWith(prefix) ? v.Substring(2) : null;
        }
    }
}

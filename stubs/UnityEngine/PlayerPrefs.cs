// Stand-in for Unity's PlayerPrefs (engine not rebuilt): one dictionary, read from and written to
// persistentDataPath/PlayerPrefs.json ({"int":{..},"string":{..}}) by Save() and at quit.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
    public static class PlayerPrefs {
        const string FileName = "PlayerPrefs.json";
        static Dictionary<string, object> values;

        class Saved {
            public Dictionary<string, int> @int { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> @string { get; set; } = new Dictionary<string, string>();
        }

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, FileName); } }

        static Dictionary<string, object> Values {
            get {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath)) {
                    var saved = JsonSerializer.Deserialize<Saved>(File.ReadAllText(FilePath));
                    foreach (var p in saved.@int) values[p.Key] = p.Value;
                    foreach (var p in saved.@string) values[p.Key] = p.Value;
                }
                return values;
            }
        }

        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }

        public static int GetInt(string key) {
            object v; return Values.TryGetValue(key, out v) && v is int i ? i : 0;
        }
        public static string GetString(string key) {
            object v; return Values.TryGetValue(key, out v) && v is string s ? s : "";
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }

        public static void Save() {
            var saved = new Saved();
            foreach (var p in Values) {
                if (p.Value is int i) saved.@int[p.Key] = i;
                else saved.@string[p.Key] = (string)p.Value;
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(saved, new JsonSerializerOptions { WriteIndented = true }));
        }

        // Host.Reset: the next call reads the file again.
        internal static void Reset() { values = null; }
    }
}

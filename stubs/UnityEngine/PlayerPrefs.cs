// Stand-in for the game engine: saved integers in a KEY=VALUE text file under the persistent data path.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string FileName = "prefs.txt";
        static Dictionary<string, int> values;

        static string FilePath => Path.Combine(Application.persistentDataPath, FileName);

        public static int GetInt(string key) => GetInt(key, 0);

        public static int GetInt(string key, int defaultValue) =>
            Values.TryGetValue(key, out int v) ? v : defaultValue;

        /// <summary>Saves the value and writes the file at once.</summary>
        public static void SetInt(string key, int value)
        {
            if (Values.TryGetValue(key, out int old) && old == value) return;
            values[key] = value;
            // Unlike Unity, which keeps prefs in memory and writes them to disk only on quit or
            // PlayerPrefs.Save(), this stub rewrites the whole file on every changed value.
            Save();
        }

        // Loaded on first use.
        static Dictionary<string, int> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, int>();
                string path = FilePath;
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int eq = line.LastIndexOf('=');
                        if (eq > 0 && int.TryParse(line.Substring(eq + 1).Trim(), NumberStyles.Integer,
                                CultureInfo.InvariantCulture, out int v))
                            values[line.Substring(0, eq)] = v;
                    }
                return values;
            }
        }

        static void Save()
        {
            var lines = values.Keys.OrderBy(k => k, StringComparer.Ordinal)
                .Select(k => k + "=" + values[k].ToString(CultureInfo.InvariantCulture));
            string path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, string.Join("\n", lines) + "\n");
        }

        internal static Dictionary<string, int> Snapshot() =>
            Values.OrderBy(kv => kv.Key, StringComparer.Ordinal).ToDictionary(kv => kv.Key, kv => kv.Value);

        /// <summary>Forgets what is loaded; the next use reads the file again.</summary>
        internal static void Reload() => values = null;
    }
}

// Stand-in for Unity's PlayerPrefs (not Unity's code): values held in memory, read from and saved
// to a readable text file, one "key<TAB>type<TAB>value" a line: playerprefs.txt in the working
// directory, or the file the variable PLAYERPREFS names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, KeyValuePair<char, string>> values;

        static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; } }

        static Dictionary<string, KeyValuePair<char, string>> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, KeyValuePair<char, string>>();
                    if (File.Exists(FilePath))
                        foreach (string[] parts in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                            values[parts[0]] = new KeyValuePair<char, string>(parts[1][0], parts[2]);
                }
                return values;
            }
        }

        /// <summary>Forgets what is in memory, so the next access reads the file again.</summary>
        internal static void Reload() { values = null; }

        static string Get(string key, char type)
        {
            return Values.TryGetValue(key, out var v) && v.Key == type ? v.Value : null;
        }

        static void Set(string key, char type, string value) { Values[key] = new KeyValuePair<char, string>(type, value); }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static string GetString(string key) { return Get(key, 's') ?? ""; }
        public static int GetInt(string key) { return int.Parse(Get(key, 'i') ?? "0", CultureInfo.InvariantCulture); }
        public static float GetFloat(string key) { return float.Parse(Get(key, 'f') ?? "0", CultureInfo.InvariantCulture); }
        public static void SetString(string key, string value) { Set(key, 's', value); }
        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }

        public static void Save()
        {
            // Save rewrites the whole text file with every key held in memory, as tab-separated
            // lines, whereas Unity writes its preferences to the platform's own store, such as the
            // registry on Windows.
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value.Key + "\t" + p.Value.Value));
        }
    }
}

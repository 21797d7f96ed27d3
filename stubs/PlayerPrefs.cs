// A plain stand-in of the Unity engine's PlayerPrefs, not the engine itself: the saved values are
// kept in a text file, one key=value a line, at the path in PLAYERPREFS, else PlayerPrefs.txt here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static string path;
        private static Dictionary<string, int> values;

        /// <summary>Read on first use.</summary>
        private static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    path = Environment.GetEnvironmentVariable("PLAYERPREFS");
                    path = string.IsNullOrEmpty(path) ? "PlayerPrefs.txt" : path;
                    values = new Dictionary<string, int>();
                    foreach (var line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
                    {
                        var split = line.LastIndexOf('=');
                        if (split > 0 && int.TryParse(line.Substring(split + 1), out var value))
                        {
                            values[line.Substring(0, split)] = value;
                        }
                    }
                }
                return values;
            }
        }

        /// <summary>0 for a missing key.</summary>
        public static int GetInt(string key) => Values.TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value) => Values[key] = value;

        public static void DeleteAll() => Values.Clear();

        public static void Save()
        {
            var lines = Values.Select(pair => pair.Key + "=" + pair.Value).ToList();
            File.WriteAllLines(path, lines);
        }
    }
}

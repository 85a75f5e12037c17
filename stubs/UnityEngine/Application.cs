// Stand-in for Unity's Application and PlayerPrefs. PlayerPrefs are kept in a plain text file,
// PlayerPrefs.txt in persistentDataPath (the working folder), written by Save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>
        /// A settable field here, so the network state can be switched by hand; Unity's
        /// internetReachability is read-only and reflects the device.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); }
        }

        /// <summary>
        /// The working folder in this stub; Unity gives a per-application folder chosen by the
        /// platform.
        /// </summary>
        public static string persistentDataPath
        {
            get { return Directory.GetCurrentDirectory(); }
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        /// <summary>Each line: key, type (i, f or s), value, separated by tabs.</summary>
        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] parts = line.Split(new[] { '\t' }, 3);
                            if (parts.Length == 3)
                            {
                                values[parts[0]] = parts[1] == "i" ? int.Parse(parts[2], CultureInfo.InvariantCulture)
                                    : parts[1] == "f" ? (object)float.Parse(parts[2], CultureInfo.InvariantCulture) : parts[2];
                            }
                        }
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object value;
            return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }

        /// <summary>
        /// The Set methods and DeleteAll change memory only, and nothing reaches the file until
        /// Save runs; Unity also writes PlayerPrefs on its own when the application quits.
        /// </summary>
        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                lines.Add(pair.Key + "\t" + type + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            }
            File.WriteAllLines(FilePath, lines);
        }
    }
}

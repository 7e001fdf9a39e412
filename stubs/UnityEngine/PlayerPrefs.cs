// Stand-in for UnityEngine.PlayerPrefs: typed keys kept in memory and in one JSON file (EngineHost.PlayerPrefsFile).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private static readonly object gate = new object();

        public static void SetInt(string key, int value)
        {
            lock (gate) values[key] = value;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            lock (gate) return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            lock (gate) values[key] = value;
        }

        /// <summary>
        /// This stub has no GetFloat(key) without a default, which Unity has.
        /// </summary>
        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            lock (gate) return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            lock (gate) values[key] = value ?? "";
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            lock (gate) return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static bool HasKey(string key)
        {
            lock (gate) return values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            lock (gate) values.Remove(key);
        }

        public static void DeleteAll()
        {
            lock (gate) values.Clear();
        }

        // Writes the keys to EngineHost.PlayerPrefsFile (nothing to do when it is not set).
        public static void Save()
        {
            string file = EngineHost.PlayerPrefsFile;
            if (string.IsNullOrEmpty(file)) return;
            using (MemoryStream ms = new MemoryStream())
            {
                using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = true }))
                {
                    w.WriteStartObject();
                    lock (gate)
                    {
                        foreach (KeyValuePair<string, object> kv in values)
                        {
                            w.WriteStartObject(kv.Key);
                            if (kv.Value is int) w.WriteNumber("int", (int)kv.Value);
                            else if (kv.Value is float) w.WriteString("float", ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture));
                            else w.WriteString("string", (string)kv.Value);
                            w.WriteEndObject();
                        }
                    }
                    w.WriteEndObject();
                }
                string dir = Path.GetDirectoryName(Path.GetFullPath(file));
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                File.WriteAllBytes(file, ms.ToArray());
            }
        }

        // Replaces the keys with the file's (empty when there is no file or it does not exist yet).
        internal static void LoadFrom(string file)
        {
            lock (gate)
            {
                values.Clear();
                if (string.IsNullOrEmpty(file) || !File.Exists(file)) return;
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                {
                    foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                    {
                        JsonElement e;
                        if (p.Value.TryGetProperty("int", out e)) values[p.Name] = e.GetInt32();
                        else if (p.Value.TryGetProperty("float", out e)) values[p.Name] = float.Parse(e.GetString(), CultureInfo.InvariantCulture);
                        else if (p.Value.TryGetProperty("string", out e)) values[p.Name] = e.GetString();
                    }
                }
            }
        }
    }
}

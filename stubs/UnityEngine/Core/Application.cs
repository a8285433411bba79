// Stand-ins for UnityEngine.Application, PlayerPrefs and Debug. The data folder is the one the
// host names; PlayerPrefs is a JSON file in it; Debug prints to standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath
        {
            get { return Engine.DataPath; }
        }

        public static string streamingAssetsPath
        {
            get { return Engine.StreamingAssetsPath; }
        }

        public static string dataPath
        {
            get { return Engine.GameDataPath; }
        }

        public static bool isPlaying
        {
            // This is always true in this stub, unlike Unity, where it is false in the editor
            // outside Play mode.
            get { return true; }
        }

        public static bool isFocused
        {
            // This is always true here, unlike Unity, where it follows whether the player window
            // has focus.
            get { return true; }
        }

        public static void Quit()
        {
            // Unity closes the player here, but this stub only logs the call and raises
            // Engine.QuitRequested.
            Debug.Log("Application.Quit()");
            Engine.QuitRequested = true;
        }

        public static bool CanStreamedLevelBeLoaded(string levelName)
        {
            return Engine.SceneBuilder != null && Engine.SceneBuilder(levelName) != null;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL(" + url + ")");
            // Unity opens the address in the system's browser, but this stub only logs it and
            // records it in Engine.OpenedUrls.
            Engine.OpenedUrls.Add(url);
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, object> s_Values;

        private static string FilePath
        {
            get { return Path.Combine(Engine.DataPath, "PlayerPrefs.json"); }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values == null)
                    s_Values = Read();
                return s_Values;
            }
        }

        internal static void Reset()
        {
            s_Values = null;
        }

        // Each value is kept with its kind: { "key": { "int": 1 } }, { "float": 0.5 }, { "string": "a" }.
        private static Dictionary<string, object> Read()
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            if (!File.Exists(FilePath))
                return values;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath)))
            {
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                {
                    foreach (JsonProperty v in p.Value.EnumerateObject())
                    {
                        if (v.Name == "int")
                            values[p.Name] = v.Value.GetInt32();
                        else if (v.Name == "float")
                            values[p.Name] = JsonSerializer.Deserialize<float>(v.Value.GetRawText(), s_Options);
                        else
                            values[p.Name] = v.Value.GetString();
                    }
                }
            }
            return values;
        }

        private static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions
        {
            WriteIndented = true,
            NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals
        };

        /// <summary>
        /// Every set rewrites the whole JSON file at once, unlike Unity, which keeps changes in
        /// memory until PlayerPrefs.Save or quit. Each entry's kind is taken from its runtime type,
        /// so a value that is neither int nor float is written as "string".
        /// </summary>
        private static void Set(string key, object value)
        {
            Values[key] = value;
            Dictionary<string, Dictionary<string, object>> typed = new Dictionary<string, Dictionary<string, object>>();
            foreach (KeyValuePair<string, object> entry in Values)
            {
                string kind = entry.Value is int ? "int" : entry.Value is float ? "float" : "string";
                typed[entry.Key] = new Dictionary<string, object> { { kind, entry.Value } };
            }
            Directory.CreateDirectory(Engine.DataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(typed, s_Options));
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        /// <summary>
        /// Only the overloads that take a default are given for floats and strings, unlike Unity,
        /// which also has GetFloat(key) and GetString(key).
        /// </summary>
        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            if (!Values.TryGetValue(key, out v))
                return defaultValue;
            if (v is float)
                return (float)v;
            return defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Print(LogType.Log, message);
        }

        /// <summary>
        /// The context argument is ignored in this stub, unlike Unity, where it selects that object
        /// when the message is clicked in the editor Console.
        /// </summary>
        public static void Log(object message, Object context)
        {
            Engine.Print(LogType.Log, message);
        }

        public static void LogWarning(object message)
        {
            Engine.Print(LogType.Warning, message);
        }

        public static void LogWarning(object message, Object context)
        {
            Engine.Print(LogType.Warning, message);
        }

        public static void LogError(object message)
        {
            Engine.Print(LogType.Error, message);
        }

        public static void LogError(object message, Object context)
        {
            Engine.Print(LogType.Error, message);
        }

        public static void LogFormat(Object context, string format, params object[] args)
        {
            Engine.Print(LogType.Log, string.Format(format, args));
        }

        public static void LogFormat(string format, params object[] args)
        {
            Engine.Print(LogType.Log, string.Format(format, args));
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            Engine.Print(LogType.Warning, string.Format(format, args));
        }

        public static void LogWarningFormat(Object context, string format, params object[] args)
        {
            Engine.Print(LogType.Warning, string.Format(format, args));
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            Engine.Print(LogType.Error, string.Format(format, args));
        }

        public static void LogErrorFormat(Object context, string format, params object[] args)
        {
            Engine.Print(LogType.Error, string.Format(format, args));
        }
    }
}

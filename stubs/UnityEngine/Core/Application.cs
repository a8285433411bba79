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
            get { return true; }
        }

        public static bool isFocused
        {
            get { return true; }
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit()");
            Engine.QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL(" + url + ")");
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

        private static Dictionary<string, object> Read()
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            if (!File.Exists(FilePath))
                return values;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath)))
            {
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                {
                    if (p.Value.ValueKind == JsonValueKind.String)
                        values[p.Name] = p.Value.GetString();
                    else if (p.Value.TryGetInt32(out int i))
                        values[p.Name] = i;
                    else
                        values[p.Name] = (float)p.Value.GetDouble();
                }
            }
            return values;
        }

        private static void Set(string key, object value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Engine.DataPath);
            string json = JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true });
            File.WriteAllText(FilePath, json);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            // Stored with a decimal point so that it reads back as a float.
            Set(key, (double)value);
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

        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            if (!Values.TryGetValue(key, out v))
                return defaultValue;
            if (v is double)
                return (float)(double)v;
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

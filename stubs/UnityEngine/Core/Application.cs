// Part of the plain stand-in for the game engine: Application, Time, Resources and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isPlaying
        {
            get { return EngineHost.IsPlaying; }
        }

        public static RuntimePlatform platform
        {
            get { return EngineHost.Platform; }
        }

        public static SystemLanguage systemLanguage
        {
            get { return EngineHost.SystemLanguage; }
        }

        public static string loadedLevelName { get; internal set; } = "";

        public static void LoadLevel(string name)
        {
            EngineHost.QueueLoad(name, null);
        }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            var op = new AsyncOperation();
            // The operation is done once the host runs the load at the end of this frame, where
            // the engine loads in the background over several frames.
            EngineHost.QueueLoad(levelName, op);
            return op;
        }

        public static void OpenURL(string url)
        {
            // Only logs the address, where the engine opens it in the system browser.
            Debug.Log("OpenURL: " + url);
        }
    }

    // Simulated time: the host runs frames of a given unscaled length.
    public static class Time
    {
        internal static double now, real;

        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        internal static int frameCount;

        public static float realtimeSinceStartup
        {
            // Grows only by the simulated frame lengths the host runs, where the engine reads the
            // wall clock.
            get { return (float)real; }
        }
    }

    public static class Resources
    {
        // A registered asset (a GameObject asset gives its component of type T), else a TextAsset from Resources/<path>.*.
        public static T Load<T>(string path) where T : Object
        {
            Object a;
            if (EngineHost.assets.TryGetValue(path, out a))
            {
                var g = a as GameObject;
                if ((object)g != null && typeof(Component).IsAssignableFrom(typeof(T))) return g.GetComponent(typeof(T)) as T;
                return a as T;
            }
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (typeof(T) != typeof(TextAsset) || !Directory.Exists(dir)) return null;
            foreach (var f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
                return new TextAsset { text = File.ReadAllText(f), name = Path.GetFileName(path) } as T;
            return null;
        }
    }

    // Kept in memory.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object v;
            return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }
    }
}

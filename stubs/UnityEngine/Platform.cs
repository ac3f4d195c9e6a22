// Stand-in for the game engine (UnityEngine): saved preferences, scenes, application and device calls.
// Device and OS calls do nothing real here: each writes one line through Debug.Log.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        /// <summary>
        /// Save does nothing here, so values live only in this in-memory dictionary for the run,
        /// whereas Unity writes preferences to persistent storage.
        /// </summary>
        public static void Save() { }
    }

    public static class Application
    {
        public static string productName = "Assembly-CSharp";
        public static int targetFrameRate = -1;
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
        public static void Quit() { Debug.Log("Application.Quit"); }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Handheld
    {
        public static void Vibrate() { Debug.Log("Handheld.Vibrate"); }
    }

    public class AndroidJavaClass
    {
        string className;
        public AndroidJavaClass(string className) { this.className = className; }

        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("AndroidJavaClass " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    // Scene names in build order come from BuildSettings.txt, shipped beside the game's scripts.
    public static class SceneManager
    {
        internal static string[] scenes = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "BuildSettings.txt"));
        internal static Scene active = At(0);
        internal static Scene? pending;

        internal static Scene At(int index) { return new Scene { name = scenes[index], buildIndex = index }; }

        public static Scene GetActiveScene() { return active; }

        // The load takes effect at the end of the current frame.
        public static void LoadScene(int sceneBuildIndex) { pending = At(sceneBuildIndex); }
        /// <summary>
        /// An unknown name gives index -1 here, so At throws IndexOutOfRangeException, whereas
        /// Unity reports an error and loads nothing.
        /// </summary>
        public static void LoadScene(string sceneName) { pending = At(Array.IndexOf(scenes, sceneName)); }
    }
}

// Stand-in for the engine (not the engine itself): the player's services (application, log, saved prefs,
// resources, input, camera, scene loading), written from what the scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Several values are fixed here where Unity reports the real device: isEditor is always false,
    /// systemLanguage is always English, Debug.isDebugBuild is always true and Camera.pixelWidth is
    /// always 1080.
    /// </summary>
    public enum SystemLanguage { English, Polish }

    public enum KeyCode { None, Escape }

    public class HideInInspector : Attribute { }

    public static class Application
    {
        public static event Action quitting;

        public static bool isEditor { get { return false; } }

        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

        /// <summary>
        /// Quit only raises quitting and leaves the process running, while Unity's Quit shuts the
        /// player down.
        /// </summary>
        public static void Quit() { quitting?.Invoke(); }

        public static void OpenURL(string url) { Console.WriteLine("open URL: " + url); }
    }

    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }

        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    /// <summary>
    /// Kept in one file, ~/.config/unity3d/prefs, read at first use and written by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile, Environment.SpecialFolderOption.DoNotVerify), ".config", "unity3d", "prefs");
        private static Dictionary<string, string> prefs;

        private static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs == null)
                    prefs = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
                return prefs;
            }
        }

        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

        public static string GetString(string key) { return Prefs.TryGetValue(key, out string value) ? value : ""; }

        public static void SetString(string key, string value) { Prefs[key] = value; }

        public static void DeleteAll() { Prefs.Clear(); }

        /// <summary>
        /// Prefs reach the file only through Save here, while Unity also writes them to disk on
        /// quit.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, JsonSerializer.Serialize(Prefs));
        }
    }

    public static class Resources
    {
        /// <summary>
        /// A GameObject asset asked for as a component type gives that component.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            EngineHost.assets.TryGetValue(path, out Object asset);
            return asset as T ?? (asset as GameObject)?.GetComponent<T>();
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> found = new List<T>();
            foreach (KeyValuePair<string, Object> asset in EngineHost.assets)
            {
                if (asset.Key.StartsWith(path + "/") && asset.Value is T match)
                    found.Add(match);
            }
            return found.ToArray();
        }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return key == EngineHost.pressedKey; }
    }

    public static class SystemInfo
    {
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
    }

    public static class QualitySettings
    {
        public static int masterTextureLimit { get; set; }
    }

    /// <summary>
    /// The stand-in screen is 1080 x 1920.
    /// </summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// Any Camera found counts as main here, while Unity takes the first enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }

        public int pixelWidth { get { return 1080; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Loads at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName) { EngineHost.pendingScene = sceneName; }
    }
}

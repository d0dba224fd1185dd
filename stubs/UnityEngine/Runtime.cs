// Stand-in for Unity's runtime services: Time, Input, Camera, Resources, PlayerPrefs, Debug,
// Application and SceneManager. The host sets the input and the save file's path.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum KeyCode { Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>The host sets this frame's key and touches; they are cleared after the frame.</summary>
    public static class Input
    {
        private static bool escape;
        private static List<Touch> touchList = new List<Touch>();

        public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && escape; }
        public static int touchCount { get { return touchList.Count; } }
        public static Touch[] touches { get { return touchList.ToArray(); } }

        public static void PressKey(KeyCode key) { escape = true; }
        public static void AddTouch(int fingerId, TouchPhase phase, Vector2 position)
        {
            touchList.Add(new Touch { fingerId = fingerId, phase = phase, position = position });
        }

        internal static void Clear()
        {
            escape = false;
            touchList.Clear();
        }
    }

    /// <summary>An orthographic camera on a 720 x 1280 screen.</summary>
    public class Camera : Behaviour
    {
        public const float ScreenWidth = 720f;
        public const float ScreenHeight = 1280f;

        public float orthographicSize = 5f;
        public float aspect { get { return ScreenWidth / ScreenHeight; } }

        /// <summary>
        /// Returns whichever Camera FindObjectOfType finds, with no tag check, whereas Unity's
        /// Camera.main returns only an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return (Camera)Object.FindObjectOfType(typeof(Camera)); } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / ScreenWidth - 0.5f) * 2f * orthographicSize * aspect,
                c.y + (p.y / ScreenHeight - 0.5f) * 2f * orthographicSize, c.z + p.z);
        }
    }

    public class Sprite : Object { }
    public class Texture2D : Object { }
    public class AudioClip : Object { }

    /// <summary>
    /// Prefabs come from the host's registry (null when missing); sprites, sounds and textures are
    /// blank placeholders named after their path, since the art and sounds are missing.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// The untyped Load looks up only prefabs, so any other asset path gives null here, whereas
        /// Unity loads an asset of any type.
        /// </summary>
        public static Object Load(string path) { return Load<GameObject>(path); }

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject))
            {
                GameObject prefab;
                Engine.prefabs.TryGetValue(path, out prefab);
                return prefab as T;
            }
            // For other types this gives a new empty object even when nothing exists at the path,
            // where Unity gives null.
            T placeholder = (T)Activator.CreateInstance(typeof(T));
            placeholder.name = path;
            return placeholder;
        }
    }

    /// <summary>Kept in a file whose path the host sets; written on Save.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values = new Dictionary<string, string>();
        private static string path;

        internal static void Open(string file)
        {
            path = file;
            values.Clear();
            if (file != null && File.Exists(file))
                foreach (string line in File.ReadAllLines(file))
                {
                    int tab = line.IndexOf('\t');
                    values[line.Substring(0, tab)] = line.Substring(tab + 1);
                }
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return HasKey(key) ? int.Parse(values[key]) : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return HasKey(key) ? float.Parse(values[key], CultureInfo.InvariantCulture) : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return HasKey(key) ? values[key] : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value.ToString(); }
        public static void SetFloat(string key, float value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void SetString(string key, string value) { values[key] = value; }

        public static void Save()
        {
            if (path == null)
                return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in values)
                lines.Add(kv.Key + "\t" + kv.Value);
            File.WriteAllLines(path, lines);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
    }

    public static class Application
    {
        /// <summary>
        /// A fixed string here, whereas Unity reports the version set in the player settings.
        /// </summary>
        public static string version { get { return "1.0.1.7"; } }
        public static int loadedLevel { get { return Engine.activeScene; } }
        public static void OpenURL(string url) { Debug.Log("[open url] " + url); }

        public static void Quit()
        {
            Debug.Log("[quit]");
            Engine.quit = true;
        }
    }

    public class WaitForSeconds
    {
        /// <summary>
        /// The seconds argument is dropped, so this object holds no delay, unlike Unity's.
        /// </summary>
        public WaitForSeconds(float seconds) { }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>A load takes effect at the end of the frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(sceneBuildIndex); }
    }
}

// Stand-in for the Unity engine (UnityEngine.dll): the player's services. Scenes that the host
// registers by name, PlayerPrefs kept in a file, Input and Screen set by the host, Random, Debug
// and print to standard output, Resources.Load handing out blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pending;

        /// <summary>For the host: the code that builds a scene, as the editor's scene file would hold it.</summary>
        public static void Register(string sceneName, Action build) => scenes[sceneName] = build;

        /// <summary>Loads now outside a frame, else at the end of the frame, as Unity does.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!scenes.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pending = sceneName;
            if (!Engine.inFrame) LoadPending();
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string sceneName = pending;
            pending = null;
            Engine.Unload();
            Application.loadedLevelName = sceneName;
            Debug.Log("Loaded scene " + sceneName);
            Engine.Build(scenes[sceneName]);
        }

        internal static void Reset()
        {
            scenes.Clear();
            pending = null;
            Application.loadedLevelName = "";
        }
    }
}

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        /// <summary>
        /// Any available network is reported as LAN and none as NotReachable, so
        /// ReachableViaCarrierDataNetwork, which Unity gives on mobile data, never comes out here.
        /// </summary>
        public static NetworkReachability internetReachability =>
            NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        /// <summary>
        /// Only logs the URL, where Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        /// <summary>Where the prefs are kept between runs; the host or a test may point it elsewhere.</summary>
        public static string path { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SniperGame", "PlayerPrefs.txt");

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                return values;
            }
        }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value.ToString();
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetString(string key, string value) => Values[key] = value;

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + p.Value));
        }

        public static IEnumerable<KeyValuePair<string, string>> All => Values.OrderBy(p => p.Key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);

        public static void LogException(Exception e)
        {
            Engine.errors.Add(e);
            Console.WriteLine("Exception: " + e);
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static float value => (float)generator.NextDouble();
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
        public static float Range(float min, float max) => min + (max - min) * value;
    }

    public static class Resources
    {
        public static Object Load(string path) => Load(path, typeof(GameObject));

        public static Object Load(string path, Type type)
        {
            if (type == typeof(GameObject)) return GameObject.Asset(path);
            // For types other than GameObject, each call makes a new blank instance named by the
            // path, where Unity returns null when no asset of that path and type exists.
            var o = (Object)Activator.CreateInstance(type);
            o.name = path;
            return o;
        }
    }

    public static class Handheld
    {
        /// <summary>
        /// Does nothing, where Unity vibrates the device on handhelds.
        /// </summary>
        public static void Vibrate() { }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 until the host sets them, where Unity reports the real screen or
        /// window size and gives no setter.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public enum KeyCode { None, Escape, Space, Return, UpArrow, DownArrow, LeftArrow, RightArrow }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly List<Touch> touchList = new List<Touch>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<int> buttonsDown = new HashSet<int>(), buttonsUp = new HashSet<int>();

        public static int touchCount => touchList.Count;
        public static Touch GetTouch(int index) => touchList[index];
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);
        public static bool GetMouseButtonUp(int button) => buttonsUp.Contains(button);

        /// <summary>For the host: what the next frame sees. Touches, keys and clicks last one frame.</summary>
        public static void SetTouches(params Touch[] touches)
        {
            touchList.Clear();
            touchList.AddRange(touches);
        }

        public static void PressKey(KeyCode key) => keysDown.Add(key);

        public static void SetMouseButton(int button, bool down) => (down ? buttonsDown : buttonsUp).Add(button);

        internal static void EndFrame()
        {
            touchList.Clear();
            keysDown.Clear();
            buttonsDown.Clear();
            buttonsUp.Clear();
        }
    }
}

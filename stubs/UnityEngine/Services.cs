// Stands in for UnityEngine.Time, Application, Debug, PlayerPrefs, Screen, Random and Input. Time
// follows EngineHost's frames; Application.platform, internetReachability and the Input state are
// settable by the host; PlayerPrefs live in a file under Application.persistentDataPath (the
// environment variable FARM_DATA_PATH moves that folder, e.g. for tests).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Globalization;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8,
        Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Time
    {
        internal static double s_Time;
        static float s_Delta = 1f / 30f, s_UnscaledDelta = 1f / 30f;
        static int s_Frame;

        public static float time { get { return (float)s_Time; } }
        public static float deltaTime { get { return s_Delta; } }
        public static float unscaledDeltaTime { get { return s_UnscaledDelta; } }
        public static int frameCount { get { return s_Frame; } }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float dt)
        {
            s_UnscaledDelta = dt;
            s_Delta = dt * timeScale;
            s_Time += s_Delta;
            s_Frame++;
        }

        internal static void Reset()
        {
            s_Time = 0;
            s_Delta = s_UnscaledDelta = 1f / 30f;
            s_Frame = 0;
            timeScale = 1f;
        }
    }

    public static class Application
    {
        public delegate void LowMemoryCallback();
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        static RuntimePlatform OwnPlatform
        {
            get
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) return RuntimePlatform.WindowsPlayer;
                if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX)) return RuntimePlatform.OSXPlayer;
                return RuntimePlatform.LinuxPlayer;
            }
        }

        /// <summary>The machine's own platform unless the host selects another (stand-in setting).</summary>
        public static RuntimePlatform platform { get; set; } = OwnPlatform;
        /// <summary>Settable by the host (stand-in setting).</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// Always true in this stub; Unity reports false when the code runs in the Editor outside
        /// Play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// A fixed string here, where Unity returns the version set in the player settings.
        /// </summary>
        public static string version { get { return "1.0"; } }

        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("FARM_DATA_PATH");
                if (string.IsNullOrEmpty(p))
                    p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "renvonor", "Farm");
                Directory.CreateDirectory(p);
                return p.Replace('\\', '/');
            }
        }

        public static void Quit() { Quit(0); }
        /// <summary>
        /// The exit code is ignored and the process keeps running: this stub only notifies objects,
        /// saves PlayerPrefs and sets a flag for the host, whereas Unity closes the player.
        /// </summary>
        public static void Quit(int exitCode)
        {
            EngineHost.SendToAll("OnApplicationQuit");
            PlayerPrefs.Save();
            EngineHost.QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            // Unlike Unity, no browser or URL handler is opened; the URL is only recorded for the
            // host and logged.
            EngineHost.OpenedURLs.Add(url);
            Debug.Log("Application.OpenURL: " + url);
        }

        internal static void RaiseLog(string message, string stackTrace, LogType type) { logMessageReceived?.Invoke(message, stackTrace, type); }

        internal static void Reset()
        {
            platform = OwnPlatform;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            targetFrameRate = -1;
        }
    }

    public static class Debug
    {
        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            if (type == LogType.Error || type == LogType.Exception) Console.Error.WriteLine(text);
            else Console.WriteLine(text);
            // Handlers of logMessageReceived get an empty stack trace here, where Unity passes the
            // captured one.
            Application.RaiseLog(text, "", type);
        }

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;
        static string s_Path;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        // One line per key: type letter (i, f, s), the escaped key and the escaped value, tab-separated.
        static Dictionary<string, object> Values
        {
            get
            {
                string path = FilePath;
                if (s_Values != null && s_Path == path) return s_Values;
                s_Path = path;
                s_Values = new Dictionary<string, object>();
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3) continue;
                        string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
                        if (p[0] == "i") s_Values[key] = int.Parse(v, CultureInfo.InvariantCulture);
                        else if (p[0] == "f") s_Values[key] = float.Parse(v, CultureInfo.InvariantCulture);
                        else s_Values[key] = v;
                    }
                return s_Values;
            }
        }

        /// <summary>
        /// Each setter rewrites the whole file at once in this stub, while Unity keeps changes in
        /// memory until Save or a normal quit.
        /// </summary>
        static void Set(string key, object value) { Values[key] = value; Save(); }
        static T Get<T>(string key, T defaultValue) { return Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }

        public static void Save()
        {
            if (s_Values == null) return;
            var lines = new List<string>();
            foreach (var pair in s_Values)
            {
                string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                string v = pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                lines.Add(type + "\t" + Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(v));
            }
            File.WriteAllLines(s_Path, lines);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here, with no other setter than Reset, while Unity reports the real
        /// window or screen size.
        /// </summary>
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        internal static void Reset() { width = 1280; height = 720; }
    }

    public static class Random
    {
        static readonly System.Random s_Random = new System.Random();
        public static float value { get { return (float)s_Random.NextDouble(); } }
        public static int Range(int min, int max) { return min >= max ? min : s_Random.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)s_Random.NextDouble() * (max - min); }
    }

    public static class Input
    {
        static readonly bool[] s_Held = new bool[3], s_Up = new bool[3];
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();

        /// <summary>Settable by the host, in screen pixels (stand-in setting).</summary>
        public static Vector3 mousePosition { get; set; }

        /// <summary>Host side: presses or releases a mouse button; GetMouseButtonUp reports a release until the end of the next frame.</summary>
        public static void SetMouseButton(int button, bool down)
        {
            if (!down && s_Held[button]) s_Up[button] = true;
            s_Held[button] = down;
        }
        /// <summary>Host side: the value GetAxis gives for the axis until set again.</summary>
        public static void SetAxis(string axisName, float value) { s_Axes[axisName] = value; }

        public static bool GetMouseButton(int button) { return s_Held[button]; }
        public static bool GetMouseButtonUp(int button) { return s_Up[button]; }
        /// <summary>
        /// An axis the host never set gives 0 here, where Unity throws an ArgumentException for an
        /// axis that is not set up in the input settings.
        /// </summary>
        public static float GetAxis(string axisName) { return s_Axes.TryGetValue(axisName, out float v) ? v : 0f; }

        internal static void EndFrame()
        {
            Array.Clear(s_Up, 0, 3);
        }
        internal static void Reset()
        {
            Array.Clear(s_Held, 0, 3);
            EndFrame();
            s_Axes.Clear();
            mousePosition = Vector3.zero;
        }
    }
}

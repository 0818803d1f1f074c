// Part of the stand-in for the Unity engine (not the engine): time, input, application, screen,
// system and quality settings, PlayerPrefs (kept in a file) and Debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)Host.now; } }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        None = 0, Escape = 27, A = 97, L = 108
    }

    public struct Touch { public Vector2 position; }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Host.down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return Host.up.Contains(key); }
        public static bool GetButtonDown(string buttonName) { return Host.buttons.Contains(buttonName); }
        public static string[] GetJoystickNames() { return Host.Joysticks ?? new string[0]; }
        public static int touchCount { get { return Host.Touches.Count; } }
        public static Touch GetTouch(int index) { return new Touch { position = Host.Touches[index] }; }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; }
        public static RuntimePlatform platform { get { return Host.Platform; } }
        public static int targetFrameRate = -1;
        public static void LoadLevel(string name) { Host.pendingScene = name; }
        public static void LoadLevel(int index) { LoadLevel(Host.BuildScenes[index]); }
        public static AsyncOperation LoadLevelAsync(string levelName) { LoadLevel(levelName); return Host.pendingOp = new AsyncOperation(); }
        /// <summary>
        /// Unlike Unity, which opens the link in the system browser, this stub opens nothing; it
        /// only records the link in Host.OpenedURLs and prints it.
        /// </summary>
        public static void OpenURL(string url) { Host.OpenedURLs.Add(url); Console.WriteLine("OpenURL: " + url); }
        /// <summary>
        /// Unlike Unity, whose player shuts down on Quit, this stub only saves the prefs, sets
        /// Host.Quit and prints a line, so the calling code keeps running.
        /// </summary>
        public static void Quit() { PlayerPrefs.Save(); Host.Quit = true; Console.WriteLine("Application.Quit"); }
    }

    public static class Screen
    {
        public static int width { get { return Host.ScreenWidth; } }
        public static int height { get { return Host.ScreenHeight; } }
        public static int sleepTimeout = -2;
    }

    public static class SystemInfo { public static bool supportsGyroscope { get { return Host.Gyroscope; } } }

    public static class QualitySettings { public static int vSyncCount = 1; }

    public static class Debug
    {
        public static void Log(object message)
        {
            var s = message == null ? "Null" : message.ToString();
            Host.Log.Add(s);
            Console.WriteLine(s);
        }
    }

    // Kept in memory and in a text file (one "type<TAB>key<TAB>value" line per key), written on
    // Save and on Application.Quit, as Unity does, read on first use.
    public static class PlayerPrefs
    {
        static string path = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? Path.Combine(Path.GetTempPath(), "playerprefs.txt");
        static Dictionary<string, object> store;
        public static string FilePath { get { return path; } set { path = value; store = null; } }
        static Dictionary<string, object> S
        {
            get
            {
                if (store != null) return store;
                store = new Dictionary<string, object>();
                if (File.Exists(path))
                    foreach (var line in File.ReadAllLines(path))
                    {
                        var p = line.Split('\t');
                        if (p.Length != 3) continue;
                        var v = Un(p[2]);
                        store[Un(p[1])] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
                    }
                return store;
            }
        }
        static string Esc(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Un(string s)
        {
            var b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
                char c = s[++i];
                b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return b.ToString();
        }
        internal static void Reset() { store = null; try { File.Delete(path); } catch (Exception) { } }
        public static void Save()
        {
            var dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
            File.WriteAllLines(path, S.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Esc(kv.Key) + "\t" + Esc(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
        }
        static void Set(string key, object value) { S[key] = value; }
        public static void SetString(string key, string value) { Set(key, value); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static string GetString(string key, string defaultValue = "") { return S.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static int GetInt(string key, int defaultValue = 0) { return S.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return S.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static bool HasKey(string key) { return S.ContainsKey(key); }
    }
}

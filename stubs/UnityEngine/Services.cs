// Stand-in for the Unity engine's services: Time, PlayerPrefs (in memory, or in a file the host
// names), Debug (to standard output), Input (set by the host) and Gizmos (draws nothing).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float fixedDeltaTime { get; private set; } = 0.02f;
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        internal static void Reset() { time = 0; deltaTime = 0; frameCount = 0; }
        /// <summary>
        /// Every frame here lasts exactly fixedDeltaTime, whereas Unity's deltaTime is the real
        /// length of the last frame.
        /// </summary>
        internal static void Advance() { frameCount++; deltaTime = fixedDeltaTime; time += fixedDeltaTime; }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        /// <summary>Keeps the prefs in this file (key=value lines): read now, written on each change.</summary>
        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
                }
        }

        static void Write(string key, string value)
        {
            values[key] = value;
            // Each change is written to the file at once, whereas Unity keeps changes in memory
            // until Save is called or the application quits.
            Save();
        }

        public static void Save()
        {
            if (file != null) File.WriteAllLines(file, values.Select(kv => kv.Key + "=" + kv.Value));
        }

        public static void DeleteAll() { values.Clear(); Save(); }
        public static void SetInt(string key, int value) { Write(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Write(key, value ?? ""); }
        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out string s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out string s) ? s : defaultValue;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        static bool buttonDown, buttonHeld, backDown;
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
        public static bool GetMouseButton(int button) { return button == 0 && (buttonHeld || buttonDown); }
        public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && backDown; }
        /// <summary>
        /// An unknown axis reads as 0 here, whereas Unity throws an ArgumentException for an axis
        /// that isn't set up.
        /// </summary>
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }

        // The host's side: what the player does.
        public static void SetMousePosition(float x, float y) { mousePosition = new Vector3(x, y, 0); }
        public static void Click() { buttonDown = true; }
        public static void HoldButton(bool held) { buttonHeld = held; }
        public static void PressBack() { backDown = true; }
        public static void SetAxis(string name, float value) { axes[name] = value; }

        internal static void EndFrame() { buttonDown = false; backDown = false; axes.Remove("Mouse ScrollWheel"); }
        internal static void Reset() { buttonDown = buttonHeld = backDown = false; axes.Clear(); mousePosition = Vector3.zero; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}

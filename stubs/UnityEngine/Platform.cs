// Stand-in for the Unity engine (UnityEngine): screen, application, input, time, logging, JSON and
// the device, only the members that the game's scripts and the host call. Vibration and quitting
// print one line each.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, Android }

    public enum KeyCode { Escape }

    /// <summary>Settable here, for the host and the tests.</summary>
    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
        public static float dpi = 400f;
    }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        /// <summary>Where optionInfo.dat goes: the current folder unless the host or a test sets it.</summary>
        public static string persistentDataPath = ".";

        public static event Action quitting;

        public static void Quit()
        {
            Console.WriteLine("quit");
            if (quitting != null)
                quitting();
        }
    }

    public static class QualitySettings
    {
        public static int antiAliasing;
    }

    public static class Handheld
    {
        public static void Vibrate() { Console.WriteLine("vibrate"); }
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static int touchCount { get { return touches.Count; } }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touches.Count)
                throw new ArgumentException("Index out of bounds.");
            return touches[index];
        }

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>Public fields, handed on to System.Text.Json; malformed text throws ArgumentException.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }

        public static T FromJson<T>(string json)
        {
            try { return JsonSerializer.Deserialize<T>(json, options); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
        }
    }
}

// Stand-in for the Unity engine: Time, Input, Random, Application, Debug and Screen, set by the host's frame loop.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float deltaTime => Engine.frameStep * timeScale;
        public static float smoothDeltaTime => deltaTime;
        public static float time => (float)Engine.time; // scaled time since start
    }

    public enum KeyCode { None = 0, Escape = 27 }

    // The host sets the pointer and tilt and presses keys.
    public sealed class Input
    {
        private static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }

        // Host-facing: the key reads as down during the next frame.
        public static void PressKey(KeyCode key) => pressed.Add(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        internal static void BeginFrame()
        {
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }
    }

    public sealed class Random
    {
        private static int seedValue = Environment.TickCount;
        private static System.Random rng = new System.Random(seedValue);

        public static int seed { get => seedValue; set { seedValue = value; rng = new System.Random(value); } }

        // 0..1, both ends included.
        public static float value => rng.Next(0x1000001) / (float)0x1000000;

        public static float Range(float min, float max) => min + (max - min) * value;
        public static int Range(int min, int max) => min < max ? rng.Next(min, max) : min;
    }

    public sealed class Application
    {
        private static string dataPath;

        public static string persistentDataPath
        {
            get => dataPath ?? Path.Combine(AppContext.BaseDirectory, "PersistentData");
            set => dataPath = value;
        }

        // The level loads at the start of the next frame.
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            var op = new AsyncOperation();
            Engine.Later(() =>
            {
                Engine.LoadLevel(levelName);
                op.progress = 1;
                op.isDone = true;
            });
            return op;
        }

        public static void OpenURL(string url) => Engine.Out.WriteLine("OpenURL: " + url);

        public static void Quit()
        {
            Engine.Out.WriteLine("Application.Quit");
            Engine.quitRequested = true;
        }
    }

    public sealed class Debug
    {
        public static void Log(object message) => Engine.Out.WriteLine(message ?? "Null");
        public static void LogWarning(object message) => Engine.Out.WriteLine("Warning: " + (message ?? "Null"));
        public static void LogError(object message) => Engine.Out.WriteLine("Error: " + (message ?? "Null"));
    }

    public sealed class Screen
    {
        public static float dpi => 0; // not reported, as on many devices
    }
}

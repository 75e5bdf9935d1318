// Stand-in for the game engine (UnityEngine): input, screen, platform, time and log, written from
// the scripts' calls; the host sets each frame's input. Not the engine; see README.md.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        // This frame's input, set by the host and cleared after the frame.
        public static readonly HashSet<string> keysDown = new HashSet<string>();
        public static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();
        public static readonly List<Touch> touches = new List<Touch>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;
        // Stays until the host changes it.
        public static DeviceOrientation deviceOrientation;

        public static bool GetKeyDown(string name) { return keysDown.Contains(name); }
        public static bool GetMouseButtonDown(int button) { return mouseButtonsDown.Contains(button); }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float value) ? value : 0; }

        internal static void EndFrame()
        {
            keysDown.Clear();
            mouseButtonsDown.Clear();
            touches.Clear();
            axes.Clear();
        }
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public float deltaTime;
        public TouchPhase phase;
    }

    public enum TouchPhase { Began, Moved, Stationary }

    public enum DeviceOrientation { Unknown, Portrait, LandscapeLeft }

    public enum ScreenOrientation { AutoRotation, LandscapeLeft, LandscapeRight }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static ScreenOrientation orientation;
    }

    public enum RuntimePlatform { LinuxPlayer, WindowsEditor, OSXEditor }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { System.Console.Error.WriteLine(message); }
    }
}

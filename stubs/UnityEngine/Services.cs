// Part of the engine stand-in (stubs/UnityEngine): time, input, application, logging, prefs, attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal const float step = 1f / 60;
        internal static double now;

        /// <summary>
        /// Always 1/60 of a second in this stub, unlike Unity, which reports the measured time of
        /// the last frame.
        /// </summary>
        public static float deltaTime => step;
        public static float smoothDeltaTime => step;
        public static float time => (float)now;
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        LeftBracket = 91, RightBracket = 93,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static readonly bool[] buttons = new bool[3];
        internal static float mouseX, mouseY, nextX, nextY;

        internal static void NextFrame()
        {
            down = new HashSet<KeyCode>(pressed);
            up = new HashSet<KeyCode>(released);
            pressed.Clear();
            released.Clear();
            mouseX = nextX;
            mouseY = nextY;
            nextX = nextY = 0;
        }

        internal static void Clear()
        {
            held.Clear();
            Array.Clear(buttons, 0, 3);
            NextFrame();
            NextFrame();
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButton(int button) => buttons[button];
        /// <summary>
        /// Always zero here, unlike Unity, which gives the pointer's screen position in pixels.
        /// </summary>
        public static Vector3 mousePosition => Vector3.zero;

        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Mouse X": return mouseX;
                case "Mouse Y": return mouseY;
                // Always zero in this stub, while Unity reports scroll-wheel movement.
                case "Mouse ScrollWheel": return 0;
                // Gives -1, 0 or 1 at once from the held keys, while Unity's default axes ease
                // toward these values over several frames.
                case "Horizontal": return (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1 : 0);
                case "Vertical": return (GetKey(KeyCode.W) || GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.S) || GetKey(KeyCode.DownArrow) ? 1 : 0);
            }
            throw new ArgumentException("Input Axis " + axisName + " is not setup.");
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked,
        Confined
    }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        WindowsPlayer = 2,
        Android = 11,
        LinuxPlayer = 13
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static RuntimePlatform platform => OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
        public static string streamingAssetsPath => AppContext.BaseDirectory.TrimEnd('/', '\\') + "/Player_Data/StreamingAssets";
        public static string persistentDataPath => Directory.GetCurrentDirectory();
        public static string version => "1.0";
        /// <summary>
        /// Always true here, while in Unity it turns false when the window loses focus.
        /// </summary>
        public static bool isFocused => true;
        public static void Quit() => Host.QuitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }

    // Kept in PlayerPrefs.txt in the working folder, one "key=value" a line.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> cache;

        static Dictionary<string, string> Prefs()
        {
            if (cache == null)
            {
                cache = new Dictionary<string, string>();
                if (File.Exists("PlayerPrefs.txt"))
                    foreach (string line in File.ReadAllLines("PlayerPrefs.txt"))
                        if (line.Contains('='))
                            cache[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
            }
            return cache;
        }

        static void Set(string key, string value)
        {
            Prefs()[key] = value;
            File.WriteAllLines("PlayerPrefs.txt", cache.Select(p => p.Key + "=" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0) => Prefs().TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static string GetString(string key, string defaultValue = "") => Prefs().TryGetValue(key, out string v) ? v : defaultValue;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1;

        public RequireComponent(Type requiredComponent, Type requiredComponent2 = null)
        {
            m_Type0 = requiredComponent;
            m_Type1 = requiredComponent2;
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
    }
}

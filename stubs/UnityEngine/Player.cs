// Stand-in for Unity's player services: Application, PlayerPrefs, Debug, Screen, Input, SystemInfo, Handheld and the script attributes.
// There is no device here: input has no touches or keys unless a caller sets them, and Handheld does nothing.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
        WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WP8Player = 20
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string data = Path.Combine(Directory.GetCurrentDirectory(), "Data");
        static string persistent = Path.Combine(Directory.GetCurrentDirectory(), "Persistent");
        /// <summary>A desktop player.</summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static string loadedLevelName { get; internal set; } = "";
        public static string dataPath { get { return data; } set { data = value; } }
        public static string persistentDataPath { get { return persistent; } set { persistent = value; } }
        /// <summary>The player's product name: a setting of the build, given by the host (blank by default).</summary>
        public static string productName { get; set; } = "";
        /// <summary>A desktop on a local network when this machine has a network interface up.</summary>
        public static NetworkReachability internetReachability
        {
            get { return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        public static void LoadLevel(string name) { Engine.QueueLoad(name, false); }
        public static void LoadLevelAdditive(string name) { Engine.QueueLoad(name, true); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.QueueLoad(name, false); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Engine.QueueLoad(name, true); }
        /// <summary>
        /// Unity closes the player here; this stub only sets Engine.QuitRequested, and the running
        /// code goes on.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; }
        /// <summary>
        /// Unity opens the address in the system browser; this stub only writes the address to the
        /// console.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    /// <summary>The player's preferences, kept in memory for the run (a fresh install has none).</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
    }

    public static class Debug
    {
        public static readonly List<string> Errors = new List<string>();
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogError(object message) { Errors.Add(Convert.ToString(message)); Console.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToLandscapeLeft = true;
        public static bool autorotateToLandscapeRight = true;
        /// <summary>
        /// Unity reports the screen's real density; this stub always gives 160.
        /// </summary>
        public static float dpi { get { return 160f; } }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public float deltaTime;
        public TouchPhase phase;
    }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Delete = 127, Menu = 319 }

    /// <summary>No input device: state stays as a caller (the host) sets it: the keys and mouse buttons held down.
    /// A key or button is "down" (or "up") in the first frame it is held (or released).</summary>
    public static class Input
    {
        public static readonly List<Touch> touches = new List<Touch>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly HashSet<int> mouseButtons = new HashSet<int>();
        static readonly HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();
        static readonly HashSet<int> buttonsBefore = new HashSet<int>();
        internal static void EndFrame()
        {
            keysBefore.Clear(); keysBefore.UnionWith(keysDown);
            buttonsBefore.Clear(); buttonsBefore.UnionWith(mouseButtons);
        }
        public static Vector3 mousePosition;
        public static Vector3 acceleration;
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key) && !keysBefore.Contains(key); }
        public static bool GetKey(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetMouseButton(int button) { return mouseButtons.Contains(button); }
        public static bool GetMouseButtonDown(int button) { return mouseButtons.Contains(button) && !buttonsBefore.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return !mouseButtons.Contains(button) && buttonsBefore.Contains(button); }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Unity gives an identifier derived from the device; this stub gives the machine name, so
        /// every run on one machine shares it.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
    }

    public static class Handheld
    {
        public static void Vibrate() { }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    /// <summary>
    /// The constructor keeps nothing of the type it is given. Unity adds the required component
    /// when this one is added; here the attribute can add nothing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

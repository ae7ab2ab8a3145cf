// Stand-in for the Unity engine: Time, Screen, Application, Debug, Input and the enums.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// Advanced by PlayerLoop.Step.
    public static class Time
    {
        internal static double s_time;
        private static float s_deltaTime;
        private static float s_unscaledDeltaTime;
        private static int s_frameCount;
        private static float s_timeScale = 1f;

        public static float time { get { return (float)s_time; } }
        public static float deltaTime { get { return s_deltaTime; } }
        public static float unscaledDeltaTime { get { return s_unscaledDeltaTime; } }
        public static int frameCount { get { return s_frameCount; } }

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value; }
        }

        internal static void Advance(float dt)
        {
            s_frameCount++;
            s_unscaledDeltaTime = dt;
            s_deltaTime = dt * s_timeScale;
            s_time += s_deltaTime;
        }
    }

    /// A fixed portrait screen.
    public static class Screen
    {
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

        public static event Action quitting;
        public static event LogCallback logMessageReceived;

        /// Raises quitting; the host ends its loop on it.
        public static void Quit()
        {
            Action handler = quitting;
            if (handler != null)
            {
                handler();
            }
        }

        internal static void RaiseLog(object message, LogType type)
        {
            LogCallback handler = logMessageReceived;
            if (handler != null)
            {
                string stack = type == LogType.Log ? "" : new System.Diagnostics.StackTrace(2, false).ToString();
                handler(message == null ? "Null" : message.ToString(), stack, type);
            }
        }
    }

    /// Prints nothing itself; messages go to Application.logMessageReceived.
    public static class Debug
    {
        public static void Log(object message)
        {
            Application.RaiseLog(message, LogType.Log);
        }

        public static void LogError(object message)
        {
            Application.RaiseLog(message, LogType.Error);
        }
    }

    /// Key state and mouse position, set by the host.
    public static class Input
    {
        // Each held key with the frame it went down in.
        private static readonly Dictionary<KeyCode, int> s_held = new Dictionary<KeyCode, int>();

        public static Vector3 mousePosition { get; set; }

        /// True only in the first frame of a press, however long the key is then held.
        public static bool GetKeyDown(KeyCode key)
        {
            int frame;
            return s_held.TryGetValue(key, out frame) && frame == Time.frameCount;
        }

        /// Set between frames: a key set down now is down from the next frame on.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                s_held.TryAdd(key, Time.frameCount + 1);
            }
            else
            {
                s_held.Remove(key);
            }
        }
    }

    public enum Space
    {
        World = 0,
        Self = 1,
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        Alpha6 = 54,
        Alpha7 = 55,
        Alpha8 = 56,
        Alpha9 = 57,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Mouse0 = 323,
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2,
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        French = 14,
        German = 15,
        Japanese = 22,
        Korean = 23,
        Spanish = 34,
        ChineseSimplified = 40,
        ChineseTraditional = 41,
        Unknown = 42,
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4,
    }
}

namespace UnityEngine.SceneManagement
{
    /// Present so that the namespace exists (the game has `using UnityEngine.SceneManagement;`).
    public struct Scene
    {
        public string name;
    }
}

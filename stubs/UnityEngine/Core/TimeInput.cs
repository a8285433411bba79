// Stand-ins for UnityEngine.Time and UnityEngine.Input: the clock is the engine's simulated one,
// advanced frame by frame by the host; the keys are those the host presses.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Time changes only when the host calls Advance. For example, Advance(0.02) with timeScale 0.5
    /// adds 0.02 to the unscaled values and 0.01 to deltaTime and time. Input keeps host presses in
    /// a queue until NextFrame moves them into the down, held and up sets that the queries read.
    /// </summary>
    public static class Time
    {
        private static float s_TimeScale = 1f;

        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }

        public static float unscaledTime { get; internal set; }

        public static float unscaledDeltaTime { get; internal set; }

        /// <summary>
        /// Unity reports real wall-clock time here; this stub returns the simulated unscaled clock
        /// instead.
        /// </summary>
        public static float realtimeSinceStartup
        {
            get { return unscaledTime; }
        }

        public static int frameCount { get; internal set; }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = Mathf.Max(0f, value); }
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
            frameCount = 0;
            s_TimeScale = 1f;
        }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * s_TimeScale;
            time += deltaTime;
        }
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> s_Queued = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
        private static readonly HashSet<int> s_MouseQueued = new HashSet<int>();
        private static readonly HashSet<int> s_MouseDown = new HashSet<int>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Down.Contains(key);
        }

        /// <summary>
        /// Unity throws an ArgumentException for a key name it does not know, but this stub maps
        /// that name to KeyCode.None and returns false.
        /// </summary>
        public static bool GetKeyDown(string name)
        {
            return s_Down.Contains(KeyFromName(name));
        }

        public static bool GetKey(KeyCode key)
        {
            return s_Held.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return s_Up.Contains(key);
        }

        public static bool anyKeyDown
        {
            get { return s_Down.Count > 0 || s_MouseDown.Count > 0; }
        }

        /// <summary>
        /// Unity's anyKey also counts held mouse buttons; this stub counts only keys.
        /// </summary>
        public static bool anyKey
        {
            get { return s_Held.Count > 0; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            return s_MouseDown.Contains(button);
        }

        internal static IEnumerable<KeyCode> KeysDown
        {
            get { return s_Down; }
        }

        internal static IEnumerable<KeyCode> KeysUp
        {
            get { return s_Up; }
        }

        // Unity's key names: "a", "1", "space", "return", "f1", "left shift"...
        internal static KeyCode KeyFromName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return KeyCode.None;
            if (name.Length == 1 && char.IsDigit(name[0]))
                return (KeyCode)Enum.Parse(typeof(KeyCode), "Alpha" + name);
            if (name == "enter")
                return KeyCode.KeypadEnter;
            KeyCode key;
            string compact = name.Replace(" ", string.Empty);
            if (Enum.TryParse(compact, true, out key))
                return key;
            return KeyCode.None;
        }

        internal static void Press(KeyCode key)
        {
            s_Queued.Add(key);
        }

        internal static void PressMouse(int button)
        {
            s_MouseQueued.Add(button);
        }

        // Keys pressed since the last frame go down on this one and up on the next.
        internal static void NextFrame()
        {
            s_Up.Clear();
            s_Up.UnionWith(s_Held);
            s_Held.Clear();
            s_Down.Clear();
            s_Down.UnionWith(s_Queued);
            s_Held.UnionWith(s_Queued);
            s_Up.ExceptWith(s_Held);
            s_Queued.Clear();
            s_MouseDown.Clear();
            s_MouseDown.UnionWith(s_MouseQueued);
            s_MouseQueued.Clear();
        }

        internal static void Reset()
        {
            s_Queued.Clear();
            s_Down.Clear();
            s_Held.Clear();
            s_Up.Clear();
            s_MouseQueued.Clear();
            s_MouseDown.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public enum KeyCode
    {
        None,
        Backspace, Tab, Return, Pause, Escape, Space, Delete, KeypadEnter,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt
    }
}

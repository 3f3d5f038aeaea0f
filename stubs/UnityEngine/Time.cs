// Stand-in for Unity's Time, Input, KeyCode and Cursor: simulated time and input, fed by UnityHost.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)Engine.time; } }
        public static float realtimeSinceStartup { get { return (float)Engine.unscaledTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
    }

    /// <summary>
    /// Only a few of Unity's key codes are defined, with Unity's numbers.
    /// </summary>
    public enum KeyCode
    {
        None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        RightShift = 303, LeftShift = 304
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }
        public static string inputString { get; internal set; } = "";
        public static bool anyKeyDown { get { return keysDown.Count > 0; } }

        // A key is held for exactly one frame, so it is down (pressed) in that frame only.
        public static bool GetKey(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        internal static void EndFrame()
        {
            keysDown.Clear();
            inputString = "";
        }

        internal static void Reset()
        {
            keysDown.Clear();
            inputString = "";
            mousePosition = Vector3.zero;
        }
    }

    public static class Cursor
    {
        /// <summary>
        /// Only stored: no cursor is shown or hidden.
        /// </summary>
        public static bool visible { get; set; } = true;
    }
}

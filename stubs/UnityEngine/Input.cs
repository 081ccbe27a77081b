// Stand-in for Unity's engine: Input (mouse and keys, set by the host each frame), the axes and buttons of Unity's
// default input settings that the scripts read, and KeyCode.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public static class Input
    {
        internal static Vector3 s_MousePosition, s_LastMousePosition;
        internal static readonly bool[] s_Held = new bool[3], s_Down = new bool[3], s_Up = new bool[3];
        internal static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>(), s_KeysDown = new HashSet<KeyCode>(), s_KeysUp = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get { return s_MousePosition; } }
        public static bool GetMouseButton(int button) { return s_Held[button]; }
        public static bool GetMouseButtonDown(int button) { return s_Down[button]; }
        public static bool GetMouseButtonUp(int button) { return s_Up[button]; }
        public static bool GetKey(KeyCode key) { return s_Keys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_KeysUp.Contains(key); }
        /// <summary>
        /// Gives the raw value with no smoothing, so keyboard axes jump straight between -1, 0 and
        /// 1, unlike Unity, whose GetAxis eases them by each axis's gravity and sensitivity.
        /// </summary>
        public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }

        // Horizontal/Vertical -1, 0 or 1 from their keys; Mouse X/Y the pointer's move in this frame at the default
        // sensitivity 0.1; there is no wheel, so Mouse ScrollWheel is 0.
        public static float GetAxisRaw(string axisName)
        {
            switch (axisName)
            {
                case "Horizontal": return Keys(KeyCode.D, KeyCode.RightArrow) - Keys(KeyCode.A, KeyCode.LeftArrow);
                case "Vertical": return Keys(KeyCode.W, KeyCode.UpArrow) - Keys(KeyCode.S, KeyCode.DownArrow);
                case "Mouse X": return (s_MousePosition.x - s_LastMousePosition.x) * 0.1f;
                case "Mouse Y": return (s_MousePosition.y - s_LastMousePosition.y) * 0.1f;
                // An unknown axis name gives 0 here, whereas Unity throws an ArgumentException for
                // an axis that is not set up in the input settings.
                default: return 0f;
            }
        }

        public static bool GetButton(string buttonName)
        {
            if (buttonName == "Fire1") return GetKey(KeyCode.LeftControl) || s_Held[0];
            if (buttonName == "Fire2") return GetKey(KeyCode.LeftAlt) || s_Held[1];
            // Unknown button names give false here, whereas Unity throws for these too.
            return false;
        }

        static float Keys(KeyCode a, KeyCode b) { return GetKey(a) || GetKey(b) ? 1f : 0f; }

        internal static void SetButton(int button, bool down)
        {
            if (down && !s_Held[button]) s_Down[button] = true;
            if (!down && s_Held[button]) s_Up[button] = true;
            s_Held[button] = down;
        }
        internal static void SetKey(KeyCode key, bool down)
        {
            if (down && s_Keys.Add(key)) s_KeysDown.Add(key);
            if (!down && s_Keys.Remove(key)) s_KeysUp.Add(key);
        }
        internal static void EndFrame()
        {
            for (int i = 0; i < 3; i++) s_Down[i] = s_Up[i] = false;
            s_KeysDown.Clear();
            s_KeysUp.Clear();
            s_LastMousePosition = s_MousePosition;
        }
        internal static void Reset()
        {
            EndFrame();
            for (int i = 0; i < 3; i++) s_Held[i] = false;
            s_Keys.Clear();
            s_MousePosition = s_LastMousePosition = Vector3.zero;
        }
    }
}

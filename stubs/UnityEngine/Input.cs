// Stand-in for UnityEngine.Input (Unity engine): the pointer and keys as the player sets them. A key or button
// pressed this frame counts as down for GetKeyDown/GetMouseButtonDown during that frame only.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Escape, Space, Return }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
        static int s_KeysFrame = -1;
        static int s_ButtonDownFrame = -1, s_ButtonUpFrame = -1;
        static Vector2 s_LastPosition;

        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition { get; private set; }
        public static bool pointerPressed { get; private set; }

        public static int touchCount => pointerPressed ? 1 : 0;

        public static Touch GetTouch(int index) => new Touch
        {
            fingerId = 0, position = mousePosition, deltaPosition = (Vector2)mousePosition - s_LastPosition,
            phase = s_ButtonDownFrame == Time.frameCount ? TouchPhase.Began : pointerPressed ? TouchPhase.Moved : TouchPhase.Ended,
        };

        public static bool GetKeyDown(KeyCode key) => s_KeysFrame == Time.frameCount && s_KeysDown.Contains(key);
        public static bool GetMouseButton(int button) => button == 0 && pointerPressed;
        public static bool GetMouseButtonDown(int button) => button == 0 && s_ButtonDownFrame == Time.frameCount;
        public static bool GetMouseButtonUp(int button) => button == 0 && s_ButtonUpFrame == Time.frameCount;

        /// <summary>The stand-in's own, for the player: the key counts as pressed in the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            if (s_KeysFrame != Time.frameCount + 1) s_KeysDown.Clear();
            s_KeysFrame = Time.frameCount + 1;
            s_KeysDown.Add(key);
        }

        /// <summary>The stand-in's own, for the player: the pointer presses, moves or is released, in the next frame.</summary>
        public static void SetPointer(Vector2 position, bool pressed)
        {
            s_LastPosition = mousePosition;
            mousePosition = position;
            if (pressed && !pointerPressed) s_ButtonDownFrame = Time.frameCount + 1;
            if (!pressed && pointerPressed) s_ButtonUpFrame = Time.frameCount + 1;
            pointerPressed = pressed;
        }

        internal static void Reset()
        {
            s_KeysDown.Clear();
            s_KeysFrame = s_ButtonDownFrame = s_ButtonUpFrame = -1;
            pointerPressed = false;
            mousePosition = Vector3.zero;
            multiTouchEnabled = true;
        }
    }
}

// Stand-in for UnityEngine.Input: state the host or a test sets through EngineHost; per-frame parts clear after each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static Vector3 mouse;
        private static bool mouseHeld, mouseDown, mouseUp;
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static Touch[] touchList = new Touch[0];

        public static Vector3 mousePosition { get { return mouse; } }

        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 is tracked: buttons 1 and 2, which Unity reports, always give false in
            // this stub.
            return button == 0 && mouseDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseUp;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseHeld;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            float v;
            // An axis never set gives 0 here, unsmoothed. Unity smooths GetAxis values and throws
            // an ArgumentException for an axis name not defined in its input settings.
            return axes.TryGetValue(axisName, out v) ? v : 0f;
        }

        public static int touchCount { get { return touchList.Length; } }

        public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }

        public static Touch GetTouch(int index)
        {
            return touchList[index];
        }

        internal static void SetMouse(Vector3 position, bool held)
        {
            mouse = position;
            if (held && !mouseHeld) mouseDown = true;
            if (!held && mouseHeld) mouseUp = true;
            mouseHeld = held;
        }

        internal static void SetKeyDown(KeyCode key)
        {
            keysDown.Add(key);
        }

        internal static void SetTouches(Touch[] list)
        {
            touchList = list == null ? new Touch[0] : (Touch[])list.Clone();
        }

        internal static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        // After each frame: presses, releases, keys and touches were this frame's only.
        internal static void EndFrame()
        {
            mouseDown = false;
            mouseUp = false;
            keysDown.Clear();
            touchList = new Touch[0];
        }

        internal static void Clear()
        {
            EndFrame();
            mouse = new Vector3(0f, 0f, 0f);
            mouseHeld = false;
            axes.Clear();
        }
    }
}

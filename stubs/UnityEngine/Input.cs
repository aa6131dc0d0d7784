// Stand-in for Unity's Input: the host presses and releases the pointer and keys on separate
// frames, and every reading here follows that (mouse, touches, keys, axes).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static bool down;
        static bool up;
        static bool held;
        static bool moved;
        static Vector3 delta;
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;
        public static bool multiTouchEnabled;

        internal static void Reset()
        {
            down = up = held = moved = false;
            keysDown.Clear();
            keysHeld.Clear();
            keysUp.Clear();
            axes.Clear();
            mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        }

        internal static void Press()
        {
            down = true;
            held = true;
        }

        internal static void Release()
        {
            if (held)
            {
                up = true;
            }
            held = false;
        }

        internal static void Drag(Vector3 by)
        {
            mousePosition += by;
            delta = by;
            moved = true;
        }

        internal static void Key(KeyCode key, bool press)
        {
            if (press)
            {
                keysDown.Add(key);
                keysHeld.Add(key);
            }
            else if (keysHeld.Remove(key))
            {
                keysUp.Add(key);
            }
        }

        /// <summary>
        /// Host hook: the value an axis reads until it is set again.
        /// </summary>
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        internal static void EndFrame()
        {
            down = false;
            up = false;
            moved = false;
            delta = Vector3.zero;
            keysDown.Clear();
            keysUp.Clear();
        }

        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 ever reads; Unity also reports buttons 1 and 2.
            return button == 0 && down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && up;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && held;
        }

        public static int touchCount
        {
            // The mouse counts as one touch here, while Unity's touchCount counts only screen
            // touches.
            get { return held || up ? 1 : 0; }
        }

        public static Touch[] touches
        {
            get { return touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) }; }
        }

        public static Touch GetTouch(int index)
        {
            // The index is ignored, even past touchCount; Unity throws for an out-of-range index.
            var phase = down ? TouchPhase.Began : up ? TouchPhase.Ended : moved ? TouchPhase.Moved : TouchPhase.Stationary;
            return new Touch { fingerId = 0, position = new Vector2(mousePosition.x, mousePosition.y), deltaPosition = new Vector2(delta.x, delta.y), phase = phase };
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return keysUp.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return keysHeld.Contains(key);
        }

        public static bool GetKeyDown(string name)
        {
            return GetKeyDown(ToKeyCode(name));
        }

        public static bool GetKeyUp(string name)
        {
            return GetKeyUp(ToKeyCode(name));
        }

        public static bool GetKey(string name)
        {
            return GetKey(ToKeyCode(name));
        }

        public static float GetAxis(string axisName)
        {
            float value;
            // An axis that was never set reads 0 here; Unity throws an ArgumentException for an
            // axis that is not set up.
            return axes.TryGetValue(axisName, out value) ? value : 0;
        }

        /// <summary>
        /// Key names as Unity writes them: "a", "escape", "space".
        /// </summary>
        public static KeyCode ToKeyCode(string name)
        {
            KeyCode key;
            if (Enum.TryParse(name, true, out key))
            {
                return key;
            }
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }
    }
}

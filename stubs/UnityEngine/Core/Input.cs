// Stand-in of Unity's Input (UnityEngine): state the host sets; Down/Up edges last for the next frame only.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Input state comes from host calls rather than from devices as in Unity. BeginFrame turns
    /// presses and releases since the last frame into the Down/Up results and rebuilds the axes, so
    /// the order of host calls and BeginFrame decides what a script sees.
    /// </summary>
    public static class Input
    {
        static Vector3 mouse;
        static Vector3 lastMouse;
        static readonly bool[] buttons = new bool[3];
        static readonly bool[] pressed = new bool[3], released = new bool[3];
        static readonly bool[] down = new bool[3], up = new bool[3];
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axesSet = new Dictionary<string, float>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get { return mouse; } }

        public static bool GetMouseButton(int button)
        {
            return buttons[button];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return down[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return up[button];
        }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        // Set axes last one frame; "Mouse X"/"Mouse Y" otherwise follow the mouse (0.1 per pixel moved).
        public static float GetAxis(string axisName)
        {
            float v;
            // An axis name that was never set gives 0 in this stub, unlike Unity, which throws for
            // an axis not set up in its input settings.
            return axes.TryGetValue(axisName, out v) ? v : 0f;
        }

        // ---- host side ----

        public static void SetMousePosition(Vector3 position)
        {
            mouse = position;
        }

        public static void SetMouseButton(int button, bool held)
        {
            if (held && !buttons[button])
            {
                pressed[button] = true;
            }
            else if (!held && buttons[button])
            {
                released[button] = true;
            }
            buttons[button] = held;
        }

        public static void SetKey(KeyCode key, bool held)
        {
            if (held && keys.Add(key))
            {
                keysPressed.Add(key);
            }
            else if (!held)
            {
                keys.Remove(key);
            }
        }

        public static void SetAxis(string axisName, float value)
        {
            axesSet[axisName] = value;
        }

        // Start of a frame: the edges and axes since the last frame become visible.
        internal static void BeginFrame()
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                down[i] = pressed[i];
                up[i] = released[i];
                pressed[i] = released[i] = false;
            }
            keysDown.Clear();
            keysDown.UnionWith(keysPressed);
            keysPressed.Clear();
            axes.Clear();
            axes["Mouse X"] = (mouse.x - lastMouse.x) * 0.1f;
            axes["Mouse Y"] = (mouse.y - lastMouse.y) * 0.1f;
            lastMouse = mouse;
            foreach (var kv in axesSet)
            {
                axes[kv.Key] = kv.Value;
            }
            axesSet.Clear();
        }

        internal static void Clear()
        {
            mouse = lastMouse = Vector3.zero;
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i] = pressed[i] = released[i] = down[i] = up[i] = false;
            }
            keys.Clear();
            keysPressed.Clear();
            keysDown.Clear();
            axesSet.Clear();
            axes.Clear();
        }
    }
}

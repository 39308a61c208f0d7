// Stand-in for Unity's input module (UnityEngine.Input, KeyCode, Touch): keys, one pointer and one finger fed by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Escape = 27, Space = 32, Minus = 45, Equals = 61,
        A = 97, C = 99, D = 100, H = 104, N = 110, Q = 113, R = 114, S = 115, V = 118, X = 120, Z = 122
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        struct PointerEvent { public int kind; public Vector2 pos; }

        static readonly List<KeyCode> fed = new List<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly List<PointerEvent> queue = new List<PointerEvent>();
        static bool pointerHeld, pointerDown, pointerUp;
        static Vector2 pointer, delta;
        static GameObject pressed;

        public static void HostKey(KeyCode key) { fed.Add(key); }
        public static void HostPointerDown(float x, float y) { queue.Add(new PointerEvent { kind = 0, pos = new Vector2(x, y) }); }
        public static void HostPointerMove(float x, float y) { queue.Add(new PointerEvent { kind = 1, pos = new Vector2(x, y) }); }
        public static void HostPointerUp() { queue.Add(new PointerEvent { kind = 2 }); }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyDown(string name) { return GetKeyDown(Parse(name)); }

        static KeyCode Parse(string name)
        {
            if (name == "=") return KeyCode.Equals;
            if (name == "-") return KeyCode.Minus;
            // An unknown key name gives KeyCode.None and so reads false here; Unity throws an
            // ArgumentException for an unknown name.
            return Enum.TryParse(name, true, out KeyCode k) ? k : KeyCode.None;
        }

        /// <summary>
        /// Only button 0 is fed, so buttons 1 and 2 always read false, unlike Unity's right and
        /// middle mouse buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && pointerHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && pointerDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && pointerUp; }
        public static Vector3 mousePosition { get { return new Vector3(pointer.x, pointer.y, 0); } }

        /// <summary>
        /// The one pointer also counts as one touch, whereas Unity reports mouse input on a desktop
        /// with touchCount 0.
        /// </summary>
        public static int touchCount { get { return pointerHeld || pointerUp ? 1 : 0; } }
        public static Touch[] touches { get { return touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) }; } }

        public static Touch GetTouch(int index)
        {
            if (index != 0 || touchCount == 0) throw new ArgumentException("Index out of bounds.");
            TouchPhase phase = pointerDown ? TouchPhase.Began : pointerUp ? TouchPhase.Ended
                : delta != Vector2.zero ? TouchPhase.Moved : TouchPhase.Stationary;
            return new Touch { fingerId = 0, position = pointer, phase = phase };
        }

        internal static void FrameStart()
        {
            down.UnionWith(fed);
            fed.Clear();

            Vector2 before = pointer;
            while (queue.Count > 0)
            {
                PointerEvent e = queue[0];
                if (e.kind == 1) pointer = e.pos;
                else if (pointerDown || pointerUp) break;
                else if (e.kind == 0)
                {
                    pointer = e.pos;
                    if (!pointerHeld) { pointerHeld = true; pointerDown = true; }
                }
                else if (pointerHeld) { pointerHeld = false; pointerUp = true; }
                queue.RemoveAt(0);
            }
            delta = pointerDown ? Vector2.zero : pointer - before;

            if (pointerDown)
            {
                pressed = Physics.PickAt(pointer);
                if (pressed != null) EngineLoop.SendMessage(pressed, "OnMouseDown");
            }
            else if (pointerHeld && pressed != null) EngineLoop.SendMessage(pressed, "OnMouseDrag");
            else if (pointerUp && pressed != null)
            {
                GameObject go = pressed;
                pressed = null;
                EngineLoop.SendMessage(go, "OnMouseUp");
                if (Physics.PickAt(pointer) == go) EngineLoop.SendMessage(go, "OnMouseUpAsButton");
            }
        }

        internal static void FrameEnd()
        {
            down.Clear();
            pointerDown = false;
            pointerUp = false;
            delta = Vector2.zero;
        }

        internal static void Reset()
        {
            fed.Clear(); down.Clear(); queue.Clear();
            pointerHeld = pointerDown = pointerUp = false;
            pointer = delta = Vector2.zero;
            pressed = null;
        }
    }
}

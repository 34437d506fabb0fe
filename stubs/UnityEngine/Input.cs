// Stands in for UnityEngine.Input (mouse, touches, keys), fed by the host through EngineInput.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Clear = 12,
        Return = 13,
        Pause = 19,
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
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        I = 105,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        N = 110,
        O = 111,
        P = 112,
        Q = 113,
        R = 114,
        S = 115,
        T = 116,
        U = 117,
        V = 118,
        W = 119,
        X = 120,
        Y = 121,
        Z = 122,
        Delete = 127,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Insert = 277,
        Home = 278,
        End = 279,
        PageUp = 280,
        PageDown = 281,
        F1 = 282,
        F2 = 283,
        F3 = 284,
        F4 = 285,
        F5 = 286,
        F6 = 287,
        F7 = 288,
        F8 = 289,
        F9 = 290,
        F10 = 291,
        F11 = 292,
        F12 = 293,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308,
        Menu = 319,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }

    public static class Input
    {
        internal static Vector3 s_MousePosition;
        internal static readonly bool[] s_Mouse = new bool[3];
        internal static readonly bool[] s_MouseDown = new bool[3];
        internal static readonly bool[] s_MouseUp = new bool[3];
        internal static readonly List<Touch> s_Touches = new List<Touch>();
        internal static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();

        /// <summary>
        /// Here the position changes only when a queued EngineInput step sets it, while Unity
        /// updates it from the real pointer every frame.
        /// </summary>
        public static Vector3 mousePosition
        {
            get { return s_MousePosition; }
        }

        public static bool GetMouseButton(int button)
        {
            return button >= 0 && button < 3 && s_Mouse[button];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button >= 0 && button < 3 && s_MouseDown[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button >= 0 && button < 3 && s_MouseUp[button];
        }

        public static int touchCount
        {
            get { return s_Touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= s_Touches.Count)
            {
                throw new ArgumentException("Index out of bounds.");
            }
            return s_Touches[index];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_KeysDown.Contains(key);
        }

        // The loop's input step: clears last frame's edges, then applies the host's next step.
        internal static void BeginFrame()
        {
            for (int i = 0; i < 3; i++)
            {
                s_MouseDown[i] = false;
                s_MouseUp[i] = false;
            }
            s_KeysDown.Clear();
            for (int i = s_Touches.Count - 1; i >= 0; i--)
            {
                Touch t = s_Touches[i];
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                {
                    s_Touches.RemoveAt(i);
                    continue;
                }
                t.phase = TouchPhase.Stationary;
                s_Touches[i] = t;
            }
            EngineInput.RunStep();
        }
    }

    /// <summary>
    /// Stand-in only: the host's input queue. Each call queues steps, one step per frame, applied
    /// at the next frames' input step (before Update).
    /// </summary>
    public static class EngineInput
    {
        static readonly Queue<Action> s_Steps = new Queue<Action>();

        internal static void RunStep()
        {
            if (s_Steps.Count > 0)
            {
                Action a = s_Steps.Dequeue();
                try
                {
                    a();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        static Vector2 ScreenCenter()
        {
            return new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
        }

        /// <summary>
        /// Next frame: pointer enter, down, up, click and exit through the EventSystem to the target
        /// (bubbling to parents as ExecuteHierarchy), and OnMouseDown/OnMouseUp/OnMouseUpAsButton
        /// sent to the target's scripts.
        /// </summary>
        public static void Click(GameObject target)
        {
            s_Steps.Enqueue(delegate
            {
                if (!target)
                {
                    return;
                }
                Vector2 pos = ScreenCenter();
                Input.s_MousePosition = new Vector3(pos.x, pos.y, 0f);
                PointerEventData data = new PointerEventData(EventSystem.current);
                data.eligibleForClick = true;

                ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerEnterHandler);
                GameObject pressed = ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler);
                if (pressed == null)
                {
                    pressed = ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
                }
                if (target)
                {
                    // Here OnMouseDown, OnMouseUp and OnMouseUpAsButton go to the target with no
                    // raycast or collider check, while Unity sends them only to a collider under
                    // the pointer.
                    target.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
                }

                if (pressed != null)
                {
                    ExecuteEvents.Execute(pressed, data, ExecuteEvents.pointerUpHandler);
                }
                GameObject clickHandler = target ? ExecuteEvents.GetEventHandler<IPointerClickHandler>(target) : null;
                if (pressed != null && pressed == clickHandler && data.eligibleForClick)
                {
                    ExecuteEvents.Execute(pressed, data, ExecuteEvents.pointerClickHandler);
                }
                if (target)
                {
                    target.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
                    target.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
                }
                if (target)
                {
                    ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerExitHandler);
                }
            });
        }

        /// <summary>
        /// Over the next three frames: finger (and mouse button 0) down at from, moved to to, up.
        /// Both the mouse API and the touch API report it.
        /// </summary>
        public static void Swipe(Vector2 from, Vector2 to)
        {
            s_Steps.Enqueue(delegate
            {
                Input.s_MousePosition = new Vector3(from.x, from.y, 0f);
                Input.s_Mouse[0] = true;
                Input.s_MouseDown[0] = true;
                Touch t = new Touch();
                t.position = from;
                t.phase = TouchPhase.Began;
                Input.s_Touches.Clear();
                Input.s_Touches.Add(t);
            });
            s_Steps.Enqueue(delegate
            {
                Input.s_MousePosition = new Vector3(to.x, to.y, 0f);
                SetTouch(to, TouchPhase.Moved);
            });
            s_Steps.Enqueue(delegate
            {
                Input.s_MousePosition = new Vector3(to.x, to.y, 0f);
                Input.s_Mouse[0] = false;
                Input.s_MouseUp[0] = true;
                SetTouch(to, TouchPhase.Ended);
            });
        }

        static void SetTouch(Vector2 pos, TouchPhase phase)
        {
            Touch t = Input.s_Touches.Count > 0 ? Input.s_Touches[0] : new Touch();
            t.position = pos;
            t.phase = phase;
            if (Input.s_Touches.Count > 0)
            {
                Input.s_Touches[0] = t;
            }
            else
            {
                Input.s_Touches.Add(t);
            }
        }

        /// <summary>Next frame: the key goes down (GetKeyDown true); the frame after, up.</summary>
        public static void PressKey(KeyCode key)
        {
            s_Steps.Enqueue(delegate
            {
                Input.s_KeysDown.Add(key);
            });
            // The frame after, up: an empty step, kept so that later input still waits for it.
            s_Steps.Enqueue(delegate
            {
            });
        }
    }
}

// Stand-in for UnityEngine.Input, Touch, TouchPhase and KeyCode (Unity engine). There is no device: the host
// (StandIn.Player) says what the finger or keyboard does. A tap is a touch that begins in one frame and ends in
// the next, with mouse button 0 down then up at the tapped object's screen point; a drag holds it down while the
// point moves over the frames between; a key is down for one frame and up the next. Physics.Raycast hits the
// touched object during those frames.
using System.Collections.Generic;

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
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public sealed class Input
    {
        internal sealed class FrameState
        {
            public TouchPhase? Touch;
            public bool MouseDown, MouseHeld, MouseUp;
            public KeyCode? KeyDown, KeyUp;
            public GameObject Target;
            public Vector3? Mouse;
        }

        static readonly Queue<FrameState> s_Queue = new Queue<FrameState>();
        static FrameState s_Now = new FrameState();
        static Vector3 s_MousePosition, s_MouseDelta;
        static Gyroscope s_Gyro;

        internal static void NextFrame()
        {
            s_Now = s_Queue.Count > 0 ? s_Queue.Dequeue() : new FrameState();
            Vector3 last = s_MousePosition;
            if (s_Now.Mouse.HasValue) s_MousePosition = s_Now.Mouse.Value;
            s_MouseDelta = s_MousePosition - last;
        }

        internal static void Reset()
        {
            s_Queue.Clear();
            s_Now = new FrameState();
            s_MousePosition = Vector3.zero;
        }

        // The next two frames: press at the point, then release.
        internal static void QueueTap(GameObject target, Vector3 screenPoint)
        {
            s_MousePosition = screenPoint;
            s_Queue.Enqueue(new FrameState { Touch = TouchPhase.Began, MouseDown = true, MouseHeld = true, Target = target });
            s_Queue.Enqueue(new FrameState { Touch = TouchPhase.Ended, MouseUp = true, Target = target });
        }

        // A drag: press at `from`, then `frames` frames held while moving to `to`, then release there.
        internal static void QueueDrag(GameObject target, Vector3 from, Vector3 to, int frames)
        {
            s_Queue.Enqueue(new FrameState { Touch = TouchPhase.Began, MouseDown = true, MouseHeld = true, Target = target, Mouse = from });
            for (int i = 1; i <= frames; i++)
                s_Queue.Enqueue(new FrameState { Touch = TouchPhase.Moved, MouseHeld = true, Target = target, Mouse = Vector3.Lerp(from, to, (float)i / frames) });
            s_Queue.Enqueue(new FrameState { Touch = TouchPhase.Ended, MouseUp = true, Target = target, Mouse = to });
        }

        internal static void QueueKey(KeyCode key)
        {
            s_Queue.Enqueue(new FrameState { KeyDown = key });
            s_Queue.Enqueue(new FrameState { KeyUp = key });
        }

        // The object a tap touches in this frame (null when no tap is in progress).
        internal static GameObject TapTarget { get { return s_Now.Target; } }

        public static int touchCount { get { return s_Now.Touch.HasValue ? 1 : 0; } }

        public static Touch GetTouch(int index)
        {
            if (index != 0 || !s_Now.Touch.HasValue) throw new UnityException("Index out of bounds.");
            return new Touch
            {
                fingerId = 0,
                position = new Vector2(s_MousePosition.x, s_MousePosition.y),
                deltaPosition = new Vector2(s_MouseDelta.x, s_MouseDelta.y),
                deltaTime = Time.deltaTime,
                tapCount = 1,
                phase = s_Now.Touch.Value
            };
        }

        public static Vector3 mousePosition { get { return s_MousePosition; } }

        public static bool GetMouseButton(int button) { return button == 0 && s_Now.MouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_Now.MouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_Now.MouseUp; }

        public static bool GetKey(KeyCode key) { return s_Now.KeyDown == key; }
        public static bool GetKeyDown(KeyCode key) { return s_Now.KeyDown == key; }
        public static bool GetKeyUp(KeyCode key) { return s_Now.KeyUp == key; }

        public static float GetAxis(string axisName) { return 0f; }

        public static Gyroscope gyro
        {
            get
            {
                if (s_Gyro == null) s_Gyro = new Gyroscope();
                return s_Gyro;
            }
        }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52,
        Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Home = 278,
        Menu = 319,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }
}

// Stand-in for Unity (UnityEngine.Input): touches, mouse and keys that the host queues, one frame's worth at a time.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        // What one frame sees: its touches, the mouse, the keys pressed and released, and a UI click.
        class FrameInput
        {
            public Touch[] touches = new Touch[0];
            public Vector2? mouse;
            public bool mouseDown, mouseUp, mouseHeld;
            public KeyCode? keyDown, keyUp;
            public string click;
        }

        static readonly Queue<FrameInput> s_queue = new Queue<FrameInput>();
        static FrameInput s_frame = new FrameInput();
        static Vector3 s_mousePosition;

        public static int touchCount { get { return s_frame.touches.Length; } }
        public static Touch GetTouch(int index) { return s_frame.touches[index]; }
        public static Vector3 mousePosition { get { return s_mousePosition; } }
        public static bool GetKeyDown(KeyCode key) { return s_frame.keyDown == key; }

        // ---- the host's queue ----

        // A tap: the finger goes down in one frame and up in the next.
        internal static void QueueTap(Vector2 p)
        {
            s_queue.Enqueue(new FrameInput { touches = new[] { new Touch(p, Vector2.zero, TouchPhase.Began) }, mouse = p, mouseDown = true });
            s_queue.Enqueue(new FrameInput { touches = new[] { new Touch(p, Vector2.zero, TouchPhase.Ended) }, mouse = p, mouseUp = true });
        }

        // A swipe: down, a move halfway, a move to the end and up, over four frames.
        internal static void QueueSwipe(Vector2 from, Vector2 to)
        {
            Vector2 mid = (from + to) * 0.5f;
            s_queue.Enqueue(new FrameInput { touches = new[] { new Touch(from, Vector2.zero, TouchPhase.Began) }, mouse = from, mouseDown = true });
            s_queue.Enqueue(new FrameInput { touches = new[] { new Touch(mid, mid - from, TouchPhase.Moved) }, mouse = mid, mouseHeld = true });
            s_queue.Enqueue(new FrameInput { touches = new[] { new Touch(to, to - mid, TouchPhase.Moved) }, mouse = to, mouseHeld = true });
            s_queue.Enqueue(new FrameInput { touches = new[] { new Touch(to, Vector2.zero, TouchPhase.Ended) }, mouse = to, mouseUp = true });
        }

        internal static void QueueKey(KeyCode key)
        {
            s_queue.Enqueue(new FrameInput { keyDown = key });
            s_queue.Enqueue(new FrameInput { keyUp = key });
        }

        internal static void QueueClick(string path) { s_queue.Enqueue(new FrameInput { click = path }); }

        internal static void BeginFrame()
        {
            s_frame = s_queue.Count > 0 ? s_queue.Dequeue() : new FrameInput();
            if (s_frame.mouse.HasValue) s_mousePosition = s_frame.mouse.Value;
            if (s_frame.click != null) EventSystems.EventSystem.DeliverClick(s_frame.click);
        }

        internal static void Reset() { s_queue.Clear(); s_frame = new FrameInput(); s_mousePosition = Vector3.zero; }
    }

    public struct Touch
    {
        public Touch(Vector2 position, Vector2 deltaPosition, TouchPhase phase)
        {
            this.position = position; this.deltaPosition = deltaPosition; this.phase = phase;
            fingerId = 0; deltaTime = Time.FrameLength; tapCount = 1;
        }
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public float deltaTime;
        public int tapCount;
        public TouchPhase phase;
    }

    public enum TouchPhase { Began, Moved, Ended = 3 }
}

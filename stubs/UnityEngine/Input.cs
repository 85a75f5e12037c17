// Stand-in for Unity's Input: the touches of the current frame, given beforehand by the
// stand-in's own Input.SetTouches; there is no keyboard.
namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public enum KeyCode
    {
        None = 0,
        S = 115
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static Touch[] current = new Touch[0];
        private static Touch[] coming = new Touch[0];

        /// <summary>The touches of the coming frame (the stand-in's own call).</summary>
        public static void SetTouches(params Touch[] touches)
        {
            coming = touches;
        }

        internal static void BeginFrame()
        {
            current = coming;
            coming = new Touch[0];
        }

        internal static void EndFrame()
        {
            current = new Touch[0];
        }

        public static Touch[] touches
        {
            get { return (Touch[])current.Clone(); }
        }

        public static int touchCount
        {
            get { return current.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return current[index];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }
    }
}

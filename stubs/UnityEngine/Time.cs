// Stand-in for Unity's Time: the player loop's game clock, 1/60 s a frame.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; } = 1f / 60f;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }
}

// Stand-in for Unity's Random: Range(int, int) excludes its maximum, Range(float, float)
// includes it; InitState seeds it, for tests.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        public static int Range(int min, int max)
        {
            return max > min ? generator.Next(min, max) : min;
        }

        public static float Range(float min, float max)
        {
            // Draws from [0, 1] with both ends included.
            float t = generator.Next(0, 16777217) / 16777216f;
            return min + (max - min) * t;
        }
    }
}

// Stand-in for UnityEngine.Random (Unity engine): a seeded generator, set back to the same seed when the engine
// is reset, so that every run is the same.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Random = new System.Random(0);

        internal static void Reset() => s_Random = new System.Random(0);

        /// <summary>An int from min up to but not including max (min when max is not above it).</summary>
        public static int Range(int min, int max) => max > min ? s_Random.Next(min, max) : min;

        /// <summary>A float from min to max, both included.</summary>
        public static float Range(float min, float max) => min + (float)s_Random.NextDouble() * (max - min);

        public static float value => (float)s_Random.NextDouble();
    }
}

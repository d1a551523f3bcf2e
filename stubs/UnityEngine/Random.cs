// Stand-in for the engine's Random: one seedable generator for the whole game.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) => generator = new System.Random(seed);

        // The maximum is excluded.
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);

        public static float Range(float min, float max) => min + (max - min) * value;

        /// <summary>
        /// This value never reaches 1, unlike Unity's Random.value, which can return 1, so the
        /// float Range here never returns max.
        /// </summary>
        public static float value => (float)generator.NextDouble();

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 point;
                do point = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                while (point.magnitude > 1f);
                return point;
            }
        }
    }
}

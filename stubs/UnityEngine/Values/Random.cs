// Stand-in for UnityEngine.Random: one seedable generator behind the engine's calls.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Generator = new System.Random();

        public static void InitState(int seed)
        {
            s_Generator = new System.Random(seed);
        }

        // In [0, 1], both ends included.
        public static float value
        {
            get { return s_Generator.NextInt64(0, (1L << 24) + 1) / (float)(1 << 24); }
        }

        // In [minInclusive, maxExclusive); min when both are equal; (max, min] when max < min.
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive)
                return s_Generator.Next(minInclusive, maxExclusive);
            if (minInclusive > maxExclusive)
                return minInclusive - s_Generator.Next(0, minInclusive - maxExclusive);
            return minInclusive;
        }

        // In [minInclusive, maxInclusive].
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }

        // A point spread evenly inside the circle of radius 1.
        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = s_Generator.NextDouble() * 2.0 * Math.PI;
                double radius = Math.Sqrt(s_Generator.NextDouble());
                return new Vector2((float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle)));
            }
        }
    }
}

// Stand-in for Unity (UnityEngine.Random): seedable pseudo-random numbers (seed 0 by default so runs repeat).
using System;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_rng = new System.Random(0);

        public static void InitState(int seed) { s_rng = new System.Random(seed); }

        static float Next01() => (float)s_rng.NextDouble();

        public static float value => Next01();

        // Float range: [min, max].
        public static float Range(float minInclusive, float maxInclusive)
            => minInclusive + (maxInclusive - minInclusive) * Next01();

        // Int range: [min, max); if min > max, returns (max, min]; if equal, min.
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive) return s_rng.Next(minInclusive, maxExclusive);
            if (minInclusive > maxExclusive) return minInclusive - s_rng.Next(0, minInclusive - maxExclusive);
            return minInclusive;
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                while (true)
                {
                    var v = new Vector3(Next01() * 2f - 1f, Next01() * 2f - 1f, Next01() * 2f - 1f);
                    float sqr = v.sqrMagnitude;
                    if (sqr <= 1f && sqr > 1e-6f) return v / (float)Math.Sqrt(sqr);
                }
            }
        }
    }
}

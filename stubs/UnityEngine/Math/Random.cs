// Part of the Unity engine stand-in: UnityEngine.Random, the shared pseudo-random generator.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unity's static random number generator: one System.Random underneath, seeded from the clock
    /// at start-up or by InitState.
    /// </summary>
    public static class Random
    {
        // value is one of 2^24 + 1 evenly spaced steps from 0 to 1, both ends included.
        private const int ValueSteps = 1 << 24;

        private static readonly object sync = new object();
        private static int currentSeed = Environment.TickCount ^ Guid.NewGuid().GetHashCode();
        private static System.Random generator = new System.Random(currentSeed);

        /// <summary>A random float from 0.0 to 1.0, both included.</summary>
        public static float value
        {
            get
            {
                int step;
                lock (sync) step = generator.Next(ValueSteps + 1);
                return step / (float)ValueSteps;
            }
        }

        /// <summary>A random float from minInclusive to maxInclusive, both included (the order of the two does not matter).</summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = value;
            return minInclusive + (maxInclusive - minInclusive) * t;
        }

        /// <summary>
        /// A random int from minInclusive up to, but not including, maxExclusive; minInclusive when
        /// the two are equal. When maxExclusive is the smaller, the result lies in (maxExclusive, minInclusive].
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive) return minInclusive;
            lock (sync)
            {
                if (minInclusive < maxExclusive)
                    return (int)((long)minInclusive + generator.NextInt64((long)maxExclusive - minInclusive));
                return (int)((long)minInclusive - generator.NextInt64((long)minInclusive - maxExclusive));
            }
        }
    }
}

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

        /// <summary>Starts the generator afresh from the given seed, so that the same numbers follow.</summary>
        public static void InitState(int seed)
        {
            lock (sync)
            {
                currentSeed = seed;
                generator = new System.Random(seed);
            }
        }

        /// <summary>The last seed the generator was started from; setting it calls InitState.</summary>
        public static int seed
        {
            get { lock (sync) return currentSeed; }
            set { InitState(value); }
        }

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

        /// <summary>A random point inside or on a circle of radius 1, evenly spread.</summary>
        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle, radius;
                lock (sync)
                {
                    angle = generator.NextDouble() * 2.0 * Math.PI;
                    radius = Math.Sqrt(generator.NextDouble());
                }
                return new Vector2((float)(Math.Cos(angle) * radius), (float)(Math.Sin(angle) * radius));
            }
        }

        /// <summary>A random point inside or on a sphere of radius 1, evenly spread.</summary>
        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 direction = onUnitSphere;
                double radius;
                lock (sync) radius = Math.Pow(generator.NextDouble(), 1.0 / 3.0);
                return direction * (float)radius;
            }
        }

        /// <summary>A random point on the surface of a sphere of radius 1.</summary>
        public static Vector3 onUnitSphere
        {
            get
            {
                double z, angle;
                lock (sync)
                {
                    z = generator.NextDouble() * 2.0 - 1.0;
                    angle = generator.NextDouble() * 2.0 * Math.PI;
                }
                double r = Math.Sqrt(Math.Max(0.0, 1.0 - z * z));
                return new Vector3((float)(r * Math.Cos(angle)), (float)(r * Math.Sin(angle)), (float)z);
            }
        }

        /// <summary>A random rotation, evenly spread.</summary>
        public static Quaternion rotation
        {
            get
            {
                double u1, u2, u3;
                lock (sync)
                {
                    u1 = generator.NextDouble();
                    u2 = generator.NextDouble();
                    u3 = generator.NextDouble();
                }
                double a = Math.Sqrt(1.0 - u1), b = Math.Sqrt(u1);
                return new Quaternion(
                    (float)(a * Math.Sin(2.0 * Math.PI * u2)),
                    (float)(a * Math.Cos(2.0 * Math.PI * u2)),
                    (float)(b * Math.Sin(2.0 * Math.PI * u3)),
                    (float)(b * Math.Cos(2.0 * Math.PI * u3)));
            }
        }
    }
}

// Stand-in for UnityEngine.Random (Unity engine): real value maths.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Draws from System.Random instead of Unity's own generator, so the same seed gives other
    /// numbers than in Unity. State holds only the seed and a count of draws, where Unity's State
    /// holds the generator's four internal words. Assigning state reseeds and then discards that
    /// many draws to catch up, so its cost grows with the count.
    /// </summary>
    public static class Random
    {
        [Serializable]
        public struct State
        {
            internal int seed;
            internal long draws;
        }

        static readonly object gate = new object();
        static System.Random source;
        static int currentSeed;
        static long drawCount;

        static Random()
        {
            InitState(new System.Random().Next());
        }

        public static void InitState(int seed)
        {
            lock (gate)
            {
                source = new System.Random(seed);
                currentSeed = seed;
                drawCount = 0;
            }
        }

        public static int seed
        {
            get { lock (gate) { return currentSeed; } }
            set { InitState(value); }
        }

        public static State state
        {
            get
            {
                lock (gate)
                {
                    State s;
                    s.seed = currentSeed;
                    s.draws = drawCount;
                    return s;
                }
            }
            set
            {
                lock (gate)
                {
                    source = new System.Random(value.seed);
                    currentSeed = value.seed;
                    drawCount = 0;
                    while (drawCount < value.draws)
                    {
                        source.Next();
                        drawCount++;
                    }
                }
            }
        }

        static int NextBits()
        {
            lock (gate)
            {
                drawCount++;
                return source.Next();
            }
        }

        public static float value
        {
            get { return (float)(NextBits() / (double)(int.MaxValue - 1)); }
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = value;
            return minInclusive + (maxInclusive - minInclusive) * t;
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive)
                return minInclusive;
            long span = (long)maxExclusive - minInclusive;
            long bits = NextBits();
            if (span > 0)
                return (int)(minInclusive + ((bits * span) >> 31));
            return (int)(minInclusive - ((bits * -span) >> 31));
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = value * 2.0 * Math.PI;
                double radius = Math.Sqrt(value);
                return new Vector2((float)(Math.Cos(angle) * radius), (float)(Math.Sin(angle) * radius));
            }
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                double z = Range(-1f, 1f);
                double angle = value * 2.0 * Math.PI;
                double r = Math.Sqrt(Math.Max(0.0, 1.0 - z * z));
                return new Vector3((float)(r * Math.Cos(angle)), (float)(r * Math.Sin(angle)), (float)z);
            }
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 dir = onUnitSphere;
                float radius = (float)Math.Cbrt(value);
                return dir * radius;
            }
        }

        public static Quaternion rotationUniform
        {
            get
            {
                double u1 = value, u2 = value * 2.0 * Math.PI, u3 = value * 2.0 * Math.PI;
                double a = Math.Sqrt(1.0 - u1), b = Math.Sqrt(u1);
                return new Quaternion(
                    (float)(a * Math.Sin(u2)),
                    (float)(a * Math.Cos(u2)),
                    (float)(b * Math.Sin(u3)),
                    (float)(b * Math.Cos(u3)));
            }
        }

        public static Quaternion rotation
        {
            get { return rotationUniform; }
        }

        public static Color ColorHSV()
        {
            return ColorHSV(0f, 1f, 0f, 1f, 0f, 1f, 1f, 1f);
        }

        public static Color ColorHSV(float hueMin, float hueMax)
        {
            return ColorHSV(hueMin, hueMax, 0f, 1f, 0f, 1f, 1f, 1f);
        }

        public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax)
        {
            return ColorHSV(hueMin, hueMax, saturationMin, saturationMax, 0f, 1f, 1f, 1f);
        }

        public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax)
        {
            return ColorHSV(hueMin, hueMax, saturationMin, saturationMax, valueMin, valueMax, 1f, 1f);
        }

        public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax, float alphaMin, float alphaMax)
        {
            float h = Mathf.Lerp(hueMin, hueMax, value);
            float s = Mathf.Lerp(saturationMin, saturationMax, value);
            float v = Mathf.Lerp(valueMin, valueMax, value);
            Color c = Color.HSVToRGB(h, s, v, true);
            c.a = Mathf.Lerp(alphaMin, alphaMax, value);
            return c;
        }
    }
}

// Stand-in for UnityEngine.Random: Range (int: max exclusive; float: both ends inclusive), value
// in [0, 1] and ColorHSV, all drawn from one System.Random.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_random = new System.Random(Seed);

        // Each play session draws the same sequence, so that a run of the simulation can be replayed.
        private const int Seed = 12345;

        internal static void Reset()
        {
            s_random = new System.Random(Seed);
        }

        // A float in [0, 1], both ends included.
        public static float value
        {
            get { return s_random.Next(0, 16777217) / 16777216f; }
        }

        // An int in [min, max); min if they are equal; in (max, min] if max is below min.
        public static int Range(int min, int max)
        {
            if (min == max)
            {
                return min;
            }
            if (min < max)
            {
                return s_random.Next(min, max);
            }
            return s_random.Next(max + 1, min + 1);
        }

        // A float between min and max, both included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // A colour whose hue, saturation and value are drawn from the given ranges, alpha 1.
        public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax)
        {
            float h = Mathf.Lerp(hueMin, hueMax, value);
            float s = Mathf.Lerp(saturationMin, saturationMax, value);
            float v = Mathf.Lerp(valueMin, valueMax, value);
            return HsvToRgb(h, s, v);
        }

        private static Color HsvToRgb(float h, float s, float v)
        {
            if (s <= 0f)
            {
                return new Color(v, v, v, 1f);
            }
            float sector = (h - (float)Math.Floor(h)) * 6f;
            int i = (int)Math.Floor(sector);
            float f = sector - i;
            float p = v * (1f - s);
            float q = v * (1f - s * f);
            float t = v * (1f - s * (1f - f));
            switch (i % 6)
            {
                case 0:
                    return new Color(v, t, p, 1f);
                case 1:
                    return new Color(q, v, p, 1f);
                case 2:
                    return new Color(p, v, t, 1f);
                case 3:
                    return new Color(p, q, v, 1f);
                case 4:
                    return new Color(t, p, v, 1f);
                default:
                    return new Color(v, p, q, 1f);
            }
        }
    }
}

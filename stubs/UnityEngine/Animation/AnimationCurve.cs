// Stand-in for UnityEngine.AnimationCurve: keys sorted by time; Evaluate interpolates between
// the two keys around t with a cubic Hermite curve using their tangents, and holds the first or
// last value outside the keys.
using System;

namespace UnityEngine
{
    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] private Keyframe[] m_Curve;

        public AnimationCurve()
        {
            m_Curve = new Keyframe[0];
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            m_Curve = Sorted(keys);
        }

        public Keyframe[] keys
        {
            get { return (Keyframe[])Curve.Clone(); }
            set { m_Curve = Sorted(value); }
        }

        public int length
        {
            get { return Curve.Length; }
        }

        private Keyframe[] Curve
        {
            get
            {
                if (m_Curve == null)
                {
                    m_Curve = new Keyframe[0];
                }
                return m_Curve;
            }
        }

        public float Evaluate(float time)
        {
            Keyframe[] curve = Curve;
            if (curve.Length == 0)
            {
                return 0f;
            }
            if (time <= curve[0].time)
            {
                return curve[0].value;
            }
            Keyframe last = curve[curve.Length - 1];
            if (time >= last.time)
            {
                return last.value;
            }
            int i = 1;
            while (curve[i].time < time)
            {
                i++;
            }
            Keyframe k0 = curve[i - 1];
            Keyframe k1 = curve[i];
            float dt = k1.time - k0.time;
            if (dt <= 0f)
            {
                return k1.value;
            }
            float t = (time - k0.time) / dt;
            float t2 = t * t;
            float t3 = t2 * t;
            float h00 = 2f * t3 - 3f * t2 + 1f;
            float h10 = t3 - 2f * t2 + t;
            float h01 = -2f * t3 + 3f * t2;
            float h11 = t3 - t2;
            if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent))
            {
                // An infinite tangent is a step: hold the first key's value.
                return k0.value;
            }
            return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
        }

        private static Keyframe[] Sorted(Keyframe[] keys)
        {
            if (keys == null)
            {
                return new Keyframe[0];
            }
            Keyframe[] copy = (Keyframe[])keys.Clone();
            // Insertion sort keeps keys with equal times in their given order.
            for (int i = 1; i < copy.Length; i++)
            {
                Keyframe k = copy[i];
                int j = i - 1;
                while (j >= 0 && copy[j].time > k.time)
                {
                    copy[j + 1] = copy[j];
                    j--;
                }
                copy[j + 1] = k;
            }
            return copy;
        }
    }
}

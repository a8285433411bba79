// Part of the DOTween stand-in: the ease curves, mapping the time fraction of a tween (0 to 1) to
// the fraction of the change applied. OutBack overshoots past 1 before settling.
using System;
using UnityEngine;

namespace DG.Tweening
{
    internal static class EaseCurves
    {
        private const float BackOvershoot = 1.70158f;

        /// <summary>The eased fraction at time fraction t, from the curve when one is set, else from the ease.</summary>
        internal static float Evaluate(Ease ease, AnimationCurve curve, float t)
        {
            if (curve != null)
            {
                return curve.Evaluate(t);
            }
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InSine:
                    return 1f - (float)Math.Cos(t * Math.PI / 2.0);
                case Ease.InOutSine:
                    return -((float)Math.Cos(Math.PI * t) - 1f) / 2f;
                case Ease.InOutQuad:
                    if (t < 0.5f)
                    {
                        return 2f * t * t;
                    }
                    return 1f - (-2f * t + 2f) * (-2f * t + 2f) / 2f;
                case Ease.OutQuint:
                    return 1f - (float)Math.Pow(1f - t, 5);
                case Ease.InCirc:
                    return 1f - (float)Math.Sqrt(Math.Max(0f, 1f - t * t));
                case Ease.OutBack:
                    float u = t - 1f;
                    return 1f + (BackOvershoot + 1f) * u * u * u + BackOvershoot * u * u;
                default:
                    // OutQuad, and Unset, which stands for the default ease.
                    return 1f - (1f - t) * (1f - t);
            }
        }
    }
}

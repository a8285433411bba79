// Stand-in for DOTween's TweenSettingsExtensions: the chained settings of a tween (ease, loops,
// relative end, speed-based duration, auto-kill, id, OnComplete) and the building of sequences.
// Each returns the tween it was given, so calls chain.
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        /// <summary>With false, the tween stays alive once complete, so it can be rewound and restarted.</summary>
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            if (t != null)
            {
                t.AutoKill = autoKillOnCompletion;
            }
            return t;
        }

        public static T SetId<T>(this T t, string stringId) where T : Tween
        {
            if (t != null)
            {
                t.Id = stringId;
            }
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.OnCompleteCallback = action;
            }
            return t;
        }

        /// <summary>Plays the tween the given number of times (-1: endlessly).</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tweener
        {
            if (t != null)
            {
                t.Loops = loops == 0 ? 1 : loops;
                t.Yoyo = loopType == LoopType.Yoyo;
            }
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tweener
        {
            if (t != null)
            {
                t.EaseType = ease;
                t.EaseCurve = null;
            }
            return t;
        }

        /// <summary>Eases by the curve, read from time 0 to 1.</summary>
        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tweener
        {
            if (t != null)
            {
                t.EaseCurve = animCurve;
            }
            return t;
        }

        /// <summary>The end value becomes an offset added to the start value.</summary>
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tweener
        {
            if (t != null && !t.Started)
            {
                t.IsRelative = isRelative;
            }
            return t;
        }

        /// <summary>
        /// The duration becomes a speed in units a second, from which the duration is worked out
        /// when the tween starts. It has no effect on a tween nested in a sequence.
        /// </summary>
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased) where T : Tweener
        {
            if (t != null && !t.Started)
            {
                t.IsSpeedBased = isSpeedBased;
            }
            return t;
        }

        /// <summary>Adds the tween at the end of the sequence.</summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s != null)
            {
                s.AppendTween(t);
            }
            return s;
        }

        /// <summary>Adds the tween at the start of the sequence, moving everything else later by its length.</summary>
        public static Sequence Prepend(this Sequence s, Tween t)
        {
            if (s != null)
            {
                s.PrependTween(t);
            }
            return s;
        }

        /// <summary>Adds the tween at the given time of the sequence.</summary>
        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            if (s != null)
            {
                s.InsertTween(atPosition, t);
            }
            return s;
        }

        /// <summary>Makes the sequence longer by the interval.</summary>
        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            if (s != null)
            {
                s.AddInterval(interval);
            }
            return s;
        }

        /// <summary>Adds a callback at the end of the sequence.</summary>
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            if (s != null)
            {
                s.InsertCallbackAt(s.FullDuration, callback);
            }
            return s;
        }

        /// <summary>Adds a callback at the given time of the sequence.</summary>
        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback)
        {
            if (s != null)
            {
                s.InsertCallbackAt(atPosition, callback);
            }
            return s;
        }
    }
}

// Stand-in for DOTween's static DOTween class: Init, To (a tween of any float or Vector3 reached
// through a getter and a setter) and Sequence. A new tween plays at once: it reads its start value
// when it first moves, on the next frame of the engine's clock (or when completed before that).
using System;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>Makes the object that drives the tweens. Tweens are not recycled here, whatever recycleAllByDefault says.</summary>
        public static void Init(bool recycleAllByDefault)
        {
            TweenManager.Ensure();
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            FloatTweener tweener = new FloatTweener(getter, setter, endValue, duration);
            TweenManager.Add(tweener);
            return tweener;
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            // An int tween runs as a float one whose value is rounded when it is set.
            return To(() => getter(), v => setter((int)Math.Round(v)), (float)endValue, duration);
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            Vector3Tweener tweener = new Vector3Tweener(getter, setter, endValue, duration, false);
            TweenManager.Add(tweener);
            return tweener;
        }

        /// <summary>A new empty sequence, to fill before it starts on the next frame.</summary>
        public static Sequence Sequence()
        {
            Sequence sequence = new Sequence();
            TweenManager.Add(sequence);
            return sequence;
        }
    }
}

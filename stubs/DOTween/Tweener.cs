// Stand-in for DOTween's Tweener: a tween of one value from a start to an end over a duration, with
// an ease, loops (yoyo), a relative end and a speed-based duration. The kind of value (a float, a
// Vector3, a path) is in the internal subclasses that DOTween.To and the shortcuts create.
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tweener : Tween
    {
        /// <summary>One loop's length in seconds; for a speed-based tween, the speed until it starts.</summary>
        internal float Duration;
        internal int Loops = 1;
        internal bool Yoyo;
        internal Ease EaseType = Ease.Unset;
        internal AnimationCurve EaseCurve;
        internal bool IsRelative;
        internal bool IsSpeedBased;

        internal Tweener(float duration)
        {
            Duration = duration;
        }

        internal override float FullDuration
        {
            get { return Loops < 0 ? float.PositiveInfinity : Duration * Loops; }
        }

        /// <summary>Reads the start value from the target and works out the end value.</summary>
        internal abstract void ReadStartValue();

        /// <summary>Works out the end value from the given one (added to the start when relative).</summary>
        internal abstract void ComputeEndValue();

        /// <summary>Writes the value at the eased fraction of the change (0 the start, 1 the end).</summary>
        internal abstract void ApplyEased(float easedFraction);

        /// <summary>The size of the change, which a speed-based tween covers at its speed.</summary>
        internal abstract float ChangeSize();

        /// <summary>Takes a new end value; false when it is not of the tweened kind.</summary>
        internal abstract bool TrySetEndValue(object newEndValue);

        internal override void Startup()
        {
            ReadStartValue();
            // A nested tween keeps its duration: its sequence has already placed it by that length.
            if (IsSpeedBased && Parent == null)
            {
                Duration = Duration > 0f ? ChangeSize() / Duration : 0f;
            }
        }

        internal override void ApplyTime(float time, bool fireInternalCallbacks)
        {
            int loopIndex;
            float fraction;
            if (Duration <= 0f)
            {
                loopIndex = Loops > 0 ? Loops - 1 : 0;
                fraction = 1f;
            }
            else
            {
                loopIndex = (int)(time / Duration);
                float inLoop = time - loopIndex * Duration;
                if (Loops > 0 && loopIndex >= Loops)
                {
                    loopIndex = Loops - 1;
                    inLoop = Duration;
                }
                fraction = inLoop / Duration;
            }
            CompletedLoopCount = time >= FullDuration ? Loops : loopIndex;
            if (Yoyo && loopIndex % 2 == 1)
            {
                fraction = 1f - fraction;
            }
            ApplyEased(EaseCurves.Evaluate(EaseType, EaseCurve, fraction));
        }

        internal override void ResetToStart()
        {
            if (Started)
            {
                ApplyTime(0f, false);
            }
            base.ResetToStart();
        }

        /// <summary>
        /// Gives the tween a new end value and plays it again from its start, without pausing it.
        /// With snapStartValue the start becomes the target's current value.
        /// </summary>
        public Tweener ChangeEndValue(object newEndValue, bool snapStartValue)
        {
            return ChangeEndValue(newEndValue, -1f, snapStartValue);
        }

        /// <summary>As ChangeEndValue(newEndValue, snapStartValue), with a new duration when it is above 0.</summary>
        public Tweener ChangeEndValue(object newEndValue, float newDuration, bool snapStartValue)
        {
            if (!Active)
            {
                Debug.LogWarning("DOTween: ChangeEndValue on a tween that was killed");
                return this;
            }
            if (!TrySetEndValue(newEndValue))
            {
                Debug.LogError("DOTween: ChangeEndValue can't take " + (newEndValue == null ? "null" : newEndValue.GetType().Name) + " for " + this);
                return this;
            }
            if (newDuration > 0f)
            {
                Duration = newDuration;
            }
            if (Started)
            {
                if (snapStartValue)
                {
                    ReadStartValue();
                }
                else
                {
                    ComputeEndValue();
                }
            }
            base.ResetToStart();
            return this;
        }
    }
}

// Stand-in for NGUI's UITweener: animates a value from `from` to `to` over `duration` seconds after
// `delay`, in Update on the engine's clock (unscaled, as NGUI tweens ignore the time scale), eased
// by `method`. Played once it stops at the end, disables itself and runs onFinished; looped or
// ping-ponged it keeps going. An enabled tweener plays forward from where it is.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
        BounceIn,
        BounceOut,
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public Method method = Method.Linear;
    public float duration = 1f;

    [SerializeField] protected Style style = Style.Once;
    [SerializeField] protected float delay = 0f;

    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private bool mStarted;
    private float mDelayLeft;
    private float mFactor;
    private float mDirection = 1f;

    /// <summary>Plays towards `to` (forward) or back towards `from`.</summary>
    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
        Sample(mFactor, false);
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    /// <summary>Goes back to the start of the current direction (the `from` end when playing forward) and waits for the delay again.</summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    /// <summary>The tween will start from the animated value as it is now.</summary>
    public virtual void SetStartToCurrentValue()
    {
    }

    /// <summary>The callback becomes the only thing run when the tween finishes.</summary>
    public void SetOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Set(onFinished, new EventDelegate(del));
    }

    public void AddOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Add(onFinished, del);
    }

    /// <summary>Shows the tween at this point (0: from, 1: to), eased.</summary>
    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        OnUpdate(Ease(val), isFinished);
    }

    /// <summary>Applies the eased factor (0: from, 1: to) to the animated value.</summary>
    protected abstract void OnUpdate(float factor, bool isFinished);

    protected virtual void Update()
    {
        float dt = Time.unscaledDeltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= dt;
            if (mDelayLeft > 0f)
                return;
            dt = -mDelayLeft;
            mDelayLeft = 0f;
        }

        float step = duration > 0f ? dt / duration : 1f;
        mFactor += step * mDirection;

        if (style == Style.Loop)
        {
            if (mFactor > 1f)
                mFactor -= (float)System.Math.Floor(mFactor);
            else if (mFactor < 0f)
                mFactor -= (float)System.Math.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - (float)System.Math.Floor(mFactor));
                mDirection = -mDirection;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= (float)System.Math.Floor(mFactor);
                mDirection = -mDirection;
            }
        }

        bool finished = style == Style.Once && ((mDirection > 0f && mFactor >= 1f) || (mDirection < 0f && mFactor <= 0f));
        if (finished)
            mFactor = Mathf.Clamp01(mFactor);
        Sample(mFactor, finished);

        if (finished)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    /// <summary>Gets the tweener of this type on the object (adding one), set to play once from now over the duration.</summary>
    protected static T Begin<T>(GameObject go, float duration, float delay) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
            comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.mFactor = 0f;
        comp.mDirection = 1f;
        comp.duration = duration;
        comp.delay = delay;
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }

    private float Ease(float val)
    {
        const float HalfPi = (float)(System.Math.PI * 0.5);
        const float TwoPi = (float)(System.Math.PI * 2.0);
        switch (method)
        {
            case Method.EaseIn:
                return 1f - (float)System.Math.Sin(HalfPi * (1f - val));
            case Method.EaseOut:
                return (float)System.Math.Sin(HalfPi * val);
            case Method.EaseInOut:
                return val - (float)System.Math.Sin(val * TwoPi) / TwoPi;
            case Method.BounceIn:
                return 1f - Bounce(1f - val);
            case Method.BounceOut:
                return Bounce(val);
            default:
                return val;
        }
    }

    /// <summary>A ball dropped at 0 and bouncing to rest at 1.</summary>
    private static float Bounce(float val)
    {
        if (val < 1f / 2.75f)
            return 7.5625f * val * val;
        if (val < 2f / 2.75f)
        {
            val -= 1.5f / 2.75f;
            return 7.5625f * val * val + 0.75f;
        }
        if (val < 2.5f / 2.75f)
        {
            val -= 2.25f / 2.75f;
            return 7.5625f * val * val + 0.9375f;
        }
        val -= 2.625f / 2.75f;
        return 7.5625f * val * val + 0.984375f;
    }
}

// Stand-in for NGUI's TweenAlpha: tweens the alpha of the object's widget or panel (or, without
// one, of the first one below it; with none at all the tween just holds the value).
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    private UIRect mRect;
    private float mAlpha = 1f;

    private UIRect target
    {
        get
        {
            if (mRect == null)
            {
                mRect = GetComponent<UIRect>();
                if (mRect == null)
                    mRect = GetComponentInChildren<UIRect>();
            }
            return mRect;
        }
    }

    public float value
    {
        get { return target != null ? target.alpha : mAlpha; }
        set
        {
            if (target != null)
                target.alpha = value;
            else
                mAlpha = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }

    public override void SetStartToCurrentValue()
    {
        from = value;
    }

    /// <summary>Fades the object from its current alpha to this one over the duration, after the delay.</summary>
    public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay = 0f)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration, delay);
        comp.from = comp.value;
        comp.to = alpha;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}

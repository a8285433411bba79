/*
 * Fades a popup with a TweenAlpha taken from the base's _mainTweener, and treats it as visible
 * while that tween runs or alpha is above zero.
 */
using UnityEngine;

[RequireComponent(typeof(TweenAlpha))]
public abstract class FadingPopup : TweeningPopup<TweenAlpha>
{
    #region Properties
    public override TweenAlpha Tweener
    {
        get
        {
            return _mainTweener as TweenAlpha;
        }
    }

    public override bool _Visible
    {
        get
        {
            return Tweener.enabled || Tweener.value > 0f;
        }
    }
    #endregion // Properties
}

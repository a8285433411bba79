/*
 * Scales a popup with a TweenScale taken from the base's _mainTweener, and treats it as visible
 * while scaling or while scaled up.
 */
using UnityEngine;

[RequireComponent(typeof(TweenScale))]
public abstract class ScalingPopup : TweeningPopup<TweenScale>
{
	#region Properties
    public override TweenScale Tweener
    {
        get
        {
            return _mainTweener as TweenScale;
        }
    }

    public override bool _Visible
    {
        get
        {
            // The && group binds first, so this is true while tweening, or at rest when all three
            // scale axes are above zero.
            return Tweener.enabled || Tweener.gameObject.transform.localScale.x > 0f && Tweener.gameObject.transform.localScale.y > 0f && Tweener.gameObject.transform.localScale.z > 0f;
        }
    }
    #endregion // Properties
}

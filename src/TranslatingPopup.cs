/*
 * Slides a popup with a TweenPosition taken from the base's _mainTweener. Before each Display or
 * Hide, it moves the tween's from point beyond the chosen screen edge, using the UIRoot scaling
 * style and the current screen size. The popup counts as visible whenever it is away from that
 * from point.
 */
using UnityEngine;

[RequireComponent(typeof(TweenPosition))]
public abstract class TranslatingPopup : TweeningPopup<TweenPosition>
{
    #region enums
    public enum E_HorizontalOrigin
    {
        Center,
        Right,
        Left
    }

    public enum E_VerticalOrigin
    {
        Center,
        Top,
        Down
    }
    #endregion // enums

    #region References
    public E_HorizontalOrigin HorizontalOrigin = E_HorizontalOrigin.Center;
    public E_VerticalOrigin VerticalOrigin= E_VerticalOrigin.Center;
    public UIBasicSprite Bg;
    #endregion // References

    #region Properties
    public override TweenPosition Tweener
    {
        get
        {
            return _mainTweener as TweenPosition;
        }
    }

    public override bool _Visible
    {
        get
        {
            // The from point is the hidden position, so any other local position while the tween
            // is idle counts as shown.
            return Tweener.enabled || _transform.localPosition != Tweener.from; 
        }
    }
    #endregion // Properties

    #region Methods
    public override void Display()
    {
        // Recomputed on every call, so a change of screen size since the last call still gives the
        // right start point.
        SetCorrectFrom();
        base.Display();
    }

    public override void Hide()
    {
        SetCorrectFrom();
        base.Hide();
    }

    private void SetCorrectFrom()
    {
        float x = 0f;
        float y = 0f;

        // Without a UIRoot this logs and returns, leaving from as it was; Display and Hide still
        // go on to the base call.
        UIRoot myRoot = FindObjectOfType<UIRoot>();
        if (null == myRoot)
        {
            TPDebug.LogError("TweeningPopups can't work without a UIRoot.", this);
            return;
        }
        else
        if (UIRoot.Scaling.Flexible == myRoot.scalingStyle)
        {
            // Half of screen plus background on each axis sets the background's inner edge at the
            // screen edge, e.g. width 1920 with Bg 400 on the right gives x = 1160.
            if(HorizontalOrigin != E_HorizontalOrigin.Center && null != Bg)
                x = (Screen.width + Bg.width) *(HorizontalOrigin == E_HorizontalOrigin.Right ? 0.5f : -0.5f );
            if(VerticalOrigin != E_VerticalOrigin.Center && null != Bg)
                y = (Screen.height + Bg.height) *(VerticalOrigin == E_VerticalOrigin.Top ? 0.5f : -0.5f );
            
        }
        else
        {
            if(HorizontalOrigin != E_HorizontalOrigin.Center && null != Bg)
            {
                // In non-flexible mode the offset is in manual-height units: manualHeight 1080 at
                // 1920x1080 gives x = ±1920; Bg is only a gate here.
                x = myRoot.manualHeight * ((float)Screen.width/(float)Screen.height) *(HorizontalOrigin == E_HorizontalOrigin.Right ? 1f : -1f );
            }
            if(VerticalOrigin != E_VerticalOrigin.Center && null != Bg)
            {
                y = myRoot.manualHeight * ( VerticalOrigin == E_VerticalOrigin.Top ? 1f : -1f );
            }
        }
        // Centered on both axes, or no Bg, leaves both at zero, and then the inspector value of
        // from is kept; z is always kept.
        if (x != 0 || y != 0)
        {
            Tweener.from = new Vector3(x, y, Tweener.from.z);
        }
    }
    #endregion // Methods
}

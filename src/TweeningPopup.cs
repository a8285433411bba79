using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the game's popups (FadingPopup, ScalingPopup, TranslatingPopup): a popup shown and hidden
/// by the NGUI tweener TTweener on its own GameObject, played forward (from → to) to display and in
/// reverse (to → from) to hide, so the tween's `from` is the hidden look and `to` the shown one.
///
/// Display activates the GameObject if needed, calls OnPopupDisplay, fires Events.OnDisplay and
/// plays the tween; when it ends, OnPopupDisplayed and Events.OnDisplayed. Hide calls OnPopupHide,
/// fires Events.OnHide and plays the tween back; when it ends, OnPopupHidden and Events.OnHidden.
/// A hidden popup stays active (only its tween keeps it unseen), so coroutines a popup runs on
/// itself around its own Hide carry on after the closure.
///
/// With UseOverlay the scene's TPOverlay, tinted with OverlayColor, is enabled behind the popup on
/// display and released on hide, unless another behaviour has taken the overlay over meanwhile.
/// Setting _cancelTweening before or during a show or hide makes that one change at once, without
/// the tween.
/// </summary>
public abstract class TweeningPopup<TTweener> : TPBehavior where TTweener : UITweener
{
    #region Enums

    private enum E_PopupState
    {
        Hidden,
        Displaying,
        Displayed,
        Hiding
    }

    #endregion // Enums

    #region Inspector

    public bool UseOverlay = true;
    public Color OverlayColor = new Color(0f, 0f, 0f, 0.5f);
    public TPPopupEventsHolder Events = new TPPopupEventsHolder();

    #endregion // Inspector

    #region Fields

    /// <summary>
    /// When true, the next show or hide (or the one running OnPopupDisplay/OnPopupHide now) skips
    /// its tween and ends at once. Reset once used.
    /// </summary>
    protected bool _cancelTweening;

    private E_PopupState _state = E_PopupState.Hidden;
    private TTweener _mainTweenerCache;

    #endregion // Fields

    #region Properties

    /// <summary>The popup's tweener, the TTweener on its own GameObject.</summary>
    protected TTweener _mainTweener
    {
        get
        {
            if (_mainTweenerCache == null || _mainTweenerCache.gameObject != gameObject)
            {
                _mainTweenerCache = GetComponent<TTweener>();
            }
            return _mainTweenerCache;
        }
    }

    public virtual TTweener Tweener
    {
        get
        {
            return _mainTweener;
        }
    }

    /// <summary>True from Display until the hide tween has ended.</summary>
    public virtual bool _Visible
    {
        get
        {
            return _state != E_PopupState.Hidden;
        }
    }

    /// <summary>True while the popup is open: from Display until Hide.</summary>
    public bool _Displayed
    {
        get
        {
            return _state == E_PopupState.Displaying || _state == E_PopupState.Displayed;
        }
    }

    /// <summary>True once the popup's Start has run.</summary>
    public bool _Started { get; private set; }

    #endregion // Properties

    #region Unity methods

    protected override void Awake()
    {
        base.Awake();

        // A popup begins hidden, whatever its tween showed in the scene; one displayed while it
        // was inactive is activated (and so awoken) by Display itself before it tweens.
        if (_state == E_PopupState.Hidden)
        {
            JumpTo(false);
        }
    }

    protected virtual void Start()
    {
        _Started = true;

        // Again at Start, for a tweener added after Awake (an enabled tweener would play on its own).
        if (_state == E_PopupState.Hidden)
        {
            JumpTo(false);
        }
    }

    #endregion // Unity methods

    #region Display / Hide

    public virtual void Display()
    {
        if (_state == E_PopupState.Displaying || _state == E_PopupState.Displayed)
        {
            return;
        }

        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        _state = E_PopupState.Displaying;
        OnPopupDisplay();
        Events.OnDisplay.Invoke();

        // A callback may have hidden the popup again.
        if (_state == E_PopupState.Displaying)
        {
            PlayTween(true);
        }
    }

    public virtual void Hide()
    {
        if (_state == E_PopupState.Hidden || _state == E_PopupState.Hiding)
        {
            return;
        }

        _state = E_PopupState.Hiding;
        OnPopupHide();
        Events.OnHide.Invoke();

        if (_state == E_PopupState.Hiding)
        {
            PlayTween(false);
        }
    }

    /// <summary>Waits until the popup is hidden (at once if it is).</summary>
    public virtual IEnumerator WaitForClosure()
    {
        while (this != null && _state != E_PopupState.Hidden)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Waits until the popup is fully displayed: through a display still to come or under way.
    /// Ends as well when the popup starts hiding.
    /// </summary>
    public IEnumerator WaitForDisplayed()
    {
        while (this != null && (_state == E_PopupState.Hidden || _state == E_PopupState.Displaying))
        {
            yield return null;
        }
    }

    #endregion // Display / Hide

    #region Popup events

    /// <summary>The display starts (the popup is active, the tween not yet played).</summary>
    public virtual void OnPopupDisplay()
    {
        if (UseOverlay)
        {
            TPOverlay overlay = TPSingleton<TPOverlay>.Get(true);
            if (overlay != null)
            {
                overlay.Tint = OverlayColor;
                overlay.Enable(true, this, GetTweenDuration());
            }
        }
    }

    /// <summary>The display tween has ended.</summary>
    public virtual void OnPopupDisplayed()
    {
    }

    /// <summary>The hide starts.</summary>
    public virtual void OnPopupHide()
    {
        if (UseOverlay)
        {
            // The overlay is left alone when another behaviour has taken it over.
            TPOverlay overlay = TPSingleton<TPOverlay>.Get(true);
            if (overlay != null && overlay._LastEnablingBehavior == this)
            {
                overlay.Enable(false, this, GetTweenDuration());
            }
        }
    }

    /// <summary>The hide tween has ended.</summary>
    public virtual void OnPopupHidden()
    {
    }

    #endregion // Popup events

    #region Tweening

    private float GetTweenDuration()
    {
        TTweener tweener = _mainTweener;
        return (tweener != null && !_cancelTweening) ? tweener.duration : 0f;
    }

    private void PlayTween(bool forward)
    {
        TTweener tweener = _mainTweener;
        if (tweener == null)
        {
            TPDebug.LogError(string.Format("{0} has no {1} to show or hide it.", name, typeof(TTweener).Name), this);
        }

        // Without a running object the tween can't advance, so the change is made at once.
        if (tweener == null || _cancelTweening || !gameObject.activeInHierarchy)
        {
            _cancelTweening = false;
            JumpTo(forward);
            OnMainTweenFinished();
            return;
        }

        EventDelegate.Add(tweener.onFinished, OnMainTweenFinished);
        tweener.Play(forward);
    }

    /// <summary>Puts the tween at its end (shown) or start (hidden), stopped, ready to play back.</summary>
    private void JumpTo(bool shown)
    {
        TTweener tweener = _mainTweener;
        if (tweener == null)
        {
            return;
        }

        // ResetToBeginning goes to the start of the current direction: the `from` end when
        // playing forward, the `to` end when playing in reverse.
        tweener.Play(!shown);
        tweener.ResetToBeginning();
        tweener.enabled = false;
        EventDelegate.Add(tweener.onFinished, OnMainTweenFinished);
    }

    private void OnMainTweenFinished()
    {
        if (_state == E_PopupState.Displaying)
        {
            _state = E_PopupState.Displayed;
            OnPopupDisplayed();
            Events.OnDisplayed.Invoke();
        }
        else if (_state == E_PopupState.Hiding)
        {
            _state = E_PopupState.Hidden;
            OnPopupHidden();
            Events.OnHidden.Invoke();
        }
    }

    #endregion // Tweening
}

/*
 * Shows the dog's energy as a label that turns red below _underThisAmountIsBad and can animate
 * each change. With auto refresh, OnEnergyChanged either rewrites the label or starts TweenTo with
 * the received amount. TweenTo builds a DOTween sequence: an optional appear animation, a floating
 * "+n"/"-n" label, and a pulse of the total that swaps in the new value mid-pulse. It then waits,
 * may play a disappear animation, and may destroy the object. _tween and _tweenGeneration are
 * shared across calls, so a newer run supersedes an older one.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class DogEnergyStock : TPBehavior
{
    #region Actions

    [SerializeField] protected AutoRefreshInfo _autoRefreshInfo;
    [SerializeField] protected int _underThisAmountIsBad;
    [SerializeField] protected TweenParams _tweenParams;
    [SerializeField] protected float _posYOffsetAnim;

    [SerializeField] protected UILabel _quantityLbl;
    [SerializeField] protected UILabel _addedQuantityLbl;
    [SerializeField] protected GameObject _lblsContainer;

    [SerializeField] protected DataAnimationCurve _animationCurveLblMove;

    [SerializeField, TooltipAttribute("If set, will use this duration; else, will use the default one from EffectsLog (also taking skipMode into account)")]
    protected float _overrideAppearDuration = -1;
    [SerializeField, TooltipAttribute("If set, will use this duration; else, will use the default one from EffectsLog (also taking skipMode into account)")]
    protected float _overrideDisappearDuration = -1;

    [SerializeField] protected AudioSource _energyAddedSfx;
    [SerializeField] protected AudioSource _energyRemovedSfx;

    #endregion

    #region Debug
    [Space(10)]

    [HeaderAttribute("Appear Anim")]
    [SerializeField, TooltipAttribute("Animation type when this DLE appears : \nError will use the default type defined by the EffectsLog and None will set the animation to none")]
    protected TweenType _appearAnimType;
    [SerializeField, TooltipAttribute("Animation type when this DLE disappears : \nError will use the default type defined by the EffectsLog and None will set the animation to none")]
    protected TweenType _disappearAnimType;

    public DogEnergyStockDebug DbgDataDogEnergyStock;
    [System.Serializable]
    public class DogEnergyStockDebug
    {
    }
    #endregion

    #region Runtime Info

    protected Tween _tween;
    /// <summary>
    /// The total shown while the added amount animates. Only Init sets it.
    /// </summary>
    protected int _oldQuantity;

    /// <summary>
    /// Set by FinishInstantly to shorten the wait after the sequence.
    /// </summary>
    protected bool _finishInstantly;
    /// <summary>
    /// Each TweenTo increments this. A run that finds a different value after a wait has been
    /// superseded, and it stops before disappearing or destroying.
    /// </summary>
    private int _tweenGeneration;

    #endregion

    #region Init

    protected override void Awake()
    {
        base.Awake();

        // The field already holds the serialized flags here, so the call removes and then re-adds
        // the listener when auto refresh is on.
        SetAutoRefreshSettings(_autoRefreshInfo.AutoRefresh, _autoRefreshInfo.TweenOnRefresh);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // With auto refresh on, energy events keep the label current. Otherwise the label is
        // redrawn on each enable.
        if (!_autoRefreshInfo.AutoRefresh)
        {
            RefreshContent();
        }
    }

    public virtual void Init(int oldQuantity)
    {
        _oldQuantity = oldQuantity;
    }

    public void RefreshContent()
    {
        RefreshQuantityContent();
    }

    public virtual void RefreshQuantityContent()
    {
        // Energy is floored, so 4.7 with threshold 5 shows "[FF0000]4".
        int dogEnergy = Mathf.FloorToInt(TPSingleton<DogManager>.Get().Energy);
        if (_quantityLbl != null) {
            _quantityLbl.text = string.Format("{1}{0}", dogEnergy.ToString(), dogEnergy < _underThisAmountIsBad ? "[FF0000]" : String.Empty);
        }
    }


    private void OnDestroy()
    {
        DogManager dogManager = TPSingleton<DogManager>.Get(true);
        // Checks the flag so it only removes the listener that SetAutoRefreshSettings added.
        if (_autoRefreshInfo.AutoRefresh && dogManager != null)
        {
            dogManager._OnEnergyChanged.RemoveListener(OnEnergyChanged);
        }
    }

    public void SetAutoRefreshSettings(bool autoRefresh, bool tweenOnRefresh)
    {
        // Uses the old flag to drop the existing subscription first, so repeated calls don't stack
        // listeners.
        if (_autoRefreshInfo.AutoRefresh)
        {
            TPSingleton<DogManager>.Get()._OnEnergyChanged.RemoveListener(OnEnergyChanged);
        }

        _autoRefreshInfo.AutoRefresh = autoRefresh;
        _autoRefreshInfo.TweenOnRefresh = tweenOnRefresh;

        if (_autoRefreshInfo.AutoRefresh)
        {
            TPSingleton<DogManager>.Get()._OnEnergyChanged.AddListener(OnEnergyChanged);
        }
    }

    #endregion

    #region Tweening
    public IEnumerator TweenTo(float quantityToAdd, float duration = -1, float waitDuration = -1)
    {
        _finishInstantly = false;
        int tweenGeneration = ++_tweenGeneration;

        Tween tweenToPrepend = null;
        // The appear tween is built now but prepended only after all inserts, which shifts every
        // inserted step later by its length.
        if (_appearAnimType != TweenType.None)
        {
            tweenToPrepend = TPSingleton<EffectsLog>.Get().TweenForType(this.gameObject, 
                                                                        _appearAnimType, 
                                                                        true, 0, 1f, 
                                                                        _overrideAppearDuration != -1 ? _overrideAppearDuration : TPSingleton<EffectsLog>.Get()._DLE_AppearDuration);
        }

        if (_tween != null && _tween.IsPlaying())
        {
            // Kill(true) completes the running tween first, jumping it to its end state and firing
            // its callbacks.
            _tween.Kill(true);
        }

        // Zero counts as a loss: it gets the red colour, the shrink pulse and the removal sound.
        bool isPositive = quantityToAdd > 0;

        // -1 falls back to the _tweenParams values.
        if (duration == -1)
        {
            duration = _tweenParams.Duration;
        }

        if (waitDuration == -1)
        {
            waitDuration = _tweenParams.PostTweenWaitDuration;
        }

        PlayTweenSfx(isPositive);

        Sequence seq = DOTween.Sequence();
        _tween = seq;

        float currentTweenDuration = 0;
        float startTweenTime = 0;

        if (_addedQuantityLbl != null)
        {
            // The amount is floored and coloured. +3 gives "[119000]+3[-]", and a loss gets the
            // red tag with no "+".
            _addedQuantityLbl.text = string.Format("{0}{1}{2}[-]", isPositive ? "[119000]"  : "[FF0000]",  isPositive ? "+" : string.Empty, Mathf.FloorToInt(quantityToAdd).ToString());
            // Without a container, the added label itself is moved and scaled.
            if (_lblsContainer == null) { 
                _lblsContainer = _addedQuantityLbl.gameObject;
            }

            if(_lblsContainer){
                // The scale resets to zero so the label grows in. The Y move is relative to the
                // current position: up for gains, down otherwise.
                _lblsContainer.transform.localScale = Vector3.zero;
                seq.Insert(0, _lblsContainer.transform.DOLocalMoveY(isPositive ? _posYOffsetAnim : -_posYOffsetAnim, duration).SetRelative().SetEase(_animationCurveLblMove.Curve));
                seq.Insert(0, _lblsContainer.transform.DOScale(1, duration * 0.25f).SetEase(Ease.OutBack));
            }

            if (_quantityLbl != null)
            {
                // The old total stays visible until the mid-pulse callback writes the new one.
                _quantityLbl.text = _oldQuantity.ToString();
            }
            // For duration 1, the total's pulse starts at 0.5s with halves of (1-0.8)*0.5=0.1s,
            // and the new total appears at 0.6s. Without an added label, the pulse starts at 0
            // with halves of 0.5s.
            currentTweenDuration = duration * 0.8f;
            startTweenTime = duration * 0.5f;
        }

        if (_quantityLbl != null)
        {
            float halfDuration = (duration - currentTweenDuration) * .5f;
            float scaleVal = quantityToAdd > 0 ? 1.20f : .8f;

            // Two yoyo loops scale the label to 1.2 for a gain, or 0.8 otherwise, and back again.
            seq.Insert(startTweenTime, _quantityLbl.transform.DOScale(scaleVal, halfDuration).SetLoops(2, LoopType.Yoyo).SetEase(_tweenParams.Easing).SetSpeedBased(_tweenParams.SpeedBased));
            // InsertCallback returns the sequence, so OnComplete is set on the whole sequence, not
            // on the callback.
            seq.InsertCallback(halfDuration + startTweenTime, RefreshQuantityContent).OnComplete(OnTweenFinished);
        }

        if (tweenToPrepend != null) {
            seq.Prepend(tweenToPrepend);
        }

        yield return _tween.WaitForCompletion();
        // After FinishInstantly the wait is divided by the settings' maximum speed multiplier: a
        // 1s wait with multiplier 4 lasts 0.25s.
        yield return new WaitForSeconds(_finishInstantly ? waitDuration / TPSingleton<SettingsManager>.Get()._DLE_SpeedMultMax : waitDuration);
        // Stops if another TweenTo started during the waits, leaving disappearing and destruction
        // to the newer run.
        if (tweenGeneration != _tweenGeneration) yield break;

        if (_disappearAnimType != TweenType.None)
        {
            Tween disappearTween = TPSingleton<EffectsLog>.Get().TweenForType(this.gameObject, 
                                                                              _disappearAnimType, 
                                                                              false, 
                                                                        1f, 0, 
                                                                        _overrideDisappearDuration != -1 ? _overrideDisappearDuration : TPSingleton<EffectsLog>.Get()._DLE_DisappearDuration);

            if (disappearTween != null) { 
                yield return disappearTween.WaitForCompletion();
            }
        }

        // Checked again because the disappear animation also yields.
        if (tweenGeneration != _tweenGeneration) yield break;
        yield return OnTweenIsCompletelyFinished();
    }

    public IEnumerator TweeningRefresh(float offset)
    {
        // With no total label, nothing runs: no tween, no sound and no text refresh.
        if (_quantityLbl == null)
        {
            yield break;
        }

        yield return TweenTo(offset);
    }

    #endregion

    #region Callbacks
    public void OnLoop()
    {
        // Redraws the total once the first loop of the current tween has completed.
        if (_tween != null && _tween.CompletedLoops() == 1)
        {
            RefreshQuantityContent();
        }
    }

    public void OnTweenFinished()
    {
    }

    protected IEnumerator OnTweenIsCompletelyFinished()
    {
        if (_tweenParams.DestroyOnTweenEnd)
        {
            // Destroying the object also ends this coroutine, because it runs on this behaviour.
            GameObject.Destroy(this.gameObject);
        }
        yield break;
    }

    public void FinishInstantly()
    {
        // A tween must already exist. Completing it with callbacks writes the new total, and the
        // flag shortens the wait that follows.
        _tween.Complete(true);
        _finishInstantly = true;
    }

    #endregion

    #region Audio
    protected void PlayTweenSfx(bool isPositive)
    {
        // Zero or negative plays the removal sound, and an unassigned source is skipped.
        if (isPositive && _energyAddedSfx != null)
        {
            _energyAddedSfx.Play();
        }
        else if(!isPositive && _energyRemovedSfx != null)
        {
            _energyRemovedSfx.Play();
        }
    }
    #endregion

    #region Tooltip

    protected void OnEnergyChanged(float offset)
    {
        // Inactive objects cannot start coroutines, so they only rewrite the label.
        if (_autoRefreshInfo.TweenOnRefresh && gameObject.activeInHierarchy)
        {
            StartCoroutine(TweeningRefresh(offset));
        }
        else
        {
            RefreshQuantityContent();
        }
    }

    protected void OnTooltip(bool show)
    {
        if (show)
        {
            UITooltip.Show(TPSingleton<DogManager>.Get()._EnergyTooltip);
        }
        else
        {
            UITooltip.Hide();
        }
    }

    #endregion

    #region Debug
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
    #endregion
}

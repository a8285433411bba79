/*
 * Plays a level-up popup for one character. Init shows the portrait and the old level. The TweenTo
 * coroutine then builds one DOTween sequence that drains the gauge, pulses the value label and
 * swaps its text to the new level, and slides and grows the label container. An optional appear
 * tween is prepended, then a wait and an optional disappear tween follow, and the object may
 * destroy itself. FinishInstantly jumps the running sequence to its end and shortens the following
 * wait; it relies on _tween having been set by TweenTo.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class CharacterLevelUpDisplay : TPBehavior
{

#region Exposed variables
    
    /// <summary>
    /// The six timing fields below are fractions of the total duration; TweenTo multiplies each by
    /// the duration it receives or falls back to.
    /// </summary>
    [Tooltip("When tween scale for the valueLbl starts. In % of the total duration")]
    [SerializeField] protected float                timeStartLblScale;
    [Tooltip("It's the end time of the tween scale. In % of the total duration")]
    [SerializeField] protected float                durationLblScale;
    [Tooltip("In % of the total duration. \nValue if for both lbl and container")]
    [SerializeField] protected float                timeStartLblMove;
    [Tooltip("It's the end time of the tween move. In % of the total duration")]
    [SerializeField] protected float                durationLblMove;
    [Tooltip("It's the end time of the tween move for the container. In % of the total duration")]
    [SerializeField] protected float                durationMovingLblScale;
    [Tooltip("The end time of the lvlUp Gauge anim : in % of the total duration")] 
    [SerializeField] protected float                durationLblGauge;
    [SerializeField] private TweenParams            _tweenParams;
    
    [SerializeField] protected UISprite             _gaugeLvl;
    [SerializeField] protected UILabel              _valueLbl;

    [Tooltip("GameObject that contains the 'sun' fx")]
    [SerializeField] protected UISprite             _fxSprite;
    
    [SerializeField] protected CharacterPortrait    _characterPortrait;
    [Tooltip("GameObject that contains the label displaying the offset. \nMostly used in order to create a tween of type move/scale")]
    [SerializeField] protected GameObject           _lblsContainer;
    [SerializeField] protected float                _posYOffsetAnim;
    [SerializeField] protected DataAnimationCurve   _animationCurve;

    [SerializeField] protected AudioSource          _tweenSfx;

	[Header("Appear Anim")]
	[Tooltip("Animation type when this DLE appears : \nError will use the default type defined by the EffectsLog and None will set the animation to none")]
	[SerializeField]	protected TweenType							_appearAnimType;
	[Tooltip("Animation type when this DLE disappears : \nError will use the default type defined by the EffectsLog and None will set the animation to none")]
	[SerializeField]	protected TweenType							_disappearAnimType;
#endregion


#region Private variables
    protected int                   _oldValue;

    protected Tween                 _tween;
    /// <summary>
    /// Cleared at the start of each TweenTo and set by FinishInstantly; it decides whether the
    /// post-tween wait is shortened.
    /// </summary>
    protected bool                  _finishInstantly;
#endregion


#region Debug variables
    [Serializable]
    public class CharacterLevelUpDisplayDebug
    {
        
    }
    public CharacterLevelUpDisplayDebug         CustomDebug;
#endregion

#region Public functions

    public void Init(int oldValue, CharacterEntity charac)
    {
        _oldValue = oldValue;
        
        if (_characterPortrait)
        {
            _characterPortrait.SetContent(charac);
        }
        
        if (_valueLbl)
        {
            _valueLbl.text = oldValue.ToString();
        }
    }

    /// <summary>
    /// A duration or waitDuration of -1 falls back to the matching _tweenParams value. Example:
    /// with duration 2, timeStartLblScale 0.3 and durationLblScale 0.2, the label scales up from
    /// 0.6s for 0.2s and back down for 0.2s through the two yoyo loops. Its text switches to newLvl
    /// at 1.0s, just as it returns to normal size.
    /// </summary>
    public IEnumerator TweenTo(int newLvl, float duration = -1, float waitDuration = -1)
    {
        _finishInstantly = false;
        Tween tweenToPrepend = null;
		if(_appearAnimType != TweenType.None)
		{
			// The appear tween is created before the sequence so it can be prepended, which pushes
			// every inserted tween later by the appear duration.
			tweenToPrepend = TPSingleton<EffectsLog>.Get(false).TweenForType(gameObject, _appearAnimType, true, 0, 1, TPSingleton<EffectsLog>.Get(false)._DLE_AppearDuration);
		}
        
        if (_tween != null && _tween.IsPlaying())
        {
            // Kill(true) completes the previous sequence before killing it, so its end state is
            // applied before the new one starts.
            _tween.Kill(true);
        }

        if (duration == -1)
        {
            duration = _tweenParams.Duration;
        }
        if(waitDuration == -1)
        {
            waitDuration = _tweenParams.PostTweenWaitDuration;
        }
        
        PlayTweenSfx();
        
        Sequence sequence = DOTween.Sequence();
        _tween = sequence;
        
        if(_gaugeLvl)
        {
            sequence.Insert(0f, DOTween.To(() => _gaugeLvl.fillAmount, (v) => _gaugeLvl.fillAmount = v, 0, durationLblGauge * duration).SetEase(Ease.InSine));
        }
        
        if(_valueLbl)
        {
            sequence.Insert(timeStartLblScale * duration, _valueLbl.transform.DOScale(1.2f, durationLblScale * duration * 0.5f).SetEase(_tweenParams.Easing).SetLoops(2, LoopType.Yoyo));
            sequence.InsertCallback(timeStartLblScale * duration + durationLblScale * duration, () => _valueLbl.text = newLvl.ToString());
        }
        
        if(_lblsContainer)
        {
            // SetRelative makes the move an offset of _posYOffsetAnim from the current local Y,
            // shaped by the data curve.
            sequence.Insert(timeStartLblMove * duration, _lblsContainer.transform.DOLocalMoveY(_posYOffsetAnim, durationLblMove * duration).SetRelative().SetEase(_animationCurve.Curve));
            // The container is collapsed first so the OutBack scale tween grows it from nothing,
            // overshooting slightly before settling at 1.
            _lblsContainer.transform.localScale = Vector3.zero; 
            sequence.Insert(timeStartLblMove * duration, _lblsContainer.transform.DOScale(1, duration * durationMovingLblScale).SetEase(Ease.OutBack));
        }
        
        sequence.Prepend(tweenToPrepend);
        yield return _tween.WaitForCompletion();
        // After FinishInstantly the wait is divided by the settings speed multiplier, e.g. 1s with
        // a multiplier of 4 becomes 0.25s.
        yield return new WaitForSeconds(_finishInstantly ? waitDuration / TPSingleton<SettingsManager>.Get(false)._DLE_SpeedMultMax : waitDuration);
		if(_disappearAnimType != TweenType.None)
		{
			Tween disappearTween = TPSingleton<EffectsLog>.Get(false).TweenForType(gameObject, _disappearAnimType, false, 1, 0, TPSingleton<EffectsLog>.Get(false)._DLE_DisappearDuration);
			// When the disappear tween is null, the coroutine goes straight to the end step.
			if(disappearTween != null)
			{
				yield return disappearTween.WaitForCompletion();
			}
		}
        yield return OnTweenIsCompletelyFinished();
    }

    protected void PlayTweenSfx()
    {
        if (_tweenSfx != null)
        {
            _tweenSfx.Play();
        }
    }

    protected IEnumerator OnTweenIsCompletelyFinished()
    {
        if (_tweenParams.DestroyOnTweenEnd)
        {
            Destroy(gameObject);
        }


        yield break;
    }

    public virtual void OnTweenFinished()
    {
        
    }

    public void FinishInstantly()
    {
        _tween.Complete(true);
        _finishInstantly = true;
    }

#endregion


#region Debug functions

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

#endregion
}

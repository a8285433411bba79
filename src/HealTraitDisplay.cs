using UnityEngine;
using DG.Tweening;
using System.Collections;

/// <summary>
/// Animated pass or fail result of a trait heal check; plays an optional appear tween, the check
/// animation, a wait, an optional disappear tween, then may destroy itself.
/// </summary>
public class HealTraitDisplay : TPBehavior
{
    [SerializeField]
    private TweenParams _tweenParams = null;

    [SerializeField]
    private TraitDisplay _traitDisplay = null;

    [SerializeField]
    protected UILabel _resultLbl = null;

    [SerializeField]
    protected GameObject _container = null;
    [Tooltip("The amount we will add to the position in Y (with a tween) to the Container")]
    [SerializeField]
    protected float _posYOffsetAnim = 0f;

    [Tooltip("Link to a game object that is in fact another DLE : give trait. \nOnly displayed if the heal is successfull")]
    [SerializeField]
    protected GameObject _traitDisplayContent = null;

    [SerializeField]
    protected Ease _easePos;

    [SerializeField]
    protected Ease _easeScale;

    [SerializeField]
    protected GameObject _failedCheckGo = null;
    [SerializeField]
    protected GameObject _successCheckGo = null;

    [SerializeField]
    [Tooltip("Tween move end time for the container. \nValue is in percent of the total duration")]
    protected float _moveDuration = 0.2f;

    [SerializeField]
    [Tooltip("Tween scale end time for the container. \nValue is in percent of the total duration")]
    protected float _scaleDuration = 0.2f;

    [Header("Sound")]
    [SerializeField]
    protected AudioSource _successSfx = null;
    [SerializeField]
    protected AudioSource _failSfx = null;

    [Header("CheckAnimation")]
    [SerializeField]
    protected float _rotationOffset = 120f;
    [SerializeField]
    [Tooltip("Rotation tween end for the check gameObject. \nValue is based on the _scaleDuration")]
    protected float _rotationDuration = 0.7f;

    [Header("Appear Anim")]
    [Tooltip("Animation type when this DLE appears : \nError will use the default type defined by the EffectsLog and None will set the animation to none")]
    [SerializeField]
    protected TweenType _appearAnimType;
    [Tooltip("Animation type when this DLE disappears : \nError will use the default type defined by the EffectsLog and None will set the animation to none")]
    [SerializeField]
    protected TweenType _disappearAnimType;

    protected Tween _tween = null;
    protected CharacterTrait _trait = null;

    // Related to _finishInstantly : will use the max speed multiplicator from settings for the _waitForSecondsOnAnimEnd
    protected bool _finishInstantly = false;

    [Space(10)]
    public HealTraitDisplayDebug DbgDataHealTraitDisplay;
    [System.Serializable]
    public class HealTraitDisplayDebug
    {
    }

    public void Init(CharacterTrait trait)
    {
        _trait = trait;
    }

    public IEnumerator AnimateHealTraitDisplay(CharacterTrait trait)
    {       
        if(trait != null)
        {
            _trait = trait;
        }
        transform.localScale = Vector3.one;
        // Success is decided only by whether a trait was passed; a null trait always plays the
        // fail animation.
        yield return TweenTo(trait != null, -1, -1);
        yield break;
    }
    // If duration == -1, then it will use the _tweenParams.Duration
    // if waitDuration == -1, then it will use the _tweenParams.PostTweenWaitDuration

    public IEnumerator TweenTo(bool succeedToHeal, float duration = -1, float waitDuration = -1)
    {
        // Reset on every run so a previous FinishInstantly does not shorten this run's post wait.
        _finishInstantly = false;
        Tween tweenToPrepend = null;
        // Will call the effectsLog to get the type when the type is set to default
        if (_appearAnimType != TweenType.None)
        {
            // The appear tween is built before the sequence and prepended at the end, so every
            // Insert time below is measured from after the appear tween.
            tweenToPrepend = TPSingleton<EffectsLog>.Get().TweenForType(gameObject, _appearAnimType, true, 0f, 1f, TPSingleton<EffectsLog>.Get()._DLE_AppearDuration);
        }
        // If there is a duration defined by the display itself, then use this duration, otherwise use the _tweenParams based one
        if (duration == -1)
        {
            duration = _tweenParams.Duration;
        }
        // If there is a waitDuration defined by the display itself, then use this waitDuration, otherwise use the _tweenParams based one
        if (waitDuration == -1)
        {
            waitDuration = _tweenParams.PostTweenWaitDuration;
        }
        PlayTweenSfx(succeedToHeal);

        Sequence sequence = DOTween.Sequence();
        _tween = sequence;
     
        // Start from zero scale; the relative DOScale then adds one, giving a final scale of one.
        _container.transform.localScale = Vector3.zero;
        // _moveDuration and _scaleDuration are fractions of duration, e.g. duration 2 and 0.2 give
        // a 0.4 second move.
        sequence.Insert(0, _container.transform.DOScale(Vector3.one, duration * _moveDuration).SetRelative(true).SetEase(_easePos));
        sequence.Insert(0, _container.transform.DOLocalMoveY(_posYOffsetAnim, duration * _moveDuration).SetRelative(true).SetEase(_easePos));

        _resultLbl.text = Localization.Get("TraitHealCheck");
        if (succeedToHeal)
        {
            _traitDisplay.Trait = _trait;
            _successCheckGo.transform.localEulerAngles = new Vector3(0, 0, _rotationOffset);

            // Check success animation :
            sequence.Insert(duration * _moveDuration * 0.5f, _successCheckGo.transform.DOLocalRotate(Vector3.zero, duration * _scaleDuration * _rotationDuration));
            // The check starts growing halfway through the move and overshoots to 1.2 before
            // settling to 1.
            sequence.Insert(duration * _moveDuration * 0.5f, _successCheckGo.transform.DOScale(1.2f, duration * _scaleDuration * 0.5f).SetEase(_easeScale));
            // The shrink starts when the grow ends: with duration 2 and both fractions 0.2, the
            // grow runs 0.2 to 0.4 and the shrink 0.4 to 0.6.
            sequence.Insert((duration * _scaleDuration * 0.5f) + (duration * _moveDuration * 0.5f), _successCheckGo.transform.DOScale(1f, duration * _scaleDuration * 0.5f).SetEase(_easeScale));

            // After success animation, display the new trait and the hooked to animation
            sequence.InsertCallback((duration * _scaleDuration * 0.75f), () =>{
                // The trait display gets the time left after the move, in seconds, and twice
                // the post wait so it stays on screen past this display.
                StartCoroutine(_traitDisplay.TweenTo(duration * (1f - _moveDuration), waitDuration * 2, false));
            });
            sequence.InsertCallback((duration * _scaleDuration * 0.75f), () => {
                _traitDisplayContent.SetActive(true);
            });

            // Pads the sequence so its total reaches duration; with fractions 0.2 and 0.2 this
            // appends 0.6 × duration. If the fractions sum above one the interval becomes
            // negative.
            sequence.AppendInterval(duration - ((duration * _scaleDuration) + (duration * _moveDuration))); // Trick : add an interval to match a duration
        }
        else
        {
            /// fail animation :
            _failedCheckGo.transform.localEulerAngles = new Vector3(0, 0, _rotationOffset);
            sequence.Insert(duration * _moveDuration * 0.5f, _failedCheckGo.transform.DOLocalRotate(Vector3.zero, duration * _scaleDuration * _rotationDuration));
            sequence.Insert(duration * _moveDuration * 0.5f, _failedCheckGo.transform.DOScale(1.2f, duration * _scaleDuration * 0.5f).SetEase(_easeScale));
            sequence.Insert((duration * _scaleDuration * 0.5f) + (duration * _moveDuration * 0.5f), _failedCheckGo.transform.DOScale(1f, duration * _scaleDuration * 0.5f).SetEase(_easeScale));
 
            sequence.AppendInterval(duration - ((duration * _scaleDuration) + (duration * _moveDuration))); // Trick : add an interval to match a duration
        }

        if (_appearAnimType != TweenType.None)
        {
            sequence.Prepend(tweenToPrepend);
        }

        yield return _tween.WaitForCompletion();
        // Wait the postTweenWaitDuration
        yield return new WaitForSeconds(_finishInstantly ? waitDuration / TPSingleton<SettingsManager>.Get()._DLE_SpeedMultMax : waitDuration);

        // Will call the effectsLog to get the type when the type is set to default
        if (_disappearAnimType != TweenType.None)
        {
            _tween = TPSingleton<EffectsLog>.Get().TweenForType(gameObject, _disappearAnimType, false, 1f, 0, TPSingleton<EffectsLog>.Get()._DLE_DisappearDuration);
            if (_tween != null)
            {
                yield return _tween.WaitForCompletion();
            }
        }

        yield return OnTweenIsCompletelyFinished();

        yield break;
    }
    /// <summary>
    /// Completing the sequence with callbacks still fires the trait display callbacks, so the trait
    /// content is shown even when skipped.
    /// </summary>
    public void FinishInstantly()
    {
        _traitDisplay.FinishInstantly();
        // Throws if called before TweenTo has created the sequence.
        _tween.Complete(true);
        _finishInstantly = true;
    }

    protected void PlayTweenSfx(bool success)
    {
        if (success && _successSfx != null)
        {
            _successSfx.Play();
        }
        else if (!success && _failSfx != null)
        {
            _failSfx.Play();
        }
    }
    // Basic handling, here, not much to do, tween for now
    protected IEnumerator OnTweenIsCompletelyFinished()
    {
        // Basic destroy, no callBack for effectsLog control, example in StatTransferDisplay
        // Destroy the display if needed
        if (_tweenParams.DestroyOnTweenEnd)
        {
            Destroy(gameObject);
        }
        yield break;
    }

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
}

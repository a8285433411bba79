using UnityEngine;
using DG.Tweening;
using System.Collections;

/// <summary>
/// Floating display of an opinion change between two characters: heart, signed amount and an
/// optional vertical float.
/// </summary>
public class OpinionDisplay : TPBehavior
{
    [SerializeField]
    protected TweenParams _tweenParams = null;

    [SerializeField]
    protected CharacterPortrait _characTargetPortrait = null;

    [SerializeField]
    protected CharacterPortrait _characOtherPortrait = null;

    [SerializeField]
    protected GameObject _lblsContainer = null;
    [SerializeField]
    protected UILabel _quantityLbl = null;
    [SerializeField]
    protected UISprite _heartSprite = null;
    [SerializeField]
    protected UISprite _emptyHeartSprite = null;
    [SerializeField]
    protected string _brokenSpriteHeartName;
    [SerializeField]
    protected string _notBrokenSpriteHeartName;

    [Header("Sound")]
    [SerializeField]
    protected AudioSource _tweenPositiveSfx = null;
    [SerializeField]
    protected AudioSource _tweenNegativeSfx = null;

    [Header("Appear Anim")]
    [Tooltip("Animation type when this DLE appears : \nError will use the default type defined by the EffectsLog and None will set the animation to none")]
    [SerializeField]
    protected TweenType _appearAnimType;
    [Tooltip("Animation type when this DLE disappears : \nError will use the default type defined by the EffectsLog and None will set the animation to none")]
    [SerializeField]
    protected TweenType _disappearAnimType;

    [Tooltip("The amount we will add to the position in Y (with a tween) to the Container")]
    [SerializeField]
    protected float _posYOffsetAnim = 0f;

    // ALL of this prop are handled inside the following method.//////////
    protected float _value = 0f;
    protected float _valueMin = 0f;
    protected float _valueMax;
    protected Tween _tween = null;
    protected CharacterEntity _targetChar = null;
    protected CharacterEntity _otherChar = null;
    // Related to _finishInstantly : will use the max speed multiplicator from settings for the _waitForSecondsOnAnimEnd
    protected bool _finishInstantly = false;

    protected int _fullDurationTweenGhostVal;

    [Space(10)]
    public CharacterOpinionDebug DbgDataCharacterOpinion;
    [System.Serializable]
    public class CharacterOpinionDebug
    {
    }

    public void Init(float value, float valueMin = 0f, float valueMax = 100f)
    {
        _value = value;
        _valueMax = valueMax;
        _valueMin = valueMin;
    }

    public void Init(float value, CharacterEntity target, CharacterEntity other, float valueMin = 0f, float valueMax = 100f)
    {
        _value = value;
        _valueMax = valueMax;
        _valueMin = valueMin;

        TargetCharacter = target;
        OtherCharacter = other;
    }

    // If duration == -1, then it will use the _tweenParams.Duration
    // if waitDuration == -1, then it will use the _tweenParams.PostTweenWaitDuration
    public IEnumerator TweenTo(float value, float duration = -1, float waitDuration = -1)
    {
        // Reset on every run so a previous FinishInstantly does not shorten this run's post wait.
        _finishInstantly = false;
        Tween tweenToPrepend = null;
        // Will call the effectsLog to get the type when the type is set to default
        if (_appearAnimType != TweenType.None)
        {
            tweenToPrepend = TPSingleton<EffectsLog>.Get().TweenForType(gameObject, _appearAnimType, true, 0f, 1f, TPSingleton<EffectsLog>.Get()._DLE_AppearDuration);
        }

        // Zero counts as negative: broken heart, red label, negative sound and a downward move.
        bool isPositive = value > 0;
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
        PlayTweenSfx(isPositive);

        Sequence sequence = DOTween.Sequence();
        _tween = sequence;


        // Set heart Fill and add heart anim:
        if (_heartSprite != null)
        {
            _heartSprite.alpha = 0;
            _heartSprite.spriteName = isPositive ? _notBrokenSpriteHeartName : _brokenSpriteHeartName;

            // The heart fades in over the first half; the empty heart is hidden only once the fade
            // ends.
            sequence.Insert(0, DOTween.To(() => { return _heartSprite.alpha; }, (v) => { _heartSprite.alpha = v; }, 1, duration * 0.5f).SetEase(Ease.InSine).OnComplete(() =>
            {
                _emptyHeartSprite.alpha = 0;
            }));
        }
        // Set Quantity and add quantity anim :
        if (_quantityLbl != null)
        {
            // NGUI color tags; green for gains, red for losses, and the value is floored, so 2.7
            // shows +2 and -2.3 shows -3.
            _quantityLbl.text = string.Format("{0}{1}{2}[-]", isPositive ? "[119000]" : "[FF0000]", isPositive ? "+" : string.Empty, Mathf.FloorToInt(value).ToString());
            _quantityLbl.alpha = 0f;
            // Relative fade from 0 adds 1, ending fully opaque between 0.35 and 0.6 of duration.
            sequence.Insert(duration * 0.35f, DOTween.To(() => { return _quantityLbl.alpha; }, (v) => { _quantityLbl.alpha = v; }, 1, duration * 0.25f).SetRelative(true).SetEase(Ease.InCirc));

            // If no container we use the quantityLbl as the lblsContainer :
            if (_lblsContainer == null)
            {
                // This assignment persists, so later runs keep animating the label as the
                // container.
                _lblsContainer = _quantityLbl.gameObject;
            }
        }
        
        // Add container anim
        if (_lblsContainer)
        {
            // Scaled to zero here so the OutBack scale from 0.4 to 0.8 of duration pops it in.
            _lblsContainer.transform.localScale = new Vector3(0,0,0);
            // The offset is relative and never reset, so reusing the display makes it drift
            // further each run.
            sequence.Insert(duration * 0.35f, _lblsContainer.transform.DOLocalMoveY(isPositive ? _posYOffsetAnim : -_posYOffsetAnim, duration * 0.4f).SetRelative(true).SetEase(_tweenParams.Easing));
            sequence.Insert(duration * 0.4f, _lblsContainer.transform.DOScale(1, duration * 0.4f).SetEase(Ease.OutBack));
        }

        // Add a tween, but do nothing except setting its value
        sequence.Insert(0, DOTween.To(() => { return _fullDurationTweenGhostVal; }, (v) => { _fullDurationTweenGhostVal = v; }, 0, duration));
        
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
            Tween t = TPSingleton<EffectsLog>.Get().TweenForType(gameObject, _disappearAnimType, false, 1f, 0, TPSingleton<EffectsLog>.Get()._DLE_DisappearDuration);
            if (t != null)
            {
                yield return t.WaitForCompletion();
            }
        }

        yield return OnTweenIsCompletelyFinished();

        yield break;
    }
    public void FinishInstantly()
    {
        // Throws if called before TweenTo has created the sequence.
        _tween.Complete(true);
        _finishInstantly = true;
    }

    protected void PlayTweenSfx(bool isPositive)
    {
        if (isPositive && _tweenPositiveSfx != null)
        {
            _tweenPositiveSfx.Play();
        }
        else if (!isPositive && _tweenNegativeSfx != null)
        {
            _tweenNegativeSfx.Play();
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

    public CharacterEntity TargetCharacter
    {
        get
        {
            return _targetChar;
        }
        set
        {
            _targetChar = value;
            if (_characTargetPortrait != null)
            {
                _characTargetPortrait.SetContent(_targetChar);
            }
        }
    }
    public CharacterEntity OtherCharacter
    {
        get
        {
            return _otherChar;
        }
        set
        {
            _otherChar = value;
            if (_characOtherPortrait != null)
            {
                _characOtherPortrait.SetContent(_otherChar);
            }
        }
    }
    /// <summary>
    /// The setter ignores assigned values; only Init changes _value.
    /// </summary>
    public float Value
    { 
        // no way like that to get values for now.  
      get
        {
            return _value;
        }
        set
        {
           
        }
    }

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
}

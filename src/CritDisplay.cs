/*
 * Shows a good or bad critical-hit popup. Init sets the signed offset text, the icon colour and
 * the animator's GoodCrit flag. The Tween coroutine plays a timed sequence, waits, fades the
 * container out and destroys the object. The sequence either just waits and fires the skip
 * trigger, or scales the offset label in and drives the background animator; in both cases the
 * matching sound plays when the appear delay ends. FinishInstantly completes the sequence, fires
 * the animator's finish trigger and shortens the closing wait.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class CritDisplay : TPBehavior
{

#region Exposed variables
    
    [SerializeField] protected Transform        _container;
    [SerializeField] protected Transform        _offsetContainer;
    [SerializeField] protected UISprite         _iconDisplay;
    [SerializeField] protected UILabel          _offsetDisplay;
    [Tooltip("The default duration should be 1s, the bool \"GoodCrit\" is used to define the crit, and the trigger \"Start\" to start the animation")]
    [SerializeField] protected Animator         _bgAnimation;

    [Space]
    [SerializeField] protected AudioSource      _goodCritSfx;
    [SerializeField] protected AudioSource      _badCritSfx;


#endregion


#region Private variables
    protected E_CritType   _critType;
    protected Tween        _tween;
#endregion


#region Debug variables
    [System.Serializable]
    public class CritDisplayDebug
    {
        
    }

    [Space(10)]
    public CritDisplayDebug                     DbgDataCritDisplay;
#endregion

#region Public functions

    protected bool _finishInstantly = true;

    public void Init(E_CritType critType)
    {
        _critType = critType;

        switch (critType)
        {
            case E_CritType.Good:
                _offsetDisplay.text =
                    TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(DataLookup.__EFFECTS_CRIT_GOOD_DEPRESSION_OFFSET, new Color32(103, 235, 103, 255), Color.red, true);
                _iconDisplay.color = new Color32(103, 235, 103, 255);
                _bgAnimation.SetBool("GoodCrit", true);
                break;
            
            case E_CritType.Bad:
                _offsetDisplay.text = 
                    TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(DataLookup.__EFFECTS_CRIT_BAD_DEPRESSION_OFFSET, new Color32(103, 235, 103, 255), Color.red, true, false);
                _iconDisplay.color = Color.red;
                _bgAnimation.SetBool("GoodCrit", false);
                break;
            
            default:
                // Any other crit type hides the popup.
                gameObject.SetActive(false);
                break;
        }
    }

    public IEnumerator Tween(float duration, float waitDuration)
    {
        _finishInstantly = false;
        Sequence sequence = DOTween.Sequence();
        _tween = sequence;

        // In skip mode, one interval covers the appear delay plus the duration, and the skip
        // trigger fires when the appear delay ends.
        if (TPSingleton<EffectsLog>.Get()._SkipAnims)
        {
            sequence.AppendInterval(TPSingleton<EffectsLog>.Get(false)._DLE_AppearDuration + duration);
            sequence.InsertCallback(TPSingleton<EffectsLog>.Get(false)._DLE_AppearDuration, () => _bgAnimation.SetTrigger("StartSkipAnim"));
        }
        else
        {
            _offsetContainer.localScale = Vector3.zero;
            // Example with duration 1 and an appear delay of 0.2: the sequence waits until 0.45,
            // scales in until 0.7 and holds until 1.2. The background starts at 0.2 and is sped up
            // to finish within 0.75s.
            sequence.AppendInterval(TPSingleton<EffectsLog>.Get(false)._DLE_AppearDuration + duration * 0.25f);
            sequence.Append(_offsetContainer.DOScale(1, duration * 0.25f).SetEase(Ease.OutBack));
            sequence.AppendInterval(duration * 0.5f);
            sequence.InsertCallback(TPSingleton<EffectsLog>.Get(false)._DLE_AppearDuration, () => PlayBgAnimation(duration * 0.75f));            
        }
        sequence.InsertCallback(TPSingleton<EffectsLog>.Get(false)._DLE_AppearDuration, PlayTweenSfx);
        

        yield return _tween.WaitForCompletion();
        // After FinishInstantly, the wait is divided by the settings speed multiplier.
        yield return new WaitForSeconds(_finishInstantly ? waitDuration / TPSingleton<SettingsManager>.Get(false)._DLE_SpeedMultMax : waitDuration);
        Tween disappearTween = TPSingleton<EffectsLog>.Get(false).TweenForType(_container.gameObject, TweenType.Error, false, 1, 0, TPSingleton<EffectsLog>.Get(false)._DLE_DisappearDuration);
        yield return disappearTween.WaitForCompletion();

        Destroy(gameObject);
    }

    public void FinishInstantly()
    {
        _tween.Complete(true);
        _bgAnimation.SetTrigger("FinishInstantly");
        _finishInstantly = true;
    }

    protected void PlayBgAnimation(float duration)
    {
        // Speed is the inverse of the duration, so a 1 second clip lasts exactly that long; a
        // duration of 0.75 gives a speed of about 1.33.
        _bgAnimation.speed = 1f / duration;
        _bgAnimation.SetTrigger("Start");
    }

    protected void PlayTweenSfx()
    {
        switch (_critType)
        {
            case E_CritType.Good:
                _goodCritSfx.Play();
                break;
            
            case E_CritType.Bad:
                _badCritSfx.Play();
                break;
        }
    }
#endregion
#region Debug functions

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

#endregion


}

/*
 * Animates a character's level panel when experience changes. Init records the level, gauge fill
 * and XP that are on screen. Each later Refresh works out the XP gained since then. It plays a
 * popup label and a gauge fill, and when the level rose it also plays a second sequence that
 * refills the gauge, pulses the level number and shows a level-up label. The level text on screen
 * is part of the state: Refresh reads the old level back from it, so Init must run first.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using System;

public class CharacterLevelDisplay : TPBehavior
{
    [System.Serializable]
    public class CharacterLevelDisplayDebug
    {
        public float Xp = 0;
    }

    [Header("Display")]
    [SerializeField] protected UISprite _xpGauge;
    [SerializeField] protected UILabel _levelDisplay;

    [Header("XpGains Tween")]
    [SerializeField] protected GameObject _xpGainLabelContainer;
    [SerializeField] protected UILabel _xpGainLabel;
    /// <summary>
    /// Duration and easing of the XP popup and the gauge fill; it also sets whether the fill is
    /// speed-based.
    /// </summary>
    [SerializeField] protected TweenParams _xpGainTweenParams;
    /// <summary> Tween offset </summary>
    [SerializeField, Tooltip("Tween offset")] protected float _xpGainLabelVerticalOffset;
    /// <summary> Tween easing </summary>
    [SerializeField, Tooltip("Tween easing")] protected DataAnimationCurve _xpGainLabelTweenCurve;
    [SerializeField] protected AudioSource _xpGainSfx;
    [SerializeField] protected AudioSource _xpLossSfx;

    [Header("LevelUp Animations")]
    [SerializeField] protected GameObject _levelUpLabelContainer;
    [SerializeField] protected GameObject _levelUpFx;
    /// <summary> Tween offset </summary>
    [SerializeField, Tooltip("Tween offset")] protected float _levelUpLabelVerticalOffset;
    /// <summary> Tween easing </summary>
    [SerializeField, Tooltip("Tween easing")] protected DataAnimationCurve _levelUpLabelTweenCurve;
    /// <summary>
    /// Its Duration is the total that each of the percentage fields below is multiplied by.
    /// </summary>
    [SerializeField] protected TweenParams _levelUpTweenParams;

    /// <summary> When tween scale for the valueLbl starts. In % of the total duration </summary>
    [SerializeField, Tooltip("When tween scale for the valueLbl starts. In % of the total duration")] protected float _levelUpLevelDisplayScaleTimeStart;
    /// <summary> It's the end time of the tween scale. In % of the total duration </summary>
    [SerializeField, Tooltip("It's the end time of the tween scale. In % of the total duration")] protected float _levelUpLevelDisplayScaleDuration;

    /// <summary> In % of the total duration. \nValue if for both lbl and container </summary>
    [SerializeField, Tooltip("In % of the total duration. \nValue if for both lbl and container")] protected float _levelUpLabelMoveTimeStart;
    /// <summary> It's the end time of the tween move. In % of the total duration </summary>
    [SerializeField, Tooltip("It's the end time of the tween move. In % of the total duration")] protected float _levelUpLabelMoveDuration;
    /// <summary> It's the end time of the tween move for the container. In % of the total duration </summary>
    [SerializeField, Tooltip("It's the end time of the tween move for the container. In % of the total duration")] protected float _levelUpLabelScaleDuration;

    /// <summary> The end time of the lvlUp Gauge anim : in % of the total duration </summary>
    [SerializeField, Tooltip("The end time of the lvlUp Gauge anim : in % of the total duration")] protected float _levelUpXPGaugeTweenDuration;
    [SerializeField] protected AudioSource _levelUpSfx;

    protected CharacterEntity _character;

    /// <summary>
    /// XP value the gauge last showed. Refresh compares against it and updates it only when the
    /// gain is non-zero.
    /// </summary>
    protected float _xp;

    [Space(10)]
    public CharacterLevelDisplayDebug DbgDataCharacterLevelDisplay;

    public void Init(CharacterEntity character)
    {
        _character = character;
        _levelDisplay.text = character._Level.ToString();
        _xpGauge.fillAmount = character.GetXpAsPercentage01();
        _xp = character._Xp;

        // Hides the popups so they stay invisible until a tween scales them up.
        Reset();
    }

    public Coroutine Refresh() => StartCoroutine(Refresh_Coroutine());
    protected IEnumerator Refresh_Coroutine()
    {
        Reset();

        // The level label still shows the pre-change level here, because its text is only replaced
        // by a callback in the level-up sequence.
        var oldLevel = int.Parse(_levelDisplay.text);

        var xpGain = _character._Xp - _xp;
        // Adds the threshold of each level passed to the XP delta. Example: stored XP 80 at level
        // 3, level 3 threshold 100, now level 4 with 30 XP gives 30 - 80 + 100 = 50.
        for (int i = oldLevel; i < _character._Level; i++)
        {
            xpGain += _character.GetXpThresholdForLevel(i);
        }

        if (xpGain != 0)
        {
            _xp = _character._Xp;

            // The bracketed hex prefixes colour the text green or red, and "[-]" closes the
            // colour.
            if (xpGain >= 0) _xpGainLabel.text = "[119000]" + "+" + xpGain.ToString("0.##") + " " + Localization.Get("XP") + "[-]";
            else _xpGainLabel.text = "[FF0000]" + xpGain.ToString("0.##") + " " + Localization.Get("XP") + "[-]";

            if (xpGain > 0 && _xpGainSfx != null) _xpGainSfx.Play();
            else if(xpGain < 0 && _xpLossSfx != null) _xpLossSfx.Play();

            var sequence = DOTween.Sequence();

            // With no level change the gauge eases to the new fill. After a level-up it runs
            // linearly to full, and the second sequence then refills it from empty.
            sequence.Insert(0, DOTween.To(() => _xpGauge.fillAmount, v => _xpGauge.fillAmount = v, oldLevel == _character._Level ? _character.GetXpAsPercentage01() : 1, _xpGainTweenParams.Duration)
                .SetEase(oldLevel != _character._Level ? Ease.Linear : _xpGainTweenParams.Easing).SetSpeedBased(_xpGainTweenParams.SpeedBased));
            // Relative move: the popup rises for a gain and sinks for a loss.
            sequence.Insert(0, _xpGainLabelContainer.transform.DOLocalMoveY(xpGain > 0 ? _xpGainLabelVerticalOffset : -_xpGainLabelVerticalOffset, _xpGainTweenParams.Duration).SetRelative().SetEase(_xpGainLabelTweenCurve.Curve));
            // The popup grows from the zero scale left by Reset. It starts at 10% of the duration
            // and takes half of it.
            sequence.Insert(_xpGainTweenParams.Duration * 0.1f, _xpGainLabelContainer.transform.DOScale(1, _xpGainTweenParams.Duration * 0.5f).SetEase(Ease.OutBack));

            // The level-up part waits until the gain animation has fully finished.
            yield return sequence.WaitForCompletion();

            if (oldLevel != _character._Level)
            {
                if (_levelUpSfx != null)
                {
                    _levelUpSfx.Play();
                }

                // Switched on here and switched off only by Reset on the next Refresh or Init.
                _levelUpFx.SetActive(true);

                sequence = DOTween.Sequence();

                _xpGauge.fillAmount = 0;
                sequence.Insert(0, DOTween.To(() => _xpGauge.fillAmount, v => _xpGauge.fillAmount = v, _character.GetXpAsPercentage01(), _xpGainTweenParams.Duration)
                    .SetEase(_xpGainTweenParams.Easing).SetSpeedBased(_xpGainTweenParams.SpeedBased));
                // Each percentage is multiplied by the level-up duration. Example: duration 2,
                // start 0.3 and length 0.4 give growth from 0.6s for 0.4s, then a yoyo back for
                // 0.4s.
                sequence.Insert(_levelUpLevelDisplayScaleTimeStart * _levelUpTweenParams.Duration, _levelDisplay.transform.DOScale(1.2f, (_levelUpLevelDisplayScaleDuration * _levelUpTweenParams.Duration) / 2).SetEase(Ease.OutQuad).SetLoops(2, LoopType.Yoyo));
                // The text swap falls at the midpoint of the pulse, so in the example it happens
                // at 1.0s while the label is largest.
                sequence.InsertCallback((_levelUpLevelDisplayScaleTimeStart + (_levelUpLevelDisplayScaleDuration / 2)) * _levelUpTweenParams.Duration, () => _levelDisplay.text = _character._Level.ToString());

                // The level-up label's move and scale both begin at the same start time but use
                // separate lengths.
                sequence.Insert(_levelUpLabelMoveTimeStart * _levelUpTweenParams.Duration, _levelUpLabelContainer.transform.DOLocalMoveY(_levelUpLabelVerticalOffset, _levelUpLabelMoveDuration * _levelUpTweenParams.Duration).SetRelative().SetEase(_levelUpLabelTweenCurve.Curve));
                sequence.Insert(_levelUpLabelMoveTimeStart * _levelUpTweenParams.Duration, _levelUpLabelContainer.transform.DOScale(1, _levelUpLabelScaleDuration * _levelUpTweenParams.Duration).SetEase(Ease.OutBack));

                yield return sequence.WaitForCompletion();
            }
        }
    }

    /// <summary>
    /// Hides both popup labels and the level-up effect, ready for the next animation. Only local Y
    /// is reset; X and Z keep their local values.
    /// </summary>
    public void Reset()
    {
        _xpGainLabelContainer.transform.localScale = Vector3.zero;
        _xpGainLabelContainer.transform.localPosition = new Vector3(_xpGainLabelContainer.transform.localPosition.x, 0, _xpGainLabelContainer.transform.localPosition.z);
        _levelUpLabelContainer.transform.localScale = Vector3.zero;
        _levelUpLabelContainer.transform.localPosition = new Vector3(_levelUpLabelContainer.transform.localPosition.x, 0, _levelUpLabelContainer.transform.localPosition.z);
        _levelUpFx.SetActive(false);
    }

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    [ContextMenu("AddXpAndRefresh")]
    protected void AddXpAndRefresh()
    {
        // Does nothing until Init has supplied a character.
        if (_character != null)
        {
            // Adds the inspector-set debug XP, then animates the difference.
            _character.AddToXpAndLevelUp(DbgDataCharacterLevelDisplay.Xp);
            Refresh();
        }
    }
}

/*
 * Shows a bounded number as an NGUI progress bar with a value label, a name label and an optional
 * floating label that shows the change. Init fixes the range and then sets Value. Every write to
 * Value clamps it, refreshes the label and bar, may play a tick sound and raises the change event.
 * TweenTo is a coroutine that builds a DOTween sequence whose main tween writes Value on each
 * step, so all display updates come from that setter; it then waits, plays the optional disappear
 * animation and may destroy the object. FinishInstantly completes the running sequence and
 * shortens the wait that follows.
 */
#region

using System;
using System.Collections;
using DG.Tweening;
using CydaRex;
using UnityEngine;
using UnityEngine.Serialization;

#endregion

// Displays a gauge which will filled up according to the given valueMax and valueMin (0, by default).
public class GenericTweeningGauge : TPBehavior
{
	/// <summary>
	/// Chooses how RoundValueToIntAccordingToSettings turns the displayed number into a whole
	/// number; None shows it unchanged.
	/// </summary>
	public enum E_Rounding
	{
		None,
		Round,
		Ceil,
		Floor,
	}

	#region Inspector values

	[SerializeField] protected TweenParams _tweenParams;
	[SerializeField] [FormerlySerializedAs("_displayPercentSymobolOnValueLbl")]
	protected bool _displayPercentSymbolOnValueLbl = true;
	[SerializeField] protected bool _displayRawValue;
	[SerializeField] protected E_Rounding _ValueDisplayRounding = E_Rounding.Floor;

	[Header("Animated Text")] [Tooltip("Label that will display offset of the values")] [SerializeField]
	protected UILabel _floatingAddedQuantityLbl;

	[SerializeField] protected UILabel _floatingNameLbl;

	[Tooltip("Contains both offset value label and name label")] [SerializeField]
	protected GameObject _lblsContainer;

	[SerializeField] protected DataAnimationCurve _animationCurveLblMove;

	[Tooltip("The amount we will add to the position in Y (with a tween) to the Container")]
	[SerializeField]
	protected float _posYOffsetAnim;

	[Tooltip("Set this to true if you want to round the offset value")] [SerializeField]
	protected bool _roundOffset = true;

	[Header("Sound")]
	[SerializeField]
	[Tooltip("If set, will use this specific sfx as 'tick'. If left empty, will use the default one")]
	protected UIPlaySound _overrideTickSfx;

	[SerializeField] [Tooltip("If true, this gauge will not play the 'tick' sound when being updated")]
	protected bool _dontPlayTickSfx;

	[SerializeField] [FormerlySerializedAs("_tweenPositiveSfx")]
	protected AudioSource _tweenIncreaseSfx;

	[SerializeField] [FormerlySerializedAs("_tweenNegativeSfx")]
	protected AudioSource _tweenDecreaseSfx;

	[Header("Gauge Refs")] [SerializeField]
	protected UIProgressBar Gauge;

	[SerializeField] protected UILabel NameLbl;
	[SerializeField] protected UILabel ValueLbl;
	[SerializeField] protected DataFloatToColorTable _colorForValues;
	public bool DestroyOnTweenEnd = true;
	public bool NameToUpperCase = true;

	[Header("Appear Anim")]
	[Tooltip(
		"Animation type when this DLE appears : \nError will use the default type defined by the EffectsLog and None will set the animation to none")]
	[SerializeField]
	protected TweenType _appearAnimType;

	[Tooltip(
		"Animation type when this DLE disappears : \nError will use the default type defined by the EffectsLog and None will set the animation to none")]
	[SerializeField]
	protected TweenType _disappearAnimType;

	#endregion

	protected float _value;
	protected float _valueMin;
	protected float _valueMax;
	/// <summary>
	/// Value before the latest write, kept so the setter can detect a change and PlayTickSound can
	/// compare percentages.
	/// </summary>
	protected float _prevValue;
	/// <summary>
	/// Current sequence from TweenTo; the setter uses it to tell whether writes come from a running
	/// tween, and FinishInstantly completes it.
	/// </summary>
	protected Tween _tween;
	protected bool _invertVal;
	/// <summary>
	/// One-shot switch: when set, the next HandleTweenSound call skips its start sound, and that
	/// call clears it.
	/// </summary>
	protected bool _dontPlayNextTweenSfx;
	/// <summary>
	/// Set by FinishInstantly so that TweenTo shortens its post-tween wait.
	/// </summary>
	protected bool _finishInstantly;

	#region Callback
	private FloatEvent _onValueChanged ;
	#endregion

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		_Tweening = false;
	}

	public virtual void Init(string name, float value, float valueMax, float valueMin = 0)
	{
		// The range must be set before Value, because the setter clamps against _valueMin and
		// _valueMax.
		_valueMin = valueMin;
		_valueMax = valueMax;
		SetNameContent(name);
		Value = value; // with the value set, it will also update the rest of the content (gauge, value label, ect..)
	}

	#region properties

	// If invert value is set to true, the gauge will decrease, instead of increasing when incoming values are > to previous ones	
	public bool InvertValue
	{
		get { return _invertVal; }
		set { _invertVal = value; }
	}

	public bool DisplayPercentSymbolOnValueLbl
	{
		get { return _displayPercentSymbolOnValueLbl; }
		set { _displayPercentSymbolOnValueLbl = value; }
	}

	/// value will be displayed in raw form or in percentage
	public bool DisplayRawValue
	{
		get { return _displayRawValue; }
		set { _displayRawValue = value; }
	}

	public E_Rounding ValueDisplayRounding
	{
		get { return _ValueDisplayRounding; }
		set { _ValueDisplayRounding = value; }
	}

	
	#region Callback : events
	public FloatEvent _OnValueChanged
	{
		get
		{
			// Created on first access, so the setter and outside listeners share one instance.
			if (_onValueChanged == null)
				_onValueChanged = new FloatEvent();
			return _onValueChanged;
		}
	}
	#endregion
	
	public float Value
	{
		get { return _value; }
		set
		{
			_prevValue = _value;
			// Clamping keeps the value in range: with range 0..100, writing 130 stores 100, and if
			// 100 was already stored, no change event fires.
			_value = Mathf.Clamp(value, _valueMin, _valueMax);

			// if the max value (floored) is increasing, we will play the "tick" sound at each increment
			if (_tween != null && _tween.IsPlaying() && !_dontPlayTickSfx)
				PlayTickSound();

			SetValueContent();
			SetGaugeContent();
			
			if (_prevValue != _value)
				_OnValueChanged.Invoke(_value);
		}
	}
      
	public float ValueAsPercentage01
	{
		get { return TPHelpers.GetValueAsPercentage01(value: Value, max: _valueMax, min: _valueMin); }
	}

	public float ValueAsPercentage
	{
		get { return TPHelpers.GetValueAsPercentage(Value, _valueMax, _valueMin); }
	}

	/// <summary>
	/// Returns a float even though it rounds, so None can pass the value through. With 42.7, Floor
	/// gives 42, Ceil 43 and Round 43; Mathf.RoundToInt sends halves to the even number, so 2.5
	/// gives 2.
	/// </summary>
	public float RoundValueToIntAccordingToSettings(float val)
	{
		switch (_ValueDisplayRounding)
		{
			case E_Rounding.Floor:
				return Mathf.FloorToInt(val);
			case E_Rounding.Ceil:
				return Mathf.CeilToInt(val);
			case E_Rounding.Round:
				return Mathf.RoundToInt(val);
			default:
				return val;
		}
	}

	public UIWidget _ForegroundWidget
	{
		get { return Gauge != null ? Gauge.foregroundWidget : null; }
	}

	#endregion

	#region Sub procedures

	protected virtual void SetNameContent(string name)
	{
		if (NameLbl != null)
			NameLbl.text = NameToUpperCase ? name.ToUpper() : name;

		if (_floatingNameLbl != null)
			_floatingNameLbl.text = name;
	}

	protected virtual void SetValueContent()
	{
		// Raw mode prints Value itself, and otherwise ValueAsPercentage is printed. Either way the
		// number goes through the rounding setting, and the percent sign depends only on
		// _displayPercentSymbolOnValueLbl, so raw values can carry a % too.
		if (ValueLbl != null)
			if (_displayRawValue)
				ValueLbl.text = string.Format("{0}{1}", RoundValueToIntAccordingToSettings(Value),
					_displayPercentSymbolOnValueLbl ? "%" : string.Empty);
			else
				ValueLbl.text = string.Format("{0}{1}", RoundValueToIntAccordingToSettings(ValueAsPercentage),
					_displayPercentSymbolOnValueLbl ? "%" : string.Empty);
	}

	protected virtual void SetGaugeContent()
	{
		if (Gauge != null)
		{
			// The bar takes the 0..1 fraction, while the color table is looked up with the raw
			// value rather than the fraction.
			Gauge.value = ValueAsPercentage01;
			if (_colorForValues != null)
				Gauge.foregroundWidget.color = _colorForValues.GetColorForValue(_value);
		}
	}

	protected virtual void PlayTickSound()
	{
		// Ticks only when the whole part of the percentage differs between the previous and
		// current value, so small tween steps within the same percent stay silent.
		if (Mathf.FloorToInt(ValueAsPercentage) !=
		    Mathf.FloorToInt(TPHelpers.GetValueAsPercentage(_prevValue, _valueMax, _valueMin)))
		{
			if (_overrideTickSfx == null)
				SoundManager.Get().PlayGaugeTickSound();
			else
				_overrideTickSfx.Play();
		}
	}

	// Is played at the start of the tween.
	protected virtual void PlayTweenSfx(bool isIncrease)
	{
		if (isIncrease && _tweenIncreaseSfx != null)
			_tweenIncreaseSfx.Play();
		else if (!isIncrease && _tweenDecreaseSfx != null)
			_tweenDecreaseSfx.Play();
	}

	protected virtual void HandleTweenSound(float offset)
	{
		// A zero offset plays nothing, and the suppression flag is cleared whether or not a sound
		// played.
		if (offset != 0f && !_dontPlayNextTweenSfx)
			PlayTweenSfx(offset > 0f);

		_dontPlayNextTweenSfx = false;
	}

	#endregion

	/// <summary>
	/// True from the start of TweenTo until it reaches its end, so callers can poll whether the
	/// sequence and its waits are still running.
	/// </summary>
	public bool _Tweening { get; protected set; }

	/// <summary>
	/// Coroutine that the caller must run, for example with StartCoroutine. A duration or
	/// waitDuration of -1 means the value is taken from _tweenParams.
	/// </summary>
	public IEnumerator TweenTo(float newVal, float duration = -1f, float waitDuration = -1f)
	{
		_finishInstantly = false;
		_Tweening = true;

		Tween tweenToPrepend = null;
		if (_appearAnimType != TweenType.None)
			tweenToPrepend = EffectsLog.Get().TweenForType(gameObject, _appearAnimType, true, 0f, 1f,
				EffectsLog.Get()._DLE_AppearDuration);

		newVal = Mathf.Clamp(newVal, _valueMin, _valueMax);
		// The offset runs from the current Value to the clamped target. With rounding, Value 10
		// and target 12.6 give 3, and a change under half a unit gives 0, which also silences
		// HandleTweenSound.
		var offset = _roundOffset ? Mathf.Round(newVal - Value) : newVal - Value;
		// False for equal values, so a zero change gets no plus sign and the downward label
		// motion.
		bool isIncrease = Value < newVal;

		if (duration == -1f)
			duration = _tweenParams.Duration;
		if (waitDuration == -1f)
			waitDuration = _tweenParams.PostTweenWaitDuration;

		if (_floatingAddedQuantityLbl != null)
		{
			// Inverting swaps the two color tags, so an increase is shown with the tag that a
			// decrease normally uses. Negative offsets already carry a minus sign from formatting,
			// so only increases add a plus.
			if (!_invertVal)
			{
				if (isIncrease)
					_floatingAddedQuantityLbl.text = string.Format("{0}{1}{2}[-]", "[119000]", "+", offset);
				else
					_floatingAddedQuantityLbl.text = string.Format("{0}{1}[-]", "[FF0000]", offset);
			}
			else
			{
				if (isIncrease)
					_floatingAddedQuantityLbl.text = string.Format("{0}{1}{2}[-]", "[FF0000]", "+", offset);
				else
					_floatingAddedQuantityLbl.text = string.Format("{0}{1}[-]", "[119000]", offset);
			}
		}

		HandleTweenSound(offset);

		Sequence sequence = DOTween.Sequence();
		_tween = sequence;

		// The main tween writes Value through the setter on each update, which refreshes labels,
		// bar, ticks and the event as it goes; OnTweenFinished runs once it ends.
		sequence.Insert(atPosition: 0f,
			DOTween.To(() => Value, v => Value = v, newVal, duration)
				.SetId(string.Format("{0} Gauge Tween", name))
				.SetEase(_tweenParams.Easing)
				.SetSpeedBased(_tweenParams.SpeedBased)
				.OnComplete(OnTweenFinished));

		// FLOATING LABEL	+50 ANIM ////////////////////
		if (_lblsContainer)
		{
			// The container starts at zero scale and grows back during the first quarter of the
			// duration, while it drifts relatively up for an increase or down otherwise.
			_lblsContainer.transform.localScale = Vector3.zero;
			sequence.Insert(0f,
				_lblsContainer.transform.DOLocalMoveY(isIncrease ? _posYOffsetAnim : -_posYOffsetAnim, duration)
					.SetRelative()
					.SetEase(_animationCurveLblMove.Curve));
			sequence.Insert(0f, _lblsContainer.transform.DOScale(1f, duration * 0.25f).SetEase(Ease.OutBack));
		}

		// Prepending shifts every inserted tween to start after the appear animation; that tween
		// was built at the start of the method.
		if (_appearAnimType != TweenType.None)
			sequence.Prepend(tweenToPrepend);

		yield return _tween.WaitForCompletion();

		// After FinishInstantly, the wait is divided by the settings speed multiplier, so 2 s with
		// a multiplier of 4 becomes 0.5 s.
		yield return new WaitForSeconds(_finishInstantly
			? waitDuration / SettingsManager.Get()._DLE_SpeedMultMax
			: waitDuration);

		if (_disappearAnimType != TweenType.None)
		{
			var tween = EffectsLog.Get().TweenForType(gameObject, _disappearAnimType, false, 1f, 0f,
				EffectsLog.Get()._DLE_DisappearDuration);
			// TweenForType may return null, and then the disappear step is skipped.
			if (tween != null)
				yield return tween.WaitForCompletion();
		}

		yield return OnTweenIsCompletelyFinished();

		_Tweening = false;
	}

	protected virtual IEnumerator OnTweenIsCompletelyFinished()
	{
		// Virtual so subclasses can keep the object or run extra steps before _Tweening goes
		// false.
		if (DestroyOnTweenEnd)
			Destroy(gameObject);

		yield break;
	}

	public virtual void OnTweenFinished()
	{
		// A last tick check at the end of the value tween.
		if (!_dontPlayTickSfx)
			PlayTickSound();
	}

	public void FinishInstantly()
	{
		// Complete jumps the running sequence to its end; the flag set next is read by TweenTo
		// when it resumes for the post-tween wait.
		_tween.Complete();
		_finishInstantly = true;
	}
}

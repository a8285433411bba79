/*
 * Shows one difficulty modifier as a slider with a value label, and writes slider moves back to
 * the difficulty manager. Init_Internal looks up the modifier's rule, wires the slider, marks the
 * rule's default on a second gauge and draws the current value; if no rule is found, it hides the
 * controls and turns the title red. Refresh reads the manager's value and either assigns the Value
 * property at once or tweens it over 0.2 seconds. The Value setter then validates the value
 * through the rule and maps it onto the gauge and the label.
 */
using System.Collections;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using TP.UI;

public class SimpleDifficultySettingDisplay : DifficultySettingDisplay
{
	#region Components

	#region Settings

	[SerializeField, BoxGroup("Settings")]
	protected E_DifficultyModifierID _difficultyModifierID;

	[SerializeField, BoxGroup("Settings")]
	protected bool _convertToPercent;

	[SerializeField, BoxGroup("Settings")]
	protected bool _goodBadColoration;
	[SerializeField, BoxGroup("Settings"), ShowIf("_goodBadColoration")]
	protected bool _negativeIsGood;

	#endregion

	#region Refs

	[SerializeField, FoldoutGroup("Refs")]
	protected UILabel _title;
	[SerializeField, FoldoutGroup("Refs")]
	protected UISlider _gauge;
	[SerializeField, FoldoutGroup("Refs")]
	protected UILabel _valueDisplay;
	[SerializeField, FoldoutGroup("Refs")]
	protected UIProgressBar _defaultValueGauge;

	#endregion
	#endregion Components

	#region Attributes
	private Tween _tween;
	private float _value;

	private DifficultyModifierRule _rule;
	#endregion Attributes

	protected override void OnDisable()
	{
		base.OnDisable();
		if (_tween != null && _tween.IsPlaying())
		{
			// Jumps a running tween to its end, so a disabled display is left showing the target
			// value rather than a midway one.
			_tween.Complete(true);
		}
	}

	void OnDestroy()
	{
		_tween = null;
		_gauge = null;
	}

	#region Inits
	protected override void Init_Internal()
	{
		_title.text = DifficultyModifier.GetName(_difficultyModifierID);

		var modifierRule = DataDifficultySettings.GetModifierRule(_difficultyModifierID);
		if (modifierRule != null)
		{
			_rule = modifierRule.Value;

			// The base initialization runs only when a rule exists; the else branch skips it.
			base.Init_Internal();

			_gauge.Start();
			_gauge.onChange.Add(new EventDelegate(Gauge_OnChange));

			// Normalizes the default into the rule's range for the marker gauge, e.g. range 0..2
			// with default 1 gives 0.5.
			_defaultValueGauge.Set((modifierRule.Value._DefaultValue - _rule._Range.x) / (_rule._Range.y - _rule._Range.x), false);

			Refresh(false);
		}
		else
		{
			TPDebug.LogError(string.Format("No rule found for {0}", _difficultyModifierID));
			_gauge.gameObject.SetActive(false); ;
			_defaultValueGauge.gameObject.SetActive(false);
			_valueDisplay.gameObject.SetActive(false);
			_title.color = Color.red;
		}
	}
	#endregion Inits

	#region Manage the Display
	private void Refresh(bool tween)
	{
		float value = 0f;
		_difficultyManager.GetDifficultyModifier(_difficultyModifierID, ref value);

		// Coroutines can only be started on an active GameObject, so an inactive display always
		// takes the instant path.
		if (tween && gameObject.activeInHierarchy)
		{
			StartCoroutine(TweenRefresh(value));
		}
		else
		{
			if (_tween != null && _tween.IsPlaying())
			{
				_tween.Complete();
			}
			Value = value;
		}
	}

	private IEnumerator TweenRefresh(float value)
	{
		var tween = DOTween.Sequence();
		_tween = tween;

		// Tweening the Value property sends every animated step through its setter, so the gauge
		// and label update together.
		tween.Insert(0, DOTween.To(() => Value, v => Value = v, value, 0.2f));

		yield return _tween.Play();
	}

	private float Value
	{
		get
		{
			return _value;
		}

		set
		{
			_value = _rule.Validate(value, false);
			// Same normalization as the default marker: range 0.5..1.5 with value 1 puts the gauge
			// at 0.5.
			_gauge.Set((_value - _rule._Range.x) / (_rule._Range.y - _rule._Range.x), false);
			// Color tags are added only when the value differs from the rule's default; as a
			// percent, 0.25 is shown as "25%".
			if (_goodBadColoration && _value - _rule._DefaultValue != 0)
			{
				_valueDisplay.text = string.Format("[{0}]{1}[-]", TPHelpers.GetFloatNguiColorTag(_value - _rule._DefaultValue, Color.green, Color.red, _negativeIsGood, _negativeIsGood), _convertToPercent ? (_value * 100).ToString() + "%" : _value.ToString());
			}
			else
			{
				_valueDisplay.text = _convertToPercent ? (_value * 100).ToString() + "%" : _value.ToString();
			}
		}
	}
	#endregion Manage the Display

	#region Manage the Changes

	protected override void DifficultyManager_DifficultyChanged(DifficultyManager source, int difficulty)
	{
		if(difficulty != -2)
		{
			Refresh(true);
		}
	}

	private void Gauge_OnChange()
	{
		// Slider changes reported while a refresh tween is playing are ignored, so only settled
		// user moves reach the manager.
		if (_tween == null || !_tween.IsPlaying())
		{
			// Maps the normalized slider back into the rule's range, e.g. range 0..2 at 0.25 gives
			// 0.5; Refresh then redraws from the value the manager actually holds.
			float newValue = _rule._Range.x + UIProgressBar.current.value * (_rule._Range.y - _rule._Range.x);
			_difficultyManager.SetDifficultyModifier(_difficultyModifierID, newValue);
			Refresh(false);
		}
	}
	#endregion Manage the Changes

	#region UI Events
	public void OnTooltip(bool show)
	{
		if (show)
		{
			UITooltip.Show(DifficultyModifier.GetTooltip(_difficultyModifierID));
		}
		else
		{
			UITooltip.Hide();
		}
	}
	#endregion UI Events

	#region Localization
	private void OnLocalize()
	{
		_title.text = DifficultyModifier.GetName(_difficultyModifierID);
	}
	#endregion Localization
}

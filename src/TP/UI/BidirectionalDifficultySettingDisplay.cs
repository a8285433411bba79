/*
 * Shows one difficulty modifier on a slider whose centre stands for the rule's default value, with
 * left and right bars filling toward the range limits. Init_Internal checks the rule, subscribes
 * to difficulty changes and draws the current value. Dragging the gauge writes the converted value
 * to the DifficultyManager through Gauge_OnChange. Changes from the manager come back through
 * Refresh, which either tweens Value or sets it directly. The Value setter validates the number
 * and then redraws the gauge, the side bars and the label together.
 */
namespace TP.UI
{
    using System.Collections;
    using UnityEngine;
    using DG.Tweening;
    using Sirenix.OdinInspector;

    public class BidirectionalDifficultySettingDisplay : DifficultySettingDisplay
	{
		#region Settings
		[SerializeField, BoxGroup("Settings")] protected E_DifficultyModifierID _difficultyModifierID;
		[SerializeField, BoxGroup("Settings")] protected bool _convertToPercent;
		[SerializeField, BoxGroup("Settings")] protected bool _goodBadColoration;
        [SerializeField, BoxGroup("Settings"), ShowIf("_goodBadColoration")] protected bool _negativeIsGood;
        #endregion

        #region Refs
        [SerializeField, FoldoutGroup("Refs")] protected UILabel _title;
		[SerializeField, FoldoutGroup("Refs")] protected UILabel _valueDisplay;
        [SerializeField, FoldoutGroup("Refs")] protected UISlider _gauge;
        [SerializeField, FoldoutGroup("Refs")] protected UIProgressBar _rightProgressBar;
        [SerializeField, FoldoutGroup("Refs")] protected UIProgressBar _leftProgressBar;
        [SerializeField, FoldoutGroup("Refs")] protected UIProgressBar _defaultValueGauge;
        #endregion

        private Tween _tween;
		private float _value;
		private DifficultyModifierRule _rule;

		protected override void OnDisable()
		{
			base.OnDisable();

			// Jumps a running tween to its end value so the display is not left part-way through
			// the animation while disabled.
			if (_tween != null && _tween.IsPlaying())
			{
				_tween.Complete(true);
			}
		}

		void OnDestroy()
		{
			_tween = null;
			_gauge = null;
		}

		protected override void Init_Internal()
		{
			_title.text = DifficultyModifier.GetName(_difficultyModifierID);

			{
				DifficultyModifierRule? rule = DataDifficultySettings.GetModifierRule(_difficultyModifierID);
				// Both conversions divide by the distance from the default to each range limit, so
				// the default must lie strictly inside the range.
				if (rule.HasValue == true &&
					rule.Value._Range.x < rule.Value._DefaultValue &&
					rule.Value._DefaultValue < rule.Value._Range.y)
                {
					_rule = rule.Value;
					base.Init_Internal();

					_gauge.Start();
					_gauge.onChange.Add(new EventDelegate(Gauge_OnChange));
					// The default value always sits at the middle of the gauge.
					_defaultValueGauge.Set(0.5f, false);

					Refresh(false);
				}
				else
				{
					TPDebug.LogError(string.Format("No compatible rule with this display found for {0}", _difficultyModifierID));
					// Without a usable rule, the value widgets are hidden, the title turns red and
					// no change events are subscribed.
					_gauge.gameObject.SetActive(false);
					_defaultValueGauge.gameObject.SetActive(false);
					_valueDisplay.gameObject.SetActive(false);
					_title.color = Color.red;
				}
			}
		}

		private void Refresh(bool tween)
        {
			float value = 0;
			_difficultyManager.GetDifficultyModifier(_difficultyModifierID, ref value);

			// Coroutines can only be started on an active object, so an inactive display sets the
			// value directly.
			if (tween == true &&
				base.gameObject.activeInHierarchy == true)
            {
				StartCoroutine(TweenRefresh(value));
            }
            else
            {
				if (_tween != null && _tween.IsPlaying())
				{
					_tween.Complete();
				}

				this.Value = value;
            }
		}

		private IEnumerator TweenRefresh(float value)
        {
			_tween = DOTween.Sequence()
				.Insert(0f, DOTween.To(() => Value, (v) => Value = v, value, 0.2f));

			yield return _tween.Play();
		}

		private float Value
        {
            get
            {
				return this._value;
            }
			set
			{
				_value = _rule.Validate(value, false);

				_gauge.Set(ConvertToNormalizedValue(_value), false);
				// Example: a gauge at 0.75 gives the left bar -0.5 and the right bar 0.5; at 0.5
				// both bars get 0.
				this._leftProgressBar.Set(2f * (0.5f - _gauge.value), false);
                this._rightProgressBar.Set(2f * (_gauge.value - 0.5f), false);

                // The label shows the difference from the default, not the raw value; with
                // _convertToPercent that difference is multiplied by 100.
                float valueDiffFromDefault = _rule.Validate(_value - _rule._DefaultValue, true);

                if (_goodBadColoration && valueDiffFromDefault != 0f)
				{
					_valueDisplay.text = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(
						_convertToPercent
							? valueDiffFromDefault * 100f
							: valueDiffFromDefault,
						_negativeIsGood,
                        _negativeIsGood,
						_convertToPercent);
				}
				else
                {
                    this._valueDisplay.text = 
						TPHelpers.GetFloatSignString(valueDiffFromDefault, false)
						+ ( _convertToPercent ? (100f*valueDiffFromDefault).ToString() + "%" : valueDiffFromDefault.ToString());
                }
            }
        }

        /// <summary>
        /// Maps each side of the default linearly onto one half of the gauge. Example with range
        /// (0.5, 3) and default 1: the value 2 gives 0.5 + 1 / 4 = 0.75, and the value 0.75 gives
        /// 0.5 - 0.25 / 1 = 0.25.
        /// </summary>
        private float ConvertToNormalizedValue(float modifierValue)
		{
			if (modifierValue > _rule._DefaultValue)
            {
				return 0.5f + (modifierValue - _rule._DefaultValue) / (2f * (_rule._Range.y - _rule._DefaultValue));
            }
			else if (modifierValue < _rule._DefaultValue)
            {
				return 0.5f + (modifierValue - _rule._DefaultValue) / (2f * (_rule._DefaultValue - _rule._Range.x));
            }
            else
            {
				return 0.5f;
            }
		}

		/// <summary>
		/// Inverse of ConvertToNormalizedValue. With range (0.5, 3) and default 1, the input 0.75
		/// gives 1 + 0.25 * 2 * 2 = 2.
		/// </summary>
		private float ConvertToModifierValue(float normalizedValue)
		{
			if (normalizedValue > 0.5f)
			{
				return _rule._DefaultValue + (normalizedValue - 0.5f) * 2 * (_rule._Range.y - _rule._DefaultValue);
			}
			else if (normalizedValue < 0.5f)
			{
				return _rule._DefaultValue + (normalizedValue - 0.5f) * 2 * (_rule._DefaultValue - _rule._Range.x);
			}
			else
			{
				return _rule._DefaultValue;
			}
		}

		protected override void DifficultyManager_DifficultyChanged(DifficultyManager source, int difficulty)
		{
			// A difficulty value of -2 does not refresh this display.
			if (difficulty == -2) return;
			Refresh(true);
		}

		public void Gauge_OnChange()
		{
			// Gauge changes are not written to the manager while a tween is playing.
			// Refresh(false) afterwards redraws from the value the manager now holds.
			if(!(_tween != null && _tween.IsPlaying()))
            {
				_difficultyManager.SetDifficultyModifier(
					_difficultyModifierID,
					ConvertToModifierValue(UIProgressBar.current.value));

				Refresh(false);
			}
		}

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

		private void OnLocalize()
		{
			_title.text = DifficultyModifier.GetName(_difficultyModifierID);
		}
	}
}

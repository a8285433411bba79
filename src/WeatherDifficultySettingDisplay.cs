/*
 * Shows how probability is split between several weathers, using stacked sliders whose values are
 * running totals, a percent label per weather, and increase and decrease repeat buttons. Each
 * weather's percent is its modifier weight divided by the sum of all listed weights, rounded to a
 * whole number. Init_Internal ties every slider and button to its array index cast to
 * E_WeatherDisplay, so those arrays follow the order of _difficultyModifierIDs. User edits go
 * through ChangeProbability, which writes weights to the manager and spreads the difference over
 * the other weathers before redrawing. Changes that come from the manager redraw with a tween, and
 * user edits are ignored while it plays.
 */
using System;
using System.Collections;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using TP.UI;

public class WeatherDifficultySettingDisplay : DifficultySettingDisplay
{
	#region Constants
	enum E_WeatherDisplay
	{
		Drought,
		Sun,
		Rain,
		Storm
	}
	#endregion Constants

	#region Components

	#region Settings

	/// <summary>
	/// Used only as the suffix of the localization keys for the title and tooltip.
	/// </summary>
	[SerializeField, BoxGroup("Settings")]
	protected string _fakeDifficultyModifierID;

	[SerializeField, BoxGroup("Settings"), ListDrawerSettings(OnBeginListElementGUI = "OnBeginListElementGUI", OnEndListElementGUI = "OnEndListElementGUI")]
	protected E_DifficultyModifierID[] _difficultyModifierIDs;

	#endregion

	#region Refs

	[SerializeField, FoldoutGroup("Refs")]
	protected UILabel _title;
	[SerializeField, FoldoutGroup("Refs"), ListDrawerSettings(OnBeginListElementGUI = "OnBeginListElementGUI", OnEndListElementGUI = "OnEndListElementGUI")]
	protected UISlider[] _gauges;
	[SerializeField, FoldoutGroup("Refs"), ListDrawerSettings(OnBeginListElementGUI = "OnBeginListElementGUI", OnEndListElementGUI = "OnEndListElementGUI")]
	protected UILabel[] _probabilityDisplays;
	[SerializeField, FoldoutGroup("Refs"), ListDrawerSettings(OnBeginListElementGUI = "OnBeginListElementGUI", OnEndListElementGUI = "OnEndListElementGUI")]
	protected RepeatButton[] _increaseButtons;
	[SerializeField, FoldoutGroup("Refs"), ListDrawerSettings(OnBeginListElementGUI = "OnBeginListElementGUI", OnEndListElementGUI = "OnEndListElementGUI")]
	protected RepeatButton[] _decreaseButtons;
	#endregion

	#endregion Components

	#region Attributes
	private Tween _tween;

	/// <summary>
	/// Last shown whole percents, one per modifier ID; ChangeProbability measures its differences
	/// against them, and TweenRefresh compares against them to choose what to animate.
	/// </summary>
	private int[] _probabilities;
	#endregion Attributes

	protected override void OnDisable()
	{
		base.OnDisable();
		if (_tween != null && _tween.IsPlaying())
		{
			_tween.Complete(true);
		}
	}

	void OnDestroy()
	{
		_tween = null;
		_gauges = null;
		_increaseButtons = null;
		_decreaseButtons = null;
	}

	#region Inits
	protected override void Init_Internal()
	{
		base.Init_Internal();

		_title.text = Localization.Get("DifficultyModifierName_" + _fakeDifficultyModifierID);

		for (int i = 0; i < _gauges.Length; i++)
		{
			// Each lambda captures its own copy of the index rather than the shared loop variable,
			// which would otherwise hold the final count when the handler runs.
			int index = i;

			_gauges[i].Start();
			_gauges[i].onChange.Add(new EventDelegate(() => Gauge_OnChange((E_WeatherDisplay)index)));
		}

		for (int i = 0; i < _increaseButtons.Length; i++)
		{
			int index = i;

			_increaseButtons[i].Clicked += (RepeatButton source, int clickCount) => IncreaseButtonClicked_OnChange(source, clickCount, (E_WeatherDisplay)index);
		}
		for (int i = 0; i < _decreaseButtons.Length; i++)
		{
			int index = i;

			_decreaseButtons[i].Clicked += (RepeatButton source, int clickCount) => DecreaseButtonClicked_OnChange(source, clickCount, (E_WeatherDisplay)index);
		}

		// Sized by the modifier IDs, whereas the UI arrays may be shorter, which is why Refresh
		// checks each index against them.
		_probabilities = new int[_difficultyModifierIDs.Length];

		Refresh(false);
	}
	#endregion Inits

	#region Manage the Display
	protected void Refresh(bool tween)
	{
		var totalWeight = GetTotalModifiersWeight();

		// A total of zero also comes from any negative weight, because GetTotalModifiersWeight
		// returns 0 in that case.
		if (totalWeight > 0)
		{
			if (tween && gameObject.activeInHierarchy)
			{
				StartCoroutine(TweenRefresh(totalWeight));
			}
			else
			{
				if (_tween != null && _tween.IsPlaying())
				{
					_tween.Complete(true);
				}

				var totalProbability = 0;

				for (int i = 0; i < _difficultyModifierIDs.Length; i++)
				{
					float weight = 0f;
					_difficultyManager.GetDifficultyModifier(_difficultyModifierIDs[i], ref weight);

					// Weights 1, 1 and 2 give a total of 4 and percents 25, 25 and 50, so the
					// gauges sit at 0.25, 0.5 and 1.0.
					_probabilities[i] = Mathf.RoundToInt(100f * weight / totalWeight);
					totalProbability += _probabilities[i];

					if (i < _gauges.Length)
					{
						// Gauges hold the cumulative sum, so each handle marks the upper edge of
						// its weather's share.
						_gauges[i].Set((float)System.Math.Round(totalProbability / 100f, 2), false);
					}
					if (i < _probabilityDisplays.Length)
					{
						_probabilityDisplays[i].text = _probabilities[i].ToString() + "%";
					}

					if (i < _decreaseButtons.Length)
					{
						// Buttons are disabled at the ends: decrease at 0% and increase at 100%.
						_decreaseButtons[i].Enabled = _probabilities[i] > 0;
					}
					if (i < _increaseButtons.Length)
					{
						_increaseButtons[i].Enabled = _probabilities[i] < 100;
					}
				}
			}
		}
		else
		{
			TPDebug.LogError(string.Format("error - the total of the modifiers' weight is 0"));

			for (int i = 0; i < _gauges.Length; i++)
			{
				_gauges[i].gameObject.SetActive(false);
			}
			for (int i = 0; i < _probabilityDisplays.Length; i++)
			{
				_probabilityDisplays[i].gameObject.SetActive(false);
			}
		}
	}

	private float GetTotalModifiersWeight()
	{
		var result = 0f;

		for (int i = 0; i < _difficultyModifierIDs.Length; i++)
		{
			float weight = 0f;
			// Only modifiers that the manager reports are counted; the first negative one aborts
			// the sum.
			if(_difficultyManager.GetDifficultyModifier(_difficultyModifierIDs[i], ref weight))
			{
				if (weight >= 0)
				{
					result += weight;
				}
				else
				{
					TPDebug.LogError(string.Format("eror - modifier '{0}' value is negative", _difficultyModifierIDs[i]));
					return 0f;
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Stores the new percents in _probabilities immediately, while the label text changes only
	/// midway through the animation.
	/// </summary>
	private IEnumerator TweenRefresh(float totalWeight)
	{
		var tween = DOTween.Sequence();
		_tween = tween;

		var sumProbability = 0;

		for (int i = 0; i < _difficultyModifierIDs.Length; i++)
		{
			float modifier = 0f;
			_difficultyManager.GetDifficultyModifier(_difficultyModifierIDs[i], ref modifier);

			var newProbability = Mathf.RoundToInt(100f * modifier / totalWeight);

			sumProbability += newProbability;
			var index = i;

			// Every gauge moves to its running total, as an earlier weather's change shifts it. Only
			// weathers whose own percent changed animate their label and buttons.
			if (i < _gauges.Length)
			{
				tween.Insert(0, DOTween.To(() => _gauges[index].value, (float v) => _gauges[index].Set(v, false), (float)System.Math.Round(sumProbability / 100f, 2), 0.2f));
			}

			if(_probabilities[i] != newProbability)
			{
				if (i < _probabilityDisplays.Length)
				{
					// Scales the label to 1.2 when rising or to 0.8 when falling, over 0.1s and
					// back again; the text is swapped at 0.1s, at the peak of the pulse.
					tween.Insert(0, _probabilityDisplays[i].cachedTransform.DOScale(_probabilities[i] < newProbability ? 1.2f : 0.8f, 0.1f).SetEase(Ease.InOutSine).SetLoops(2, LoopType.Yoyo));

					tween.InsertCallback(0.1f, () =>
					{
						_probabilityDisplays[index].text = newProbability.ToString() + "%";
					});
				}
				if (i < _decreaseButtons.Length)
				{
					_decreaseButtons[i].Enabled = newProbability > 0;
				}
				if (i < _increaseButtons.Length)
				{
					_increaseButtons[i].Enabled = newProbability < 100;
				}

				_probabilities[i] = newProbability;
			}
		}

		yield return _tween.WaitForCompletion();
	}

	/// <summary>
	/// The manager's return value, times 100, is taken as the percent actually stored. For example,
	/// with [30,50,20], setting weather 0 to 40 gives diff -10; weather 1 takes it (50 to 40), and
	/// diff reaches 0.
	/// </summary>
	private void ChangeProbability(E_WeatherDisplay weather, int probability)
	{
		if ((int)weather < _probabilities.Length && _probabilities[(int)weather] != probability)
		{
			probability = Mathf.RoundToInt(_difficultyManager.SetDifficultyModifier(_difficultyModifierIDs[(int)weather], (float)System.Math.Round(probability / 100f, 2)) * 100);

			// Negative when the edited weather rose, positive when it fell; later weathers are
			// adjusted first, then earlier ones.
			var diff = _probabilities[(int)weather] - probability; //gap between expected value and actual value

			for (int i = (int)weather + 1; i < _probabilities.Length && diff != 0; i++)
			{
				// Caps a negative diff at the weather's current percent so it never goes below 0;
				// e.g. [10,80,10] with weather 1 set to 100 takes 10 from weather 2, then 10 from
				// weather 0.
				var newDiff = Mathf.Max(diff, -_probabilities[i]);
				var finalDiff = Mathf.RoundToInt(_difficultyManager.SetDifficultyModifier(_difficultyModifierIDs[i], (float)System.Math.Round((_probabilities[i] + newDiff) / 100f, 2)) * 100) - _probabilities[i];
				diff -= finalDiff;
			}

			for (int i = (int)weather - 1; i >= 0 && diff != 0; i--)
			{
				var newDiff = Mathf.Max(diff, -_probabilities[i]);
				var finalDiff = Mathf.RoundToInt(_difficultyManager.SetDifficultyModifier(_difficultyModifierIDs[i], (float)System.Math.Round((_probabilities[i] + newDiff) / 100f, 2)) * 100) - _probabilities[i];
				diff -= finalDiff;
			}

			// Any remainder the other weathers could not absorb is given back to the edited
			// weather.
			_difficultyManager.SetDifficultyModifier(_difficultyModifierIDs[(int)weather], (float)System.Math.Round((probability + diff) / 100f, 2));
				
			Refresh(false);
		}
	}
	#endregion Manage the Display

	#region Manage the Changes

	protected override void DifficultyManager_DifficultyChanged(DifficultyManager source, int difficulty)
	{
		if (difficulty != -2)
		{
			Refresh(true);
		}
	}

	private void Gauge_OnChange(E_WeatherDisplay weather)
	{
		if (_tween == null || !_tween.IsPlaying())
		{
			// Converts the running total back into the weather's own share: gauges at 0.3 and 0.8
			// give weather 1 a share of 0.5.
			var currentProba = _gauges[(int)weather].value;

			if ((int)weather > 0)
			{
				currentProba -= _gauges[(int)weather - 1].value;
			}

			ChangeProbability(weather, Mathf.RoundToInt(100 * currentProba));
		}
	}

	private void IncreaseButtonClicked_OnChange(RepeatButton source, int clickCount, E_WeatherDisplay weather)
	{
		if ((_tween == null || !_tween.IsPlaying()) && (int)weather < _probabilities.Length)
		{
			// clickCount is added in whole percentage points; ChangeProbability ignores the call
			// if the percent is unchanged.
			ChangeProbability(weather, _probabilities[(int)weather] + clickCount);
		}
	}
	private void DecreaseButtonClicked_OnChange(RepeatButton source, int clickCount, E_WeatherDisplay weather)
	{
		if ((_tween == null || !_tween.IsPlaying()) && (int)weather < _probabilities.Length)
		{
			ChangeProbability(weather, _probabilities[(int)weather] - clickCount);
		}
	}
	#endregion Manage the Changes

	#region UI Events
	public void OnTooltip(bool show)
	{
		if (show)
		{
			UITooltip.Show(Localization.Get("DifficultyModifierTooltip_" + _fakeDifficultyModifierID));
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
		_title.text = Localization.Get("DifficultyModifierName_" + _fakeDifficultyModifierID);
	}
	#endregion Localization
}

/*
 * Log entry that tweens a pen's health gauge, labelled with a localized title, from the old value
 * to the new one.
 */
using UnityEngine;
using System.Collections;

public class DLE_HealSheep : DynamicLogEntry
{
	protected float				_oldVal;
	protected float				_newVal;

	public DLE_HealSheep(Entity targetEntity, float oldVal, float newVal) : base(targetEntity) 
	{ 
		_oldVal = oldVal;
		_newVal = newVal;
	}

	public override bool _WillDisplay
	{
		get { return _oldVal != _newVal;}
	}

	public override IEnumerator Display(int offset = 0)
	{
		if (!_WillDisplay)
		{
			yield break;
		}

		// Instantiation
		GenericTweeningGauge display = InstantiateDL<GenericTweeningGauge>("DLE_HealSheep");
		_currentTweener = display;
		_tweenedValueChanged = display._OnValueChanged;
		// The callback is read from the display before Init runs. Init then sets the label, the
		// start value _oldVal, and 100 and 0 as its last two arguments.
		display.Init(Localization.Get("PensPopup_Pen_Health"), _oldVal, 100f, 0f);
		InitDisplayElement(display.transform, offset);

		yield return TPSingleton<EffectsLog>.Get().StartCoroutine(display.TweenTo(_newVal, TPSingleton<EffectsLog>.Get()._DLE_Duration, TPSingleton<EffectsLog>.Get()._DLE_WaitDuration));
	}
}

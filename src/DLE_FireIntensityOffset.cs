/*
 * Log entry that tweens a fire intensity gauge from the old value to the new one when they differ.
 */
using UnityEngine;
using System.Collections;

public class DLE_FireIntensityOffset : DynamicLogEntry
{
	private float			    _oldVal;
	private float			    _newVal;
	
	public DLE_FireIntensityOffset(Entity targetEntity, float oldVal, float newVal) : base(targetEntity) 
	{ 
		_oldVal			= oldVal;
		_newVal			= newVal;
	}
	
	public override bool _WillDisplay
	{
		get { return _newVal != _oldVal; }
	}
	
	public override IEnumerator Display(int offset)
	{
		if (!_WillDisplay)
		{
			yield break;
		}

		// The big prefab is used inside a popup container and also whenever DayManager reports
		// night. Otherwise the normal prefab is used.
		string prefabName = TPSingleton<EffectsLog>.Get()._DynamicLogInPopupContainer != null || TPSingleton<DayManager>.Get()._IsNight ? "DLE_BigGiveFire" : "DLE_GiveFire";

		// Instantiation
		FireIntensityDisplay gauge = InstantiateDL<FireIntensityDisplay>(prefabName);
		_currentTweener = gauge;
		_tweenedValueChanged = gauge._OnValueChanged;
		
		InitDisplayElement(gauge.transform, offset);
		// Init takes only the starting value and runs after the element is positioned. TweenTo
		// then carries the gauge to _newVal.
		gauge.Init(_oldVal);

		yield return TPSingleton<EffectsLog>.Get().StartCoroutine(gauge.TweenTo(_newVal, TPSingleton<EffectsLog>.Get()._DLE_Duration, TPSingleton<EffectsLog>.Get()._DLE_WaitDuration));
	}
}

/*
 * Log entry that tweens a garden parcel's plowing gauge, with a localized label, from the old
 * value to the new one.
 */
using UnityEngine;
using System.Collections;

public class DLE_Plowing : DynamicLogEntry
{
    protected float				_oldVal;
    protected float				_newVal;

    public DLE_Plowing(Entity targetEntity, float oldVal, float newVal) : base(targetEntity) 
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
		GenericTweeningGauge display = InstantiateDL<GenericTweeningGauge>("DLE_Plowing");
		_currentTweener = display;
		_tweenedValueChanged = display._OnValueChanged;
		// The callback is taken from the display before Init. Init then sets the label, the start
		// value and 100 and 0 as the last arguments, and the tween ends at _newVal.
		display.Init(Localization.Get("GardenPopup_Parcel_Plowing"), _oldVal, 100f, 0f);
		InitDisplayElement(display.transform, offset);

		yield return TPSingleton<EffectsLog>.Get().StartCoroutine(display.TweenTo(_newVal, TPSingleton<EffectsLog>.Get()._DLE_Duration, TPSingleton<EffectsLog>.Get()._DLE_WaitDuration));
    }
}

/*
 * Log entry that tweens an animosity gauge from the old value to the new one, shown only when the
 * two differ.
 */
using UnityEngine;
using System.Collections;

public class DLE_AnimosityOffset : DynamicLogEntry
{
	protected float				_oldVal;
	protected float				_newVal;

	public DLE_AnimosityOffset(Entity targetEntity, float oldVal, float newVal) : base(targetEntity) 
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
		AnimosityDisplay display = InstantiateDL<AnimosityDisplay>("DLE_BigAnimosity");
		_currentTweener = display;
		_tweenedValueChanged = display._OnValueChanged;
		// The gauge starts at _oldVal, with 100 and 0 as its last Init arguments, so TweenTo moves
		// it from the previous value to _newVal.
		display.Init(string.Empty, _oldVal, 100f, 0f);
		InitDisplayElement(display.transform, offset);

		yield return TPSingleton<EffectsLog>.Get().StartCoroutine(display.TweenTo(_newVal, TPSingleton<EffectsLog>.Get()._DLE_Duration, TPSingleton<EffectsLog>.Get()._DLE_WaitDuration));
	}
}

/*
 * Log entry that shows a change in the dog's affection as one offset value, not a gauge. It is
 * skipped when the offset is zero.
 */
using UnityEngine;
using System.Collections;

public class DLE_GiveDogAffection : DynamicLogEntry
{
	protected int				_affectionOffset;

	public DLE_GiveDogAffection(Entity targetEntity, int offset) : base(targetEntity) 
	{ 
		_affectionOffset = offset;
	}

	public override bool _WillDisplay
	{
		get { return _affectionOffset != 0;}
	}

	public override IEnumerator Display(int offset = 0)
	{
		if (!_WillDisplay)
		{
			yield break;
		}
		
		// Instantiation
		GenericTweeningOffsetValue display = InstantiateDL<GenericTweeningOffsetValue>("DLE_DogAffection");
		_currentTweener = display;
		InitDisplayElement(display.transform, offset);
		// Only the offset is stored, and it may be negative. No totals are kept, so TweenTo gets
		// just the EffectsLog duration and wait time.
		display.Value = _affectionOffset;

		yield return TPSingleton<EffectsLog>.Get().StartCoroutine(display.TweenTo(TPSingleton<EffectsLog>.Get()._DLE_Duration, TPSingleton<EffectsLog>.Get()._DLE_WaitDuration));
	}
}

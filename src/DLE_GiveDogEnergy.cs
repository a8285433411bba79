/*
 * Log entry that shows a change in the dog's energy as a single offset value. Like the affection
 * entry, it is skipped when the offset is zero.
 */
using UnityEngine;
using System.Collections;

public class DLE_GiveDogEnergy : DynamicLogEntry
{
	protected int				_energyOffset;

	public DLE_GiveDogEnergy(Entity targetEntity, int offset) : base(targetEntity) 
	{ 
		_energyOffset = offset;
	}

	public override bool _WillDisplay
	{
		get { return _energyOffset != 0;}
	}

	public override IEnumerator Display(int offset = 0)
	{
		if (!_WillDisplay)
		{
			yield break;
		}
		
		// Instantiation
		GenericTweeningOffsetValue display = InstantiateDL<GenericTweeningOffsetValue>("DLE_DogEnergy");
		_currentTweener = display;
		InitDisplayElement(display.transform, offset);
		// The display receives only the signed offset. No old or new energy total exists here, so
		// TweenTo takes only timing arguments.
		display.Value = _energyOffset;

		yield return TPSingleton<EffectsLog>.Get().StartCoroutine(display.TweenTo(TPSingleton<EffectsLog>.Get()._DLE_Duration, TPSingleton<EffectsLog>.Get()._DLE_WaitDuration));
	}
}

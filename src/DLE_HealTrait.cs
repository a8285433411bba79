/*
 * Log entry that plays a heal attempt on a trait. The display is given the trait, then TweenTo is
 * told whether the heal succeeded.
 */
using UnityEngine;
using System.Collections;

public class DLE_HealTrait : DynamicLogEntry
{
	protected CharacterTrait		_trait;
	protected bool					_succeedToHeal;

	public DLE_HealTrait(CharacterEntity charac, bool succeedToHeal, CharacterTrait trait) : base(charac) 
	{ 
		_succeedToHeal = succeedToHeal;
		_trait = trait;
	}
	
	public override bool _WillDisplay
	{
		// Always true, so every entry is shown and the early exit in Display is never taken.
		get { return true; }
	}

	public override IEnumerator Display(int offset = 0)
	{
		if (!_WillDisplay)
		{
			yield break;
		}

		// Instantiation
		HealTraitDisplay display = TPSingleton<EffectsLog>.Get()._DynamicLogInPopupContainer != null ? InstantiateDL<HealTraitDisplay>("DLE_BigHealTrait") : InstantiateDL<HealTraitDisplay>("DLE_HealTrait");
		_currentTweener = display;
		display.Init(_trait);
		InitDisplayElement(display.transform, offset);

		// Success is not branched on here. The flag goes to TweenTo, and the display decides how
		// to play it.
		yield return TPSingleton<EffectsLog>.Get().StartCoroutine(display.TweenTo(_succeedToHeal, TPSingleton<EffectsLog>.Get()._DLE_Duration, TPSingleton<EffectsLog>.Get()._DLE_WaitDuration));
	}
}

/*
 * Log entry that animates a character trait being given or, with toAdd false, taken away. Display
 * picks a prefab, gives the trait to a TraitDisplay and waits for its tween, which runs on the
 * EffectsLog singleton.
 */
using UnityEngine;
using System.Collections;

public class DLE_AddTrait : DynamicLogEntry
{
	protected CharacterTrait		_trait;
	private bool					_isTraitAdded;

	public DLE_AddTrait(CharacterTrait trait, bool toAdd = true) : base(trait._Character) 
	{ 
		_trait = trait;
		// The flag is passed unchanged as the last argument of TraitDisplay.TweenTo.
		_isTraitAdded = toAdd;
	}
	
	public override bool _WillDisplay
	{
		get { return _trait != null; }
	}

	public override IEnumerator Display(int offset = 0)
	{
		if (!_WillDisplay)
		{
			yield break;
		}

		// A prefab name from GetPotentialPrefabOverride wins. Only when it is null or empty does
		// the popup-container check choose the big or normal prefab.
		string prefabName = GetPotentialPrefabOverride();
		if(string.IsNullOrEmpty(prefabName))		
		{
			prefabName = TPSingleton<EffectsLog>.Get()._DynamicLogInPopupContainer != null ? "DLE_BigGiveTrait" : "DLE_GiveTrait";
		}

		TraitDisplay display = InstantiateDL<TraitDisplay>(prefabName);
		_currentTweener = display;
		InitDisplayElement(display.transform, offset);
		display.Trait = _trait;

		yield return TPSingleton<EffectsLog>.Get().StartCoroutine(display.TweenTo(TPSingleton<EffectsLog>.Get()._DLE_Duration, TPSingleton<EffectsLog>.Get()._DLE_WaitDuration, _isTraitAdded));
	}
}

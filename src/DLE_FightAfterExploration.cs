/*
 * Log entry announcing a new fight. It shows the battle prefab with a localized title and an icon
 * sprite, then waits for its tween, and it carries no values of its own.
 */
using UnityEngine;
using System.Collections;

public class DLE_FightAfterExploration : DynamicLogEntry
{
	public DLE_FightAfterExploration(Entity targetEntity) : base(targetEntity) { }
	
	public override IEnumerator Display(int offset = 0)
	{
		// This class has no _WillDisplay override, so the base class decides.
		if (!_WillDisplay)
		{
			yield break;
		}
		
		// Instantiation
		GenericTweeningInfo display = InstantiateDL<GenericTweeningInfo>("DLE_Battle");
		_currentTweener = display;
		InitDisplayElement(display.transform, offset);

		display.Name = Localization.Get("New_Fight");
		display.IconSprtname = "UI_Combat_Popup_NewEncounter";
		
		yield return TPSingleton<EffectsLog>.Get().StartCoroutine(display.TweenTo(TPSingleton<EffectsLog>.Get()._DLE_Duration, TPSingleton<EffectsLog>.Get()._DLE_WaitDuration));
	}
}

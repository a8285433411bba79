/*
 * Cooking variant of the camp action. Execute keeps the base sequence of log flush, sound, log
 * display and use counting, but calls CActionEffect.Cook on the actors instead of applying an
 * effects list.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using CydaRex;

public class CookingPotEntityAction : CampEntityAction
{
	#region Attributes
	#endregion

	#region Debug
	[System.Serializable]
	public class CookingPotEntityActionDebug
	{
		
	}
	public CookingPotEntityActionDebug DbgDataCookingPotEntityAction;
	#endregion

	#region MonoBehaviour & co.
	#endregion
	#region Other methods
	public override IEnumerator Execute(System.Collections.Generic.List<CharacterEntity> actors)
	{
		TPSingleton<EffectsLog>.Get().FlushDynamicLog();

		if (_ActionSfxSource != null)
		{
			_ActionSfxSource.Play();
		}

		CActionEffect.Cook(actors);
		yield return StartCoroutine(TPSingleton<EffectsLog>.Get().DisplayCurrentDynamicLog());
		
		if (NbUses > 0)
		{
			NbUses--;
			if (NbUses == 0)
			{
				yield return StartCoroutine(Kill());
			}
		}

		yield break;
	}

	/// <summary>
	/// Always null, so _ExpectedItemId and _AmmoId are null and HasEnoughAmmo finds no ammo id and
	/// reports enough ammo.
	/// </summary>
	public override string GetEffectContentId(int listElemIndex = 0)
	{
		return null;
	}
	#endregion
	#region Getters / Setters
	#endregion

	#region Inputs
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#endregion
}

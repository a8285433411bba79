/*
 * Dog variant of the camp action. Execute swaps the sound clip for the dog manager's current one
 * and points the effects log at the owner's target position. It then lets the dog manager run its
 * current action, displays the log, and counts a use as the base class does.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using CydaRex;

public class DogEntityAction : CampEntityAction
{
	#region Attributes
	#endregion

	#region Debug
	[System.Serializable]
	public class DogEntityActionDebug
	{

	}
	[Space(10f)]
	public DogEntityActionDebug DbgDataDogEntityAction;
	#endregion

	#region MonoBehaviour & co.
	#endregion
	#region Other methods
	public override IEnumerator Execute(List<CharacterEntity> actors)
	{
		TPSingleton<EffectsLog>.Get().FlushDynamicLog();

		if (_ActionSfxSource != null)
		{
			// The clip is replaced on every execution, so any clip assigned in the inspector is
			// overwritten.
			_ActionSfxSource.clip = TPSingleton<DogManager>.Get()._CurrentActionSfx;
			_ActionSfxSource.Play();
		}

		// Set before ExecuteCurrentAction, so the override is already in place while that call
		// runs.
		TPSingleton<EffectsLog>.Get().TargetPosOverrideForDLE = _OwnerEntity._DleTarget;
		TPSingleton<DogManager>.Get().ExecuteCurrentAction();

		yield return StartCoroutine(TPSingleton<EffectsLog>.Get().DisplayCurrentDynamicLog());
		
		if (NbUses > 0)
		{
			NbUses--;
			if (NbUses == 0)
			{
				yield return StartCoroutine(Kill());
			}
		}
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

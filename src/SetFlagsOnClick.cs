using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sets game flags when the button whose onClick names SetFlags is clicked (so only while it is
/// enabled), provided the flag conditions hold: the tutorial's steps wait on such flags.
/// </summary>
public class SetFlagsOnClick : TPBehavior
{
	#region Unity Editor Parameters
	[SerializeField][Tooltip(
		"If true, the list is an \"OR\" list.\n" +
		"If false, the list is an \"AND\" list.\n"
	)]
	protected bool _onlyOneNeeded;
	[SerializeField]
	protected List<DataFlag> _flagConditions =
		new List<DataFlag>();
	[SerializeField]
	protected List<DataFlag> _flagsToSetOnClick =
		new List<DataFlag>();
	#endregion
	#region Logic Methods
	public void SetFlags() {
		if (CheckFlags()) {
			for (int i = 0; i < _flagsToSetOnClick.Count; i++) {
				GameFlag targetFlag = TPSingleton<GameFlags>.Get(false).GetFlag(
					_flagsToSetOnClick[i]._FlagId
				);

				if (targetFlag != null) {
					// Each listed flag gets its _NeedsToBeTrue value; flag ids that are not found
					// are skipped.
					targetFlag.value = _flagsToSetOnClick[i]._NeedsToBeTrue;
				}
			}
		}
	}

	public bool CheckFlags() {
		GameFlag currentFlag;
		for (int i = 0; i < _flagConditions.Count; i++) {
			// Condition flags are read without a null check, so every condition id has to exist.
			currentFlag = TPSingleton<GameFlags>.Get(false).GetFlag(_flagConditions[i]._FlagId);

			if (currentFlag.value == _flagConditions[i]._NeedsToBeTrue) {
				if (_onlyOneNeeded) {
					return true;
				}
			} else if (!_onlyOneNeeded) {
				return false;
			}
		}

		return !_onlyOneNeeded;
	}
	#endregion
	#region DEBUG
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#endregion
}

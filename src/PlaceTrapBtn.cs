using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hunting popup's Place trap button: usable only while the inventory holds the trap and its
/// bait and one of the popup's traps is empty, so a click never spends what it can't place
/// (HuntingPopup.PlaceNewTrap places nothing when no trap is empty).
/// </summary>
public class PlaceTrapBtn : ItemRequiringBtn
{
	#region Inspector

	[SerializeField]
	protected HuntingPopup _huntingPopup;

	#endregion

	#region ItemRequiringBtn methods

	protected override void SubscribeToTargetEvents()
	{
		base.SubscribeToTargetEvents();

		_huntingPopup._OnTrapStateChanged.AddListener(RefreshState);
	}

	public override void RefreshState()
	{
		if (_btn == null)
		{
			return;
		}

		List<HuntingTrapSlot> emptyTraps = _huntingPopup._EmptyTraps;
		_btn.isEnabled = _ItemsRequirementsMet && emptyTraps != null && emptyTraps.Count > 0;
	}

	#endregion

	#region DEBUG

	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

	#endregion
}

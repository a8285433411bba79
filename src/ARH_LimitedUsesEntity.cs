/*
 * Shows how many uses the target camp entity has left by filling the localized UsesRemaining
 * format with _ActionNbUses after the base content refresh, first at Start and then on each
 * content refresh.
 */
using System;
using UnityEngine;

public class ARH_LimitedUsesEntity : AutoRefreshingHud_CampEntity {

	#region Properties / Variables
	#region Inspector
	[SerializeField]
	protected UILabel 	_nbRemainingUsesLbl;
	[Serializable]
	public class ARH_PlaneEntityDebug {
	}
	public ARH_PlaneEntityDebug CustomDebug;
	#endregion
	#endregion


	#region Unity API
	protected override void Start() {
		base.Start();
		RefreshContent();
	}
	#endregion


	#region ARH_LimitedUse
	public override void RefreshContent() {
		base.RefreshContent();

		_nbRemainingUsesLbl.text = string.Format(Localization.Get("UsesRemaining"), _targetAsCampEntity._ActionNbUses);
	}
	#endregion


	#region TPBehavior
	protected override void DebugInputs() {
		base.DebugInputs();
	}
	#endregion
}

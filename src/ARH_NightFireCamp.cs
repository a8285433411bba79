/*
 * Night fire camp HUD that only drives its slot HUDs: Awake just sets them up, and the enable,
 * disable and skill overrides neither do anything nor call base, so the base logic for them never
 * runs here.
 */
using System;
using UnityEngine;

public class ARH_NightFireCamp : AutoRefreshingHud_CampEntity {

	#region Properties / Variables
	#region Inspector
	[Serializable]
	public class ARH_NightFireCampDebug {
	}
	public ARH_NightFireCampDebug ARH_NightFireCampDebugData;
	#endregion

	#endregion


	#region Unity API
	protected override void Awake() {

		InitSlotHuds();
	}
	protected override void OnEnable() {
	}
	protected override void OnDisable() {
	}

	public override void RefreshEverything() {
		RefreshContent();
	}
	public override void RefreshContent() {
		RefreshSlotsARHs();
	}
	protected override void RefreshContentSkill() {
	}
	#endregion


	#region TPBehavior
	protected override void DebugInputs() {
		base.DebugInputs();
	}
	#endregion
}

/*
 * A pause popup whose continue button hides it; its display and debug overrides only call the base
 * fading popup.
 */
using System;
using UnityEngine;

public class PausePopup_GC : FadingPopup
{
	#region Debug
	[Serializable]
	public class PausePopup_GCDebug {}
	[Space(10)]
	public PausePopup_GCDebug DbgDataPausePopup_GC;
	#endregion
	#region Display Methods
	public override void OnPopupDisplay()
	{
		base.OnPopupDisplay();
	}

	public void OnContinueButtonClicked()
	{
		Hide();
	}


	#endregion
	#region DEBUG
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#endregion
}

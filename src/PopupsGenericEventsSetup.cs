/*
 * Looks for the popup component on this object, trying the scaling, then fading, then translating
 * type. It subscribes only the first one found. Its display event then turns off the camp slots
 * manager's character slot picking mode whenever the popup opens.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class PopupsGenericEventsSetup : TPBehavior {
	#region Debug
	[Serializable]
	public class PopupsGenericEventsSetupDebug {}
	public PopupsGenericEventsSetupDebug CustomDebug;
	#endregion
	
	#region Mono behaviour
	protected override void Awake()
	{
		base.Awake();
		
		#region Camp entities slots
		ScalingPopup isScalingPopup = GetComponent<ScalingPopup>();
		if (isScalingPopup != null) {
			SetupEvents(isScalingPopup.Events);
		} else {
			FadingPopup isFadingPopup = GetComponent<FadingPopup>();
			if (isFadingPopup != null) {
				SetupEvents(isFadingPopup.Events);
			} else {
				TranslatingPopup isTranslatingPopup = GetComponent<TranslatingPopup>();
				if (isTranslatingPopup != null) {
					SetupEvents(isTranslatingPopup.Events);
				}
			}
		}
		#endregion
	}
	#endregion
	#region MonoBehaviour Methods
	private void SetupEvents(TPPopupEventsHolder eventsHolder)
	{
		// The manager is looked up and tested first; when none is found the popup gets no
		// listener.
		if (TPSingleton<CampEntitiesSlotsManager>.Get(true)) {
			eventsHolder.OnDisplay.AddListener(TPSingleton<CampEntitiesSlotsManager>.Get(false).DisableCharacterSlotPickingMode);
		}
	}
	#endregion
	#region DEBUG
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#endregion
}

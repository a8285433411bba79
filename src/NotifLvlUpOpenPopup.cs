/*
 * A level-up notification on a camp slot HUD. Clicking it hides all popups and opens the character
 * sheet on the level-up view for the slot's character, if the slot has one. The `UIButton` on this
 * object is disabled while the day manager is advancing time.
 */
using UnityEngine;
using UnityEngine.Events;

public class NotifLvlUpOpenPopup : TPBehavior
{
	public AutoRefreshingHud_CampEntitySlot SlotHud = null;
	
	protected override void Awake()
	{
		base.Awake();

		TPSingleton<DayManager>.Get()._OnAdvanceTime.AddListener(OnDayManagerAdvanceTime);
	}

	#region DEBUG

	[System.Serializable]
	public class NotifLvlUpOpenPopupDebug
	{
	}

	[Space(10)]
	public NotifLvlUpOpenPopupDebug DbgDataNotifLvlUpOpenPopup;

	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

	#endregion

	#region NGUI Inspector Callback

	public void OnClick()
	{
		// Does nothing when no slot HUD is assigned or the slot has no character.
		if (SlotHud != null && SlotHud.TargetCharacter != null)
		{
			TPSingleton<Logic>.Get().HideAllPopups();
			TPSingleton<Logic>.Get().PopupsRef.CharacterSheetPopup.DisplayAndOpenLvlUp(SlotHud.TargetCharacter);
		}
	}
	
	protected void OnDayManagerAdvanceTime(bool advancing)
	{
		// The `UIButton` is looked up again on each time-advance event, which assumes one exists
		// on this object.
		GetComponent<UIButton>().isEnabled = !advancing;
	}

	#endregion
}

/*
 * A fading popup that tells the player a camp entity's action was removed. Display(entity) fills
 * the title, description and effect labels from localized keys on that action, then shows the
 * popup. Once it is fully displayed, the game logic is asked to play the quest change animations.
 */
using System;
using UnityEngine;

public class RemoveEntityPopup : FadingPopup
{
	#region Debug
	[Serializable]
	public class CampEntityBasicPopupDebug {}
	public CampEntityBasicPopupDebug DbgDataCampEntityBasicPopupDebug;
	#endregion

	[Header("SUBCLASS: RemoveEntityPopup", order = -1)] // Used as a quick documentation system in the editor
	#region Unity Editor Parameters
	[SerializeField]
	private UILabel _description;
	[SerializeField]
	private UILabel _effectDescription;
	[SerializeField]
	private UILabel _title;
	#endregion
	public override void OnPopupDisplayed()
	{
		base.OnPopupDisplayed();
		TPSingleton<Logic>.Get(false).DisplayQuestsChangesAnim();
	}

	public void Display(CampEntity entity)
	{
		// A null entity or action leaves the popup hidden and its labels unchanged.
		if (entity == null || entity._Action == null)
			return;
		
		_description.text = Localization.Get(entity._Action._DescriptionOnActionRemoved);
		_effectDescription.text = Localization.Get(entity._Action._EffectOnActionRemoved);
		_title.text = Localization.Get(entity._Action._TitleOnActionRemoved);
		
		Display();
	}

	#region DEBUG
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#endregion
}

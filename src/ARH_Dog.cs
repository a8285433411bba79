/*
 * Shows the dog's current action name and icon, refreshed once in Awake and again on each
 * action-changed event from the dog manager; OnDestroy removes that listener only when the
 * Get(true) check passes.
 */
using UnityEngine;

public class ARH_Dog : AutoRefreshingHud_CampEntity {

	#region Properties / Variables
	[SerializeField]
	protected UILabel			_actionlabel;
	[SerializeField]
	protected UISprite			_actionIcon;
	#endregion


	#region Unity API
	protected override void Awake() {
		base.Awake();

		DogManager.Get(false)._OnCurrentActionChanged.AddListener(RefreshEverything);

		RefreshEverything();
	}
	protected void OnDestroy() {
		if (DogManager.Get(true))
		DogManager.Get(false)._OnCurrentActionChanged.RemoveListener(RefreshEverything);
	}
	#endregion


	#region ARH_Dog
	public override void RefreshEverything() {
		_actionlabel.text = DogManager.Get(false).CurrentAction._Name;
		_actionIcon.spriteName = DogManager.Get(false).CurrentAction._ArhIcon;
	}
	#endregion
}

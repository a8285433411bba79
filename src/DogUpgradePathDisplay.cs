/*
 * Colors one link of the dog upgrade tree with the same four-state mapping as DogUpgradeDisplay:
 * crafted shows Locked, craftable Selected, unlocked Available, and anything else Unknown. The
 * upgrade is resolved in OnEnable from the serialized id through DogManager. The Upgrade setter
 * reruns Init, which sets the state only in play mode. DogPopup calls InitStateContent on every
 * path display after training.
 */
using UnityEngine;

public class DogUpgradePathDisplay : CraftingStateSquareDisplay {
	//============================================================================================//

	[SerializeField] protected string _upgradeId = null;
	private DogUpgrade _upgrade = null;

	//============================================================================================//

	public DogUpgradePathDisplayDebug DbgDataDogUpgradePathDisplay;

	[System.Serializable]
	public class DogUpgradePathDisplayDebug {

	}
	//============================================================================================//

	protected override void OnEnable ()
	{
		base.OnEnable ();

		// The id lookup runs only when no upgrade is assigned yet. With neither an id nor an
		// upgrade, nothing is refreshed.
		if (!string.IsNullOrEmpty (_upgradeId) && Upgrade == null) {
			InitWithUpgradeId ();
		} else if (Upgrade != null) {
			Init ();
		}
	}

	//============================================================================================//

	public override void Init ()
	{
		base.Init ();

		if (Upgrade == null) {
			return;
		}

		// The state is left untouched outside play mode.
		if (!Application.isPlaying) {
			return;
		}

		// Refresh "locked/unlocked" state
		InitStateContent ();
	}

	//============================================================================================//

	public void InitWithUpgradeId ()
	{
		if (string.IsNullOrEmpty (_upgradeId)) {
			return;
		}

		var dogManager = TPSingleton<DogManager>.Get (throwIfNull: false);
		if (dogManager == null) {
			return;
		}

		Upgrade = dogManager._DogUpgrades.GetDogUpgrade (_upgradeId);
		// An unknown id logs an error and deactivates this object, so the link stays hidden.
		if (Upgrade == null) {
			TPDebug.LogError (string.Format ("Upgrade with id \"{0}\" not found! Aborting....", _upgradeId), this);
			gameObject.SetActive(false);
			return ;
		}
	}

	//============================================================================================//

	public DogUpgrade Upgrade {
		get { return _upgrade; }
		set { 
			_upgrade = value;
			Init ();
		}
	}

	//============================================================================================//
	public void InitStateContent() {
		if (_upgrade == null) {
			return;
		}
		// Same priority as the slots: an upgrade both crafted and craftable shows Locked.
		State = (_upgrade._Crafted
				? E_State.Locked // Simple display
				: _upgrade._Craftable 
					? E_State.Selected // Is craftable
					: _upgrade._Unlocked
						? E_State.Available // Is unlocked so already explored
						: E_State.Unknown // Hides state
		);
	}
	//============================================================================================//

}

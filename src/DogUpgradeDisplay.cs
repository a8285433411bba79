/*
 * Shows one dog upgrade slot: icon, name, a crafting-state square, and an icon material and color.
 * Together these reflect whether the upgrade is crafted, craftable, unlocked or unknown. The
 * upgrade is either assigned from code through Upgrade or resolved in OnEnable from the serialized
 * id via DogManager. Both setters rerun Init, which fills the icon and name and, in play mode, the
 * state. A UIToggle on the same object lets DogPopup select the slot, and OnSelected pushes this
 * slot's upgrade into the popup's selection.
 */
using System;
using UnityEngine;

/// <summary>
/// Visual behavior (do not hold the logical data) for a Dog Upgrade slot
/// </summary>
public class DogUpgradeDisplay : TPBehavior
{
	//=============================================================================
	//==== PROPERTIES =============================================================

	//---- SERIALIZED -------------------------------------------

	[SerializeField] protected string _upgradeID = null;

	[Header("Refs")]
	[SerializeField] protected UISprite _icon = null;
	[SerializeField] protected UILabel _nameDisplay = null;
	[SerializeField] protected CraftingStateSquareDisplay _stateDisplay = null;

	[Space]
	[SerializeField] protected DataFloatToColorTable _iconStateColors = null;	// Colors use 0/1/2 as keys
	/// <summary>
	/// Applied to the icon until the upgrade is crafted, then cleared to null.
	/// </summary>
	[SerializeField] protected Material _notBuiltMaterial = null;

	//---- NON-SERIALIZED ---------------------------------------

	private UIToggle	_toggle = null;
	private DogUpgrade	_upgrade = null;

	//---- DEBUG ------------------------------------------------

	[Space(10)]
	public DogUpgradeDisplayDebug	DbgDataDogUpgradeDisplay;

	[System.Serializable]
	public class DogUpgradeDisplayDebug
	{
		
	}

	//============================================================================================//

	//---------------------------------------------------------------
	protected override void Awake()
	{
		base.Awake();

		_toggle = GetComponent<UIToggle>();
	}
	//---------------------------------------------------------------
	protected override void OnEnable()
	{
		base.OnEnable();
		
		// The id lookup happens only when no upgrade was assigned from code; otherwise Init
		// refreshes the assigned one.
		if(!string.IsNullOrEmpty(_upgradeID) && Upgrade == null)
		{
			// If our recipe wasn't set from code, set it from recipe id
			InitWithRecipeId();
		}
		else
			Init();
	}
	//---------------------------------------------------------------
	public override void Init ()
	{
		base.Init();

		if(Upgrade == null)
			return ;

		InitContent();
		// State depends on live game data and is read only in play mode, so an edit-time Init
		// fills only the icon and name.
		if(Application.isPlaying)
		{
			// Refresh "locked/unlocked" state
			RefreshState();
		}
	}
	//---------------------------------------------------------------
	protected void InitWithRecipeId()
	{
		// Leaves Upgrade unchanged when the id is empty or no DogManager is found. A found upgrade
		// goes through the setter, which reruns Init.
		if(!string.IsNullOrEmpty(UpgradeID))
		{
			DogManager manager = TPSingleton<DogManager>.Get(throwIfNull: false);
			if(manager != null)
				Upgrade = manager._DogUpgrades.GetDogUpgrade(UpgradeID);
		}
	}
	//---------------------------------------------------------------
	protected void InitContent()
	{
		if(Upgrade == null)
			return ;

		if(_icon != null)
			_icon.spriteName = Upgrade._IconSpriteName;
		
		if(_nameDisplay != null)
			_nameDisplay.text = Upgrade._Name;
	}
	//---------------------------------------------------------------
	public void RefreshState()
	{
		if(Upgrade == null)
			return ;

		// Crafted takes priority over craftable, and craftable over unlocked. For example, an
		// upgrade that is both unlocked and craftable shows Selected.
		if(_stateDisplay != null)
			_stateDisplay.State = Upgrade._Crafted ? CraftingStateSquareDisplay.E_State.Locked // Simple display
														: Upgrade._Craftable ? CraftingStateSquareDisplay.E_State.Selected // Is craftable
																				: Upgrade._Unlocked ? CraftingStateSquareDisplay.E_State.Available // Is unlocked so already explored
																										: CraftingStateSquareDisplay.E_State.Unknown; // Hides state

		if(_icon != null)
		{
			// Material?
			if(_notBuiltMaterial != null)
				_icon.material = Upgrade._Crafted ? null : _notBuiltMaterial;
			// Color?
			if(_iconStateColors != null)
			{
				// Key 2 means crafted and 1 means unlocked but not crafted; anything else uses 0,
				// and craftability is ignored. A key with no entry returns no value and leaves the
				// icon color unchanged.
				Color? color = _iconStateColors.GetColorForStrictValue(Upgrade._Crafted ? 2
																						: Upgrade._Unlocked ? 1 : 0,
																	loopOnLastEntry: false);
				if(color.HasValue)
					_icon.color = color.Value;
			}
		}
	}

	//============================================================================================//

//---------------------------------------------------------------
	public DogUpgrade Upgrade
	{
		get { return _upgrade; }
		set
		{
			_upgrade = value;
			// Any value, null included, reruns Init. With null, Init returns early and the
			// previous icon and name stay on screen.
			Init();
		}
	}
	//---------------------------------------------------------------
	// Init this upgrade display from an upgrade loaded from ID
	public string UpgradeID
	{
		get { return _upgradeID; }
		set 
		{
			_upgradeID = value;
			// Resolves the new id right away through the Upgrade setter.
			InitWithRecipeId();
		}
	}

	//============================================================================================//

	//---------------------------------------------------------------
	public void Select(bool doSelect, bool notify)
	{
		// notify is passed through to the toggle, letting callers choose whether its callbacks
		// run.
		if(_toggle != null)
			_toggle.Set(doSelect, notify:notify);
	}
	//---------------------------------------------------------------
	public void OnSelected()
	{
		// Only a toggle switched on changes the popup's selection; switching off does nothing
		// here.
		if(_toggle != null && _toggle.value)
			TPSingleton<Logic>.Get().PopupsRef.DogPopup.SelectedUpgrade = Upgrade;
	}

	//---------------------------------------------------------------
	private void OnTooltip(bool show)
	{
		// The tooltip shows only for upgrades that are not yet unlocked.
		if(show && !Upgrade._Unlocked)
			UITooltip.Show(Upgrade._LockedTooltip);
		else
			UITooltip.Hide();
	}

	//============================================================================================//

	//=============================================================================
	//==== DEBUG ==================================================================

	//---------------------------------------------------------------
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

	//============================================================================================//
}

/*
 * Runs the dog camp popup's two pages. The actions page shows the dog's name, the current action
 * and the action lock. The training page lets the player select an upgrade, shows its requirements
 * in paired material and energy slots, and trains it. Awake subscribes to DogManager's
 * current-action and lock events, and OnDestroy removes those listeners. Setting SelectedUpgrade
 * drives the training page: it rebuilds the info panel, the resource slots and the train button,
 * and restarts two decorative animations when the popup is active. Upgrade slot children push
 * their upgrade into SelectedUpgrade when toggled on, and training refreshes every slot and path
 * display afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using DG.Tweening;

using Path = System.IO.Path;

/// <summary>
/// Dog popup manager
/// </summary>
public class DogPopup : CampEntityBasicPopup
{
	//============================================================================================//
	//==== MEMBERS ===============================================================================//

	//---- SERIALIZED -------------------------------------------

	// Actions page
	[Header("SUBCLASS: DogPopup", order = -1)]
	[Header("Actions Page")]
	[SerializeField] protected UILabel _dogNameLbl = null;
	/// <summary>
	/// Kept in sync both ways with DogManager.ActionLockEnabled. User changes write to the manager,
	/// and manager changes set this toggle.
	/// </summary>
	[SerializeField] protected UIToggle _actionLockToggle = null;
	/// <summary>
	/// Child popup opened by the rename button. It is force-hidden in OnPopupHide.
	/// </summary>
	public DogRenamePopup RenamePopup;

	// Upgrades page (Train)
	[Header("Train Page")]
	[SerializeField, FormerlySerializedAs("_upgradeRecipeDisplay")] protected DogUpgradeDisplay _selectedUpgradeDisplay = null;
	/// <summary>
	/// Index-paired with _energyMaterialStocks: slot i shows requirement i of the selected upgrade.
	/// Both arrays must have the same length.
	/// </summary>
	[SerializeField] protected MaterialStock[] _materialStocks = null;
	[SerializeField] protected DogEnergyMaterialStock[] _energyMaterialStocks = null;
	[SerializeField] protected GameObject _selectedUpgradeInfoContainer = null;
	/// <summary>
	/// This object and the next two are switched by the selected upgrade's crafted and craftable
	/// flags in SetupSelectedUpgradeDisplay.
	/// </summary>
	[SerializeField] protected GameObject _disableWhenSelectedUpgradeIsAlreadyCraftedGo = null;
	[SerializeField] protected GameObject _enableWhenSelectedUpgradeIsAlreadyCraftedGo = null;
	[SerializeField] protected GameObject _enableWhenSelectedUpgradeIsCraftable = null;
	[SerializeField] protected UIButton _trainButton = null;
	[SerializeField] protected UILabel _selectedUpgradeDescLbl = null;
	[SerializeField] protected TPAnimatedDisplay _gearAnim = null;
	[SerializeField] protected TPAnimatedDisplay _lightSprtAnim = null;

	// Common
	[Header("Common")]
	[SerializeField] protected UIToggle _actionPageToggle = null;
	[SerializeField] protected UIToggle _trainingPageToggle = null;

	//---- NON-SERIALIZED ---------------------------------------

	// Train upgrade
	protected DogUpgrade	_selectedUpgrade = null;
	/// <summary>
	/// Filled once in Awake from all children, inactive ones included.
	/// </summary>
	protected DogUpgradeDisplay[]	_allUpgradeDisplays = null;
	protected DogUpgradePathDisplay[]	_allUpgradePathDisplays = null;

	// Actions
	protected DogActionDisplay[]	_allActionDisplays = null;

	[Space(10)]
	public DogPopupDebug	DbgDataDogPopup;

	[System.Serializable]
	public class DogPopupDebug
	{
		/// <summary>
		/// Upgrade id looked up by the "Select Upgrade" context menu command.
		/// </summary>
		public string	_dogUpgradeId = null;
	}

	//============================================================================================//


	//============================================================================================//
	//==== METHODS ===============================================================================//

	//---------------------------------------------------------------
	protected override void Awake()
	{
		base.Awake();

		// Passing true includes inactive children, so displays on a hidden page are still
		// collected.
		_allUpgradeDisplays = GetComponentsInChildren<DogUpgradeDisplay>(true);
		_allUpgradePathDisplays = GetComponentsInChildren<DogUpgradePathDisplay>(true);
		_allActionDisplays = GetComponentsInChildren<DogActionDisplay>(true);

		// Register to logic updates
		TPSingleton<DogManager>.Get(throwIfNull: false)._OnCurrentActionChanged.AddListener(RefreshCurrentActionDisplay);
		// Both listeners added here are removed in OnDestroy.
		TPSingleton<DogManager>.Get(throwIfNull: false)._OnActionLockEnabledChanged.AddListener(RefreshLockedActionToggle);
	}
	//---------------------------------------------------------------
	protected override void Start()
	{
		base.Start();

		// Goes through the property rather than the field, so the empty-selection state is applied
		// at startup.
		SelectedUpgrade = null;
	}
	//---------------------------------------------------------------
	protected void OnDestroy()
	{
		// Listeners are removed only when the manager lookup returns an instance.
		if (TPSingleton<DogManager>.Get(true) != null)
		{
			TPSingleton<DogManager>.Get(throwIfNull: false)._OnCurrentActionChanged.RemoveListener(RefreshCurrentActionDisplay);
			TPSingleton<DogManager>.Get(throwIfNull: false)._OnActionLockEnabledChanged.RemoveListener(RefreshLockedActionToggle);
		}
	}

	//============================================================================================//

	//---------------------------------------------------------------
	public override void Display()
	{
		base.Display();
		// The parameterless Display always opens on the actions page.
		Display(actionPage: true);
	}
	//---------------------------------------------------------------
	public void Display(bool actionPage)
	{
		// Only the chosen page's toggle is set to true; the other toggle is not touched here.
		if(actionPage)
			_actionPageToggle.value = true;
		else
			_trainingPageToggle.value = true;
	}
	//---------------------------------------------------------------
	public override void OnPopupDisplay()
	{
		base.OnPopupDisplay();

		SetDogName();
	}
	//---------------------------------------------------------------
	public override void OnPopupHide()
	{
		// Force-hide rename popup (might be displayed and it's a child so wouldn't be hidden)
		RenamePopup.Hide();

		base.OnPopupHide();
	}
	//---------------------------------------------------------------
	public void SetDogName()
	{
		_dogNameLbl.text = TPSingleton<DogManager>.Get(throwIfNull: false)._DogName;
	}
	//---------------------------------------------------------------
	// Update the displayed action page in sync with the DogManager's current action
	private void RefreshCurrentActionDisplay()
	{
		foreach(DogActionDisplay actionDisplay in _allActionDisplays)
		{
			// Each action display is selected only if its action equals the manager's current
			// action. Passing notify false keeps the displays' own callbacks from running.
			actionDisplay.Select(select: actionDisplay.Action == TPSingleton<DogManager>.Get().CurrentAction, notify: false);
		}
	}
	//---------------------------------------------------------------
	// Update the lock toggle in sync with the DogManager's action lock
	private void RefreshLockedActionToggle(bool actionLockEnabled)
	{
		// notify true lets the toggle's change callbacks run on this programmatic change.
		_actionLockToggle.Set(actionLockEnabled, notify:true);
	}

	//============================================================================================//

	//---------------------------------------------------------------
	public DogUpgrade SelectedUpgrade
	{
		get { return _selectedUpgrade; }
		set
		{
			_selectedUpgrade = value;
			SetupSelectedUpgradeDisplay();

			// StartCoroutine needs an active object, so the animation restart is skipped while the
			// popup is inactive in the hierarchy.
			if(gameObject.activeInHierarchy)
			{
				StartCoroutine(HideAndReDisplayGearAnim());
				StartCoroutine(HideAndReDisplayLightSprtAnim());
			}
		}
	}
	//---------------------------------------------------------------
	protected void SetupSelectedUpgradeDisplay()
	{
		if(_selectedUpgradeInfoContainer != null)
		{
			// With no upgrade, the info container is hidden and the method returns, leaving the
			// other selected-upgrade objects as they were.
			bool isNull = SelectedUpgrade == null;
			_selectedUpgradeInfoContainer.SetActive(!isNull);
			if(!_selectedUpgradeInfoContainer.activeSelf)
				return;
		}
		
		_selectedUpgradeDisplay.Upgrade = SelectedUpgrade;

		bool isCrafted = SelectedUpgrade._Crafted;
		if(_disableWhenSelectedUpgradeIsAlreadyCraftedGo != null)
			_disableWhenSelectedUpgradeIsAlreadyCraftedGo.SetActive(!isCrafted);
		if(_enableWhenSelectedUpgradeIsAlreadyCraftedGo != null)
			_enableWhenSelectedUpgradeIsAlreadyCraftedGo.SetActive(isCrafted);
		if(_enableWhenSelectedUpgradeIsCraftable != null)
			_enableWhenSelectedUpgradeIsCraftable.SetActive(SelectedUpgrade._Craftable);
		if(_selectedUpgradeDescLbl != null)
			_selectedUpgradeDescLbl.text = SelectedUpgrade._Desc;

		// Resource slots are filled before the train button is set up.
		SetupSelectedRecipeMaterialsSlots(SelectedUpgrade);

		SetupTrainBtn();
	}
	//---------------------------------------------------------------
	protected void SetupSelectedRecipeMaterialsSlots(DogUpgrade upgrade)
	{
		// A crafted upgrade leaves the slots unchanged. Slots are filled for an uncrafted upgrade
		// or for no upgrade at all.
		if(upgrade != null && upgrade._Crafted)
			return;

		// Mismatched array lengths log an error and leave every slot unchanged.
		if(_energyMaterialStocks.Length != _materialStocks.Length)
		{
			TPDebug.LogError("Energy stock array must have the same size than Material stock, aborting...", this);
			return;
		}

		DataInventoryEntry	itemIdAndQuantityNeeded = null;
		int	energyNeeded = 0;
		for(int i=0; i < _materialStocks.Length; i++)
		{
			// An index is skipped only when both of its slots are null.
			if(_materialStocks[i] == null && _energyMaterialStocks[i] == null)
				continue;
			
			// Init with null values if upgrade is null or we don't have needed requirement
			itemIdAndQuantityNeeded = null;
			// Reset on every pass, so a slot past the end of the requirement list starts empty.
			// For example, two requirements and three slot pairs give slot 2 a null item and 0
			// energy.
			energyNeeded = 0;

			// Get requirement
			if(upgrade != null && upgrade._RequiredResources != null && i < upgrade._RequiredResources.Count)
			{
				ResourceRequirement_Item itemReq;
				ResourceRequirement_Energy energyReq;
				// Each requirement fills one half of its pair. An item requirement sets the
				// material slot and leaves energy at 0. An energy requirement sets energy and
				// leaves the item null.
				if((itemReq = upgrade._RequiredResources[i] as ResourceRequirement_Item) != null)
				{
					itemIdAndQuantityNeeded = new DataInventoryEntry(itemReq._ItemId, itemReq._NeededQuantity);
				}
				else if((energyReq = upgrade._RequiredResources[i] as ResourceRequirement_Energy) != null)
				{
					// Energy is rounded down: a needed value of 12.7 is shown as 12.
					energyNeeded = Mathf.FloorToInt(energyReq._NeededValue);
				}
			}

			// Setup UI
			_materialStocks[i].Init(itemIdAndQuantityNeeded);
			_energyMaterialStocks[i].Init(energyNeeded);
		}
	}

	//---------------------------------------------------------------
	protected void RefreshAllUpgradeDisplaysState()
	{
		// Returns when Awake has not collected the displays yet.
		if(_allUpgradeDisplays == null)
			return;
		foreach(DogUpgradeDisplay upDisplay in _allUpgradeDisplays)
		{
			upDisplay.RefreshState();
		}
		if(_allUpgradePathDisplays != null)
		{
			foreach(DogUpgradePathDisplay pathDisplay in _allUpgradePathDisplays)
			{
				// Path displays are refreshed after the upgrade slots, with the same state rules.
				pathDisplay.InitStateContent();
			}
		}
	}
	//---------------------------------------------------------------
	protected void RefreshAllUpgradeDisplaysToggle(bool notify)
	{
		if(_allUpgradeDisplays == null)
			return;
		foreach(DogUpgradeDisplay upDisplay in _allUpgradeDisplays)
		{
			// Only the display whose upgrade equals the selection is toggled on. With a null
			// selection, every display with an assigned upgrade is toggled off.
			upDisplay.Select(doSelect: upDisplay.Upgrade == SelectedUpgrade, notify: notify);
		}
	}
	//---------------------------------------------------------------
	public void SetupTrainBtn()
	{
		// A crafted selection leaves the button as it was.
		if(SelectedUpgrade != null && SelectedUpgrade._Crafted)
			return;

		if(_trainButton != null)
		{
			// The button is hidden when nothing is selected, and shown but disabled when the
			// selection is not craftable.
			_trainButton.gameObject.SetActive(SelectedUpgrade != null);
			_trainButton.isEnabled = SelectedUpgrade != null && SelectedUpgrade._Craftable;
		}
	}
	//---------------------------------------------------------------
	// Hides the anim then re-displays it immediately, allowing to restart the animation from the start.
	// NOTE: an alternative could have been that TPAnimatedDisplay could have
	//	an OnDisable (instead of the already existing OnHideAnimationComplete) that would
	//	reset the animation. For now TPAnimatedDisplay doesn't have one, so we're adding a sub-animation
	//	here, too bad.
	private IEnumerator HideAndReDisplayGearAnim()
	{
		if(_gearAnim == null)
			yield break ;

		// The hide runs to completion before the display starts again, which makes the animation
		// play from its beginning.
		yield return StartCoroutine(_gearAnim.Display(false));
		yield return StartCoroutine(_gearAnim.Display(true));
	}
	//---------------------------------------------------------------
	// Hides the anim then re-displays it immediately, allowing to restart the animation from the start.
	// NOTE: an alternative could have been that TPAnimatedDisplay could have
	//	an OnDisable (instead of the already existing OnHideAnimationComplete) that would
	//	reset the animation. For now TPAnimatedDisplay doesn't have one, so we're adding a sub-animation
	//	here, too bad.
	private IEnumerator HideAndReDisplayLightSprtAnim()
	{
		if(_lightSprtAnim == null)
			yield break ;

		yield return StartCoroutine(_lightSprtAnim.Display(false));
		yield return StartCoroutine(_lightSprtAnim.Display(true));
	}
	//---------------------------------------------------------------
	public void OnTrainBtnClicked()
	{
		// Clicking with nothing selected does nothing.
		if(SelectedUpgrade == null)
			return;

		// The selected upgrade is crafted here with force set to false; the debug unlock
		// below passes true.
		TPSingleton<DogManager>.Get(throwIfNull: false).CraftUpgrade(SelectedUpgrade, force: false);

		// Refresh state
		SetupSelectedUpgradeDisplay();
		// Every upgrade slot and path display is refreshed, not only the selected one.
		RefreshAllUpgradeDisplaysState();
	}
	//---------------------------------------------------------------
	public void OnTrainPageDisabled()
	{
		// Clearing the selection hides the info panel and train button. notify false keeps the
		// slots' toggle callbacks from running while they are switched off.
		SelectedUpgrade = null;
		RefreshAllUpgradeDisplaysToggle(notify:false);
	}
	//---------------------------------------------------------------
	public void OnTrainPageEnabled()
	{
		// Slot states are refreshed each time the page opens, so they match the manager's current
		// data.
		RefreshAllUpgradeDisplaysState();
	}
	//---------------------------------------------------------------
	public void OnRenameBtnClicked ()
	{
		RenamePopup.Display();
	}
	//---------------------------------------------------------------
	public void OnLockActionToggleValueChangedClicked ()
	{
		// Writes the toggle's current value straight to the manager.
		TPSingleton<DogManager>.Get(throwIfNull: false).ActionLockEnabled = _actionLockToggle.value;
	}
	//---------------------------------------------------------------
	protected void OnLockActionToggleTooltip(bool show)
	{
		// The tooltip text fills a localization key with the manager's default action name.
		if(show)
			UITooltip.Show(Localization.Format("DogPopup_LockActionBtn_Tooltip", TPSingleton<DogManager>.Get(throwIfNull: false)._DefaultAction._Name));
		else
			UITooltip.Hide();
	}

	//============================================================================================//
	//—— DEBUG ———————————————————————————————————————————————————

	//---------------------------------------------------------------
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	//---------------------------------------------------------------
	[ContextMenu("Select Upgrade")]
	public void DBG_SelectUpgrade()
	{
		TPDebug.Log("--Debug Command-- DBG_SetSelectedUpgrade", this);

		// Uses the id set in the debug data; the result of GetDogUpgrade becomes the selection
		// as-is.
		SelectedUpgrade = TPSingleton<DogManager>.Get(throwIfNull: false)._DogUpgrades.GetDogUpgrade(DbgDataDogPopup._dogUpgradeId);
	}
	//---------------------------------------------------------------
	[ContextMenu("Force Unlock Selected Upgrade")]
	public void DBG_UnlockSelectedUpgrade()
	{
		TPDebug.Log("--Debug Command-- DBG_UnlockSelectedUpgrade", this);

		if(SelectedUpgrade == null)
		{
			TPDebug.LogError("SelectedUpgrade is null! Aborting...", this);
			return;
		}

		// Differs from OnTrainBtnClicked in passing force: true and in refreshing no displays
		// afterwards.
		TPSingleton<DogManager>.Get(throwIfNull: false).CraftUpgrade(SelectedUpgrade, force: true);
	}

	//============================================================================================//
}

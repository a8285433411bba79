using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

/// <summary>
/// Popup for the camp hunting entity: each slot holds a trap whose state moves Empty, then Waiting,
/// then Food, Stolen or Reusable, and back to Empty once its effects are applied.
/// </summary>
public class HuntingPopup : CampEntityBasicPopup
{
	#region Debug
	[Serializable]
	public class HuntingPopupDebug {}
	public HuntingPopupDebug DbgDataHuntingPopup;
	#endregion

	[Header("SUBCLASS: HuntingPopup", order = -1)] // Used as a quick documentation system in the editor
	#region Preset data
	[Header("Traps evolution")]
	[SerializeField]
	protected DataFloatToStringTable[] _trapEventsChancesTables;
	/// <summary>
	/// The old serialized name keeps values already set in scenes and prefabs under the previous
	/// field name.
	/// </summary>
	[SerializeField][FormerlySerializedAs("_trapStolenBaitEventsChancesTables")]
	protected DataFloatToStringTable[] _trapReusableEventsChancesTables;
	
	[Header("Traps effects")]
	[SerializeField]
	protected string _animalCaughtEffectListId;
	[SerializeField]
	protected string _trapReusableEffectListId;

	[Header("DLE")]
	[SerializeField]
	protected GameObject _dlesContainer;
	[SerializeField]
	protected ItemStock _dleItemStockRef;
	#endregion

	#region Scene data
	[Header("Refs")]
	[SerializeField]
	protected List<HuntingTrapSlot> _slots;

	[SerializeField]
	protected UILabel _animalCaughtChancesLbl;
	[SerializeField]
	protected UILabel _nothingHappenedChancesLbl;
	[SerializeField]
	protected UILabel _baitStolenChancesLbl;
	[SerializeField]
	protected UILabel _trapReusableChancesLbl;
	[SerializeField]
	protected UILabel _trapDestroyedChancesLbl;
	#endregion

	#region Logic data
	private DataUsableItemEffectList _animalCaughtEffectList;
	private DataUsableItemEffectList _trapReusableEffectList;
	#endregion

	#region Management data
	private UnityEvent _onTrapStateChanged;
	private Dictionary<HuntingTrapSlot, Coroutine> _trapsDlesLedger = new Dictionary<HuntingTrapSlot, Coroutine>();
	#endregion

	#region Mono behaviour
	protected override void Awake()
	{
		// Parent call
		base.Awake();
		
		// Cache refs
		_animalCaughtEffectList = DataLookup.GetEffectsList(_animalCaughtEffectListId);
		_trapReusableEffectList = DataLookup.GetEffectsList(_trapReusableEffectListId);
	}
	#endregion

	#region Save Methods
	/// <summary>
	/// Returns a list of each trap's state.
	/// Used when saving the camp.
	/// </summary>
	public List<E_HuntingTrapState> GetTrapStates()
	{
		List<E_HuntingTrapState> result = new List<E_HuntingTrapState>();
		for (int i = 0; i < _slots.Count; i++)
		{
			result.Add(_slots[i].State);
		}
		return result;
	}

	/// <summary>
	/// Loads a list of trap states.
	/// Used when loading the camp.
	/// </summary>
	public void Load(List<E_HuntingTrapState> savedData)
	{
		// Only as many slots as saved entries are set, so a shorter save leaves the remaining
		// slots unchanged; a save longer than _slots throws.
		for (int i = 0; i < savedData.Count; i++)
		{
			_slots[i].State = savedData[i];
		}
	}
	#endregion

	#region Display Methods
	/// <summary>
	/// Refreshes all texts and displays.
	/// Called when the popup is being displayed.
	/// </summary>
	public override void OnPopupDisplay()
	{
		base.OnPopupDisplay();
		RefreshExplanationsContent();
	}

	/// <summary>
	/// Refreshes all texts and displays.
	/// </summary>
	public void RefreshExplanationsContent()
	{
		if (_animalCaughtChancesLbl != null)
			_animalCaughtChancesLbl.text = string.Format("{0}%", GetTrapEventsChancesForIndex(0));
		if (_nothingHappenedChancesLbl != null)
			_nothingHappenedChancesLbl.text = string.Format("{0}%", GetTrapEventsChancesForIndex(1));
		if (_baitStolenChancesLbl != null)
			_baitStolenChancesLbl.text = string.Format("{0}%", GetTrapEventsChancesForIndex(2));

		if (_trapReusableChancesLbl != null)
			_trapReusableChancesLbl.text = string.Format("{0}%", GetTrapStolenBaitEventsChancesForIndex(0));
		if (_trapDestroyedChancesLbl != null)
			_trapDestroyedChancesLbl.text = string.Format("{0}%", GetTrapStolenBaitEventsChancesForIndex(1));
	}

	/// <summary>
	/// Returns the chances of the trap event at the given index.
	/// Is to refresh the explanations texts.
	/// </summary>
	private float GetTrapEventsChancesForIndex(int index)
	{
		// The share of an event is the width of its threshold band, clamped to 0..1; a band from
		// 0.25 to 0.6 shows as 35%.
		Vector2 thresolds = _trapEventsChancesTable.GetEncapsulatingThresholdsForIndex(index);
		thresolds.x = Mathf.Clamp01(thresolds.x);
		thresolds.y = Mathf.Clamp01(thresolds.y);
		return Mathf.Round((thresolds.y - thresolds.x) * 100);
	}

	/// <summary>
	/// Returns the chances of the trap reusable event at the given index.
	/// Is to refresh the explanations texts.
	/// </summary>
	private float GetTrapStolenBaitEventsChancesForIndex(int index)
	{
		Vector2 thresolds = _trapReusableEventsChancesTable.GetEncapsulatingThresholdsForIndex(index);
		thresolds.x = Mathf.Clamp01(thresolds.x);
		thresolds.y = Mathf.Clamp01(thresolds.y);
		return Mathf.Round((thresolds.y - thresolds.x) * 100);
	}

	/// <summary>
	/// Returns the event chances.
	/// Makes them evolve if the game flags were modified.
	/// </summary>
	protected DataFloatToStringTable _trapEventsChancesTable
	{
		get
		{
			// The higher flag is checked first, so when both flags are set the stronger table
			// wins; all three table arrays need at least three entries.
			if (TPSingleton<GameFlags>.Get(false).GetFlag("CAMP_ENTITY_Hunting_DeadlyTraps2").value) return _trapEventsChancesTables[2];
			if (TPSingleton<GameFlags>.Get(false).GetFlag("CAMP_ENTITY_Hunting_DeadlyTraps1").value) return _trapEventsChancesTables[1];
			return _trapEventsChancesTables[0];
		}
	}

	/// <summary>
	/// Returns the stolen bait event chances.
	/// Makes them evolve if the game flags were modified.
	/// </summary>
	protected DataFloatToStringTable _trapReusableEventsChancesTable
	{
		get
		{
			if (TPSingleton<GameFlags>.Get(false).GetFlag("CAMP_ENTITY_Hunting_SturdyTraps2").value) return _trapReusableEventsChancesTables[2];
			if (TPSingleton<GameFlags>.Get(false).GetFlag("CAMP_ENTITY_Hunting_SturdyTraps1").value) return _trapReusableEventsChancesTables[1];
			return _trapReusableEventsChancesTables[0];
		}
	}
	#endregion

	#region Traps Logic
	/// <summary>
	/// Checks for an empty slot, then place a new trap in it.
	/// </summary>
	public void PlaceNewTrap()
	{
		// The first empty slot in list order gets the trap; with no empty slot nothing happens.
		List<HuntingTrapSlot> emptyTraps = _EmptyTraps;
		if (emptyTraps == null || emptyTraps.Count == 0)
			return;

		SetTrapState(emptyTraps[0], E_HuntingTrapState.Waiting);
	}

	/// <summary>
	/// Makes all the traps from the camp progress.
	/// Used when a camp recovery is completed.
	/// </summary>
	[ContextMenu("Traps Live Their Own Life")] // For debug purpose
	public void TrapsLiveTheirOwnLife()
	{
		List<HuntingTrapSlot> waitingList = _WaitingTraps;
		if (waitingList == null)
			return;

		// The list is a copy from FindAll, so state changes made during the loop do not alter the
		// iteration.
		foreach (HuntingTrapSlot waitingSlot in waitingList)
		{
			CheckWhatHappensToTrap(waitingSlot);
		}
	}

	/// <summary>
	/// Changes the trap state depending on chances coded in the camp data.
	/// Happens when camping when a waiting trap is found.
	/// </summary>
	public void CheckWhatHappensToTrap(HuntingTrapSlot trap)
	{
		if (trap == null)
			return;

		// Only "AnimalCaught" and "StolenBait" change the state; any other result leaves the trap
		// waiting for the next recovery.
		string eventResult = _trapEventsChancesTable.GetStringForValue(UnityEngine.Random.value);
		if (eventResult == "AnimalCaught")
		{
			SetTrapState(trap, E_HuntingTrapState.Food);
		}
		else if (eventResult == "StolenBait")
		{
			SetTrapState(trap, E_HuntingTrapState.Stolen);
		}
	}

	/// <summary>
	/// Sets the new trap state, and invokes its refresh for UI.
	/// </summary>
	protected void SetTrapState(HuntingTrapSlot trap, E_HuntingTrapState newState)
	{
		if (trap == null)
			return;
		
		trap.State = newState;
		// Every state change is announced, including the reset to Empty after effects are applied.
		_OnTrapStateChanged.Invoke();
	}

	public UnityEvent _OnTrapStateChanged
	{
		get
		{
			if (_onTrapStateChanged == null)
				_onTrapStateChanged = new UnityEvent();
			return _onTrapStateChanged;
		}
	}

	/// <summary>
	/// Apply effects to the given trap.
	/// Shows the quantity going up when food is gained.
	/// Then resets the trap.
	/// </summary>
	public void ApplyEffectsAndResetTrap(HuntingTrapSlot trap)
	{
		// Internal method that shows the food quantity going up (by tweening a DLE)
		UnityAction<DataInventoryEntry, int> dleAction = delegate (DataInventoryEntry entry, int offset)
		{
			int oldQuantity = entry.Quantity - offset;
			StartCoroutine(HandleTrapDlesCoroutine(trap, entry.ItemId, oldQuantity, offset));
		};

		//For DLEs
		TPSingleton<Inventory>.Get(false)._OnInventoryChanged.AddListener(dleAction);

		// Apply effects
		switch (trap.State)
		{
			case E_HuntingTrapState.Stolen:
			case E_HuntingTrapState.Food:
				if (trap.State == E_HuntingTrapState.Food && _animalCaughtEffectList != null)
					_animalCaughtEffectList.Execute(null);
				// Caught or stolen traps roll the sturdiness table each time they are emptied, and
				// a "TrapReusable" result grants the reusable effect.
				if (_trapReusableEventsChancesTable.GetStringForValue(UnityEngine.Random.value) == "TrapReusable" && _trapReusableEffectList != null)
					_trapReusableEffectList.Execute(null);
				break;

			case E_HuntingTrapState.Reusable:
				if (_trapReusableEffectList != null)
					_trapReusableEffectList.Execute(null);
				break;
		}

		// Removed before the reset, so later inventory changes are not credited to this trap.
		TPSingleton<Inventory>.Get(false)._OnInventoryChanged.RemoveListener(dleAction);

		// Reset trap
		SetTrapState(trap, E_HuntingTrapState.Empty);
	}

	/// <summary>
	/// Makes the DLEs from caught animal fly to the inventory.
	/// </summary>
	protected IEnumerator HandleTrapDlesCoroutine(HuntingTrapSlot trap, string itemId, int oldQuantity, int offset)
	{
		// DLEs from the same trap play one after another: each one waits until the previous
		// coroutine for that trap has cleared its ledger entry.
		if (_trapsDlesLedger.ContainsKey(trap) && _trapsDlesLedger[trap] != null)
		{
			yield return new WaitUntil(() => _trapsDlesLedger[trap] == null);
		}

		ItemStock dle = NGUITools.AddChild(_dlesContainer, _dleItemStockRef.gameObject).GetComponent<ItemStock>();
		dle.Init(itemId, oldQuantity);
		dle.transform.position = trap.transform.position + _dleItemStockRef.transform.TransformVector(_dleItemStockRef.transform.localPosition);
		dle.gameObject.SetActive(true);

		// The ledger keeps the running tween, and it is cleared once the tween ends so a queued
		// DLE for this trap can start.
		_trapsDlesLedger[trap] = StartCoroutine(dle.TweenTo(offset));
		yield return _trapsDlesLedger[trap];

		_trapsDlesLedger[trap] = null;
	}

	/// <summary>
	/// Returns all the traps waiting for an animal or won't.
	/// </summary>
	public List<HuntingTrapSlot> _WaitingTraps
	{
		get
		{
			return _slots == null ? null : _slots.FindAll(slot => slot._IsWaiting);
		}
	}

	/// <summary>
	/// Returns the traps the popup shows that are currently empty.
	/// </summary>
	public List<HuntingTrapSlot> _EmptyTraps
	{
		get
		{
			return _slots == null ? null : _slots.FindAll(slot => slot.gameObject.activeSelf && slot.State == E_HuntingTrapState.Empty);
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

/*
 * Keeps the camp's slot list and a slot-picking mode that is on exactly while a picking character
 * is set. Setting a character saves the world camera's event mask and narrows it to the slot and
 * background layers; clearing it restores the saved mask. Either way, both change events fire and
 * the slots are shown or hidden to match. DisableCharacterSlotPickingMode only asks the picking
 * character to stop dragging and does not clear the field itself.
 */
using UnityEngine;
using System.Collections.Generic;
using CydaRex;

public class CampEntitiesSlotsManager : TPSingleton<CampEntitiesSlotsManager>
{
	protected List<CampEntitySlot>		_slots = null;

	private		BoolEvent				_onSlotPickingModeChanged = null;
	private		CharacterEntityEvent	_onSlotPickingCharacterChanged = null;

	[System.Serializable]
	public class CampEntitiesSlotsManagerDebug
	{
	}
	public CampEntitiesSlotsManagerDebug	CustomDebug;

	/// <summary>
	/// -1 means no mask was saved yet, so leaving the mode before ever entering it leaves the
	/// camera mask alone.
	/// </summary>
	protected int	_worldCamMaskBckp = -1;

	public CharacterEntity	_SlotPickingCharacter { get; protected set; }







	#region Initialization
    protected override void Awake()
    {
		base.Awake();

		_slots = new List<CampEntitySlot>();	// It's global, and never destroyed on scene change.
    }

	public override void Init()
	{
		base.Init();

		// Passing null starts with the mode off, fires both events with false and null, and hides
		// every slot.
		EnableCharacterSlotPickingMode(null);
	}
	#endregion


	#region Slots management
	public void AddSlot(CampEntitySlot slot)
	{
		_slots.Add(slot);
	}

	public void DisplayAllSlots(bool display)
	{
		for (int i = 0; i < _slots.Count; i++)
		{
			// Destroyed slots also compare equal to null and are skipped, since nothing here
			// removes entries.
			if (_slots[i] != null)
			{
				_slots[i].gameObject.SetActive(display);
			}
		}
	}

	public void EnableCharacterSlotPickingMode(CharacterEntity character)
	{
		_SlotPickingCharacter = character;
		if (_SlotPickingMode)
		{
			_worldCamMaskBckp = Logic.Get(false).WorldCamAsUICam.eventReceiverMask.value;
			// If the two layer constants were 8 and 9, the mask would be 256 | 512 = 768.
			Logic.Get(false).WorldCamAsUICam.eventReceiverMask.value = (1 << Constants.__LAYER_CAMP_SLOTS) | (1 << Constants.__LAYER_CAMP_BG);
		}
		else if (_worldCamMaskBckp != -1)
		{
			Logic.Get(false).WorldCamAsUICam.eventReceiverMask.value = _worldCamMaskBckp;
		}

		_OnSlotPickingModeChanged.Invoke(_SlotPickingMode);
		_OnSlotPickingCharacterChanged.Invoke(_SlotPickingCharacter);
		DisplayAllSlots(_SlotPickingMode);
	}
	public BoolEvent _OnSlotPickingModeChanged
	{
		get
		{
			// Created on first use, so the Invoke calls above never meet a null event.
			if (_onSlotPickingModeChanged == null) { _onSlotPickingModeChanged = new BoolEvent(); }
			return _onSlotPickingModeChanged;
		}
	}
	public CharacterEntityEvent _OnSlotPickingCharacterChanged
	{
		get
		{
			if (_onSlotPickingCharacterChanged == null) { _onSlotPickingCharacterChanged = new CharacterEntityEvent(); }
			return _onSlotPickingCharacterChanged;
		}
	}

	public void DisableCharacterSlotPickingMode()
	{
		if (!_SlotPickingMode)
		{
			return;
		}

		_SlotPickingCharacter.StopDraggingNoMatterHow();
	}

	public bool _SlotPickingMode	{ get { return _SlotPickingCharacter != null; } }
	#endregion
	
	



	#region Debugging
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#endregion
}

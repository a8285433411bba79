/*
 * Shows the player's inventory as a grid of item slots, plus a detail panel for the selected item,
 * in one of two modes: inventory mode when no target character is set, and use-item mode when one
 * is. SetContent sets the mode, fills the titles and character panel, and starts the slot refresh.
 * RefreshDisplayedItems then hides slots the filter rejects, places separators and picks a
 * selection. Assigning SelectedItemSlot fills the detail panel and, in use-item mode, the gauges,
 * skill, traits and OK button. Slots are rebuilt on each display, while a filter change only
 * toggles which existing slots are active.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InventoryPopup : CampEntityBasicPopup {
	[System.Serializable]
	public class UseItemPopupDebug {
		/// <summary>
		/// DBG_ChangeFilter turns All into no filter; any other value becomes a tag string through
		/// ToString.
		/// </summary>
		public enum E_ItemFilter : int { All, Material, Food, Quest, Healing, Skills, Fight }

		/// <summary>
		/// When true, showing and hiding the popup keep the existing slots instead of destroying
		/// and recreating them, but RefreshDisplayedItems still runs on display.
		/// </summary>
		public bool DontRegenerateContent = false;
		public E_ItemFilter ItemsFilter = E_ItemFilter.All;
		/// <summary>
		/// Scales the distance ScrollToItemSlot moves; at 1 the scroll view moves by exactly the
		/// slot's overflow past the panel edge.
		/// </summary>
		public float mult = 1.0f;
	}

	[Header("SUBCLASS: InventoryPopup", order = -1)]
	[Header("Items display")]
	[SerializeField] protected GameObject _itemSlotRefGO = null;
	[SerializeField] protected UIGrid _itemsGrid = null;
	[SerializeField] protected UIScrollView _itemsScrollView = null;
	[SerializeField] protected GameObject _itemsEmptyContainerGO = null;
	[SerializeField] protected UIGrid _itemsFilterBtnsGrid = null;
	[SerializeField] protected UIToggle _defaultItemsFilterBtnToggle = null;
	[Header("Selected item")]
	[SerializeField] protected UILabel _selectedItemNameLbl = null;
	[SerializeField] protected UILabel _selectedItemTypeLbl = null;
	[SerializeField] protected UIScrollView _selectedItemDescScrollView = null;
	[SerializeField] protected UILabel _selectedItemDescLbl = null;
	[SerializeField] protected UIScrollView _selectedItemEffectsScrollView = null;
	[SerializeField] protected UILabel _selectedItemEffectsLbl = null;
	[SerializeField] protected GameObject _selectedItemNoEffectsContainer = null;
	[SerializeField] protected UISprite _selectedItemSprite = null;
	[SerializeField] protected UIButton _flagToQuickBarBtn = null;
	[Header("Target character info")]
	[SerializeField] protected GameObject[] _displayOnlyInUseItemMode = null;
	/// <summary>
	/// SetContent gives these the opposite state to the use-item objects; null entries are skipped.
	/// </summary>
	[SerializeField] protected GameObject[] _displayOnlyInInventoryMode = null;
	[SerializeField] protected UI2DSprite _portrait2DSprite = null;
	[SerializeField] protected UILabel _charNameLbl = null;
	[SerializeField] protected UILabel _charTitleLbl = null;
	[SerializeField] protected GameObject _characterGaugesContainerGO = null;
	[SerializeField] protected GameObject _characterSkillContainerGO = null;
	[SerializeField] protected GameObject _characterTraitsContainerGO = null;
	[SerializeField] protected GameObject _characterTraitsEmptyContainerGO = null;
	[SerializeField] protected TraitDisplay _traitDisplayPrefab = null;
	[Header("Trait added/removed/healed DLE")]
	[SerializeField] protected GameObject _characterTraitsDlesContainer = null;
	[SerializeField] protected TraitDisplay _characterTraitDisplayRef = null;
	[SerializeField] protected HealTraitDisplay _characterTraitHealDisplayRef = null;
	[Header("Misc refs")]
	[SerializeField] protected UILabel _titleLbl = null;
	[SerializeField] protected UILabel _subtitleLbl = null;
	[SerializeField] protected UIButton _okButton = null;
	[SerializeField] protected ItemsQuickView _itemsQuickView = null;
	[Space(10f)]
	public UseItemPopupDebug DbgDataUseItemPopup;

	/// <summary>
	/// Lets the first assignment to SelectedItemSlot run in full, even when it assigns the slot
	/// that is already stored.
	/// </summary>
	protected bool _firstInit = true;
	protected ItemSlot _selectedItemSlot;
	protected CharacterEntity _targetCharacter = null;
	protected CharacterStateGauge[] _characterStateGauges = null;
	protected CharacterSkillDisplay _characterSkillDisplay = null;
	protected UIScrollView _characterTraitsScrollView = null;
	protected UIGrid _characterTraitsGrid = null;
	protected TraitDisplay _characterTraitDisplayLatestInstance = null;
	protected HealTraitDisplay _characterTraitHealDisplayLatestInstance = null;
	/// <summary>
	/// Null means no tag filtering; otherwise an item passes only if it carries at least one of
	/// these tags. RemoveFilters edits this list in place, so the list given to SetFilters is
	/// itself changed.
	/// </summary>
	protected List<string> _filter = null;
	protected UIToggle _flagToQuickBarBtnToggle = null;

	/// <summary>
	/// These tags are removed from the current filter when the popup enters use-item mode.
	/// </summary>
	private static readonly List<string> _filtersToRemoveOnSwitchToUseItemMode = new List<string>() { "Material", "Food", "Quest" };

	// --- Init
	protected override void Awake() {
		base.Awake();

		if (_characterGaugesContainerGO != null) {
			_characterStateGauges = _characterGaugesContainerGO.GetComponentsInChildren<CharacterStateGauge>();
		}

		if (_characterSkillContainerGO != null) {
			_characterSkillDisplay = _characterSkillContainerGO.GetComponentInChildren<CharacterSkillDisplay>();
		}

		if (_characterTraitsContainerGO) {
			_characterTraitsScrollView = _characterTraitsContainerGO.GetComponentInChildren<UIScrollView>();
			_characterTraitsGrid = _characterTraitsContainerGO.GetComponentInChildren<UIGrid>();
		}

		// If the quick bar button is inactive at Awake, the reference is dropped, and every later
		// quick bar step checks for null and skips itself.
		if (_flagToQuickBarBtn != null) {
			if (!_flagToQuickBarBtn.gameObject.activeSelf) {
				_flagToQuickBarBtn = null;
			} else {
				_flagToQuickBarBtnToggle = _flagToQuickBarBtn.GetComponent<UIToggle>();
			}
		}
	}

	// --- Popup handling

	public override void OnPopupDisplay() {
		base.OnPopupDisplay();

		// Clears and rebuilds the slots on every display, unless the debug flag says not to, then
		// reapplies the filter and selection.
		RegenerateContent();
	}

	public override void OnPopupHidden() {
		base.OnPopupHidden();

		// With the debug flag set, the slots survive the hide, so the next display only refreshes
		// them.
		if (DbgDataUseItemPopup.DontRegenerateContent == false) {
			ClearItemsContent();
		}

		CleanPortraitTexture();
		ClearTraitsDisplay();

		// Clearing the filter and target means the next SetContent starts from inventory mode with
		// no filter, so the default filter button is switched on again.
		_filter = null;
		_targetCharacter = null;
	}

	public void DisplayInInventoryMode() {
		Display(null);
	}
	/// <summary>
	/// Content is set with a forced slot refresh before the popup is shown.
	/// </summary>
	public void Display(CharacterEntity targetCharacter) {
		SetContent(targetCharacter, true);
		Display();
	}

	public void SetContent(CharacterEntity targetCharacter, bool forceDisplayedItemsRefresh = false) {
		// The mode comes only from whether _targetCharacter is null, so it is read once before and
		// once after the assignment to detect a switch.
		bool inUseItemModeBefore = _IsInUseItemMode;

		bool targetCharacterChanged = targetCharacter != _targetCharacter;

		_targetCharacter = targetCharacter;

		bool inUseItemModeNow = _IsInUseItemMode;

		bool modeChanged = inUseItemModeBefore != inUseItemModeNow;

		// The game flag mirrors the current mode; if the flag does not exist, the step is skipped.
		GameFlag gfUseItemMode = TPSingleton<GameFlags>.Get().GetFlag("MISC_Inventory_UseItemMode");
		if (gfUseItemMode != null) {
			gfUseItemMode.value = _IsInUseItemMode;
		}

		// The portrait texture is unloaded only when the character or the mode changes, so calling
		// again with the same character keeps the loaded portrait.
		if (targetCharacterChanged || modeChanged) {
			CleanPortraitTexture();
		}

		// In this branch _targetCharacter is non-null by the definition of the mode, so its fields
		// can be read without checks.
		if (inUseItemModeNow) {
			_portrait2DSprite.sprite2D = _targetCharacter._Infos._PortraitBig;

			_titleLbl.text = Localization.Get("UsableItemsInventory");
			_subtitleLbl.text = Localization.Format("WillUseItem", _targetCharacter._Name);

			if (_charNameLbl != null) {
				_charNameLbl.text = $"[b]{_targetCharacter._Name}[/b]";
			}
			if (_charTitleLbl != null) {
				_charTitleLbl.text = _targetCharacter._Title;
			}

			RefreshStateGaugesTarget();
			RefreshSkillDisplayTarget();
			RefreshTraitsDisplay();
		} else {
			_titleLbl.text = Localization.Get("Inventory");
			_subtitleLbl.text = Localization.Get("InventoryHeaderDesc");
		}

		// Mode-only objects are reapplied whenever the popup is in inventory mode or the mode has
		// just switched; moving between characters within use-item mode leaves them as they are.
		if (inUseItemModeNow == false || modeChanged == true) {
			if (_displayOnlyInUseItemMode != null) {
				foreach (GameObject go in _displayOnlyInUseItemMode) {
					if (go == null) {
						continue;
					}
					go.SetActive(inUseItemModeNow);
				}
			}
			if (_displayOnlyInInventoryMode != null) {
				foreach (GameObject go in _displayOnlyInInventoryMode) {
					if (go == null) {
						continue;
					}
					go.SetActive(inUseItemModeNow == false);
				}
			}

			if (_itemsFilterBtnsGrid != null) {
				_itemsFilterBtnsGrid.Reposition();
			}
		}

		// When entering use-item mode, Material, Food and Quest are stripped without a refresh,
		// since modeChanged makes the refresh below run anyway. For example, a filter of {Food}
		// becomes empty and then null, and the default button is switched on.
		if (modeChanged == true && inUseItemModeNow == true) {
			RemoveFilters(_filtersToRemoveOnSwitchToUseItemMode, true);
		}

		// With no filter active, the default filter button is switched on so the buttons match the
		// unfiltered list.
		if (_filter == null && _defaultItemsFilterBtnToggle != null) {
			_defaultItemsFilterBtnToggle.Set(true, false);
		}

		// The refresh keeps the previous selection when the new filter and mode still show it.
		if (modeChanged == true || forceDisplayedItemsRefresh == true) {
			RefreshDisplayedItems(true);
		}
	}

	/// <summary>
	/// OK is enabled only when a slot is selected and the inventory still holds more than zero of
	/// its item; the MISC_CanUseItem flag copies that state.
	/// </summary>
	private void UpdateOkButton() {
		if (_selectedItemSlot != null) {
			_okButton.isEnabled = TPSingleton<Inventory>.Get().GetItemQuantity(_selectedItemSlot.AssignedItemId) > 0;
		} else {
			_okButton.isEnabled = false;
		}

		GameFlag gfCanUseItem = TPSingleton<GameFlags>.Get().GetFlag("MISC_CanUseItem");
		if (gfCanUseItem != null) {
			gfCanUseItem.value = _okButton.isEnabled;
		}
	}

	/// <summary>
	/// The popup is in use-item mode exactly when a target character is set.
	/// </summary>
	public bool _IsInUseItemMode {
		get { return _targetCharacter != null; }
	}

	/// <summary>
	/// Waits for the hide to finish before opening the character sheet, which is located by the
	/// target's object name.
	/// </summary>
	protected IEnumerator HideAndOpenCharSheetPopup(CharacterEntity target) {
		Hide();
		yield return WaitForClosure();
		TPSingleton<Logic>.Get().PopupsRef.CharacterSheetPopup.Display(target.name);
	}

	/// <summary>
	/// Unloads the texture behind the current portrait sprite; the sprite reference itself is kept
	/// until a new portrait is assigned.
	/// </summary>
	private void CleanPortraitTexture() {
		if (_portrait2DSprite.sprite2D != null) {
			Resources.UnloadAsset(_portrait2DSprite.sprite2D.texture);
		}
	}

	/// <summary>
	/// The selection is cleared first, so the selected slot is deselected and the detail panel
	/// emptied before its object is destroyed. The loop relies on NGUITools.Destroy removing child
	/// 0 from the grid at once; otherwise childCount would never drop.
	/// </summary>
	protected void ClearItemsContent() {
		SelectedItemSlot = null;
		while (_itemsGrid.transform.childCount > 0) {
			_itemsGrid.transform.GetChild(0).gameObject.SetActive(false);
			NGUITools.Destroy(_itemsGrid.transform.GetChild(0).gameObject);
		}
	}
	/// <summary>
	/// Creates one slot per inventory entry, whatever the filter, and tells each slot to report
	/// selection to this popup. It returns the first slot whose item id matches findSlotForItemId
	/// and passes the current filter, or null.
	/// </summary>
	protected ItemSlot GenerateItemsContent(string findSlotForItemId = null) {
		ItemSlot found = null;

		GameObject go;
		ItemSlot slot;
		DataInventoryEntry entry;
		DataItem item;
		for (int i = 0 ; i < TPSingleton<Inventory>.Get()._Entries.Count ; ++i) {
			entry = TPSingleton<Inventory>.Get()._Entries[i];
			item = DataLookup.GetItem(entry.ItemId);
			
			go = NGUITools.AddChild(_itemsGrid.gameObject, _itemSlotRefGO);

			slot = go.GetComponent<ItemSlot>();

			slot.AssignedItemId = entry.ItemId;
			slot.OnSelectedMessageTarget = this.gameObject;

			if (found == null && findSlotForItemId != null && slot.AssignedItemId == findSlotForItemId && ItemShouldBeDisplayed(item)) {
				found = slot;
			}
		}

		return found;
	}
	public void RegenerateContent() {
		if (DbgDataUseItemPopup.DontRegenerateContent == false) {
			ClearItemsContent();
			GenerateItemsContent();
		}

		RefreshDisplayedItems();
	}
	
	/// <summary>
	/// Activates or deactivates each slot by the current mode and filter, then sets separators,
	/// selection, grid layout, scroll position and the empty-list placeholder, in that order.
	/// </summary>
	protected void RefreshDisplayedItems(bool keepSelectedItemIfPossible = false) {
		// Passing true includes inactive slots, so slots hidden by an earlier filter can be shown
		// again.
		ItemSlot[] slots = _itemsGrid.GetComponentsInChildren<ItemSlot>(true);
		ItemSlot prevItemSlot = SelectedItemSlot;

		List<ItemSlot> displayedSlots = new List<ItemSlot>();
		DataItem item;
		for (int i = 0 ; i < slots.Length ; ++i) {
			if (slots[i] == null) {
				continue;
			}

			// A slot whose item lookup returns null keeps its current active state and is not
			// counted as displayed.
			item = DataLookup.GetItem(slots[i].AssignedItemId);
			if (item != null) {
				slots[i].gameObject.SetActive(ItemShouldBeDisplayed(item));
				if (slots[i].gameObject.activeSelf == true) {
					displayedSlots.Add(slots[i]);
				}
			}
		}

		// Slots in the final, possibly partial, line get no separator. With maxPerLine 4 and 10
		// shown, lastLineCount is 2 and the cutoff is 7, so indices 8 and 9 have none. With 8
		// shown, the remainder 0 becomes 4 and the cutoff is 3.
		int lastLineCount = displayedSlots.Count % _itemsGrid.maxPerLine;
		if (lastLineCount == 0) {
			lastLineCount = _itemsGrid.maxPerLine;
		}
		int separatorCutoff = (displayedSlots.Count - 1) - lastLineCount;
		for (int i = 0 ; i < displayedSlots.Count ; ++i) {
			displayedSlots[i].DisplayVerticalSeparator(i <= separatorCutoff);
		}

		if (keepSelectedItemIfPossible && prevItemSlot != null) {
			item = DataLookup.GetItem(prevItemSlot.AssignedItemId);
		} else {
			item = null;
		}

		// Falls back to the first visible slot unless the caller asked to keep the selection and
		// the old item still passes the current mode and filter.
		if (keepSelectedItemIfPossible == false || item == null || ItemShouldBeDisplayed(item) == false) {
			SelectFirstItem();
		} else if (keepSelectedItemIfPossible && prevItemSlot != null) {
			// Clearing the selection first empties the panel and deselects the old slot, so the
			// Select call that follows starts from no selection rather than matching the current
			// one.
			SelectedItemSlot = null;
			prevItemSlot.Select();
		}

		// The grid is laid out and the scroll view reset before scrolling, so the selected slot's
		// world position is final when the offset is measured.
		_itemsGrid.Reposition();
		_itemsScrollView.ResetPosition();
		ScrollToItemSlot(SelectedItemSlot);

		if (_itemsEmptyContainerGO != null) {
			_itemsEmptyContainerGO.SetActive(displayedSlots.Count == 0);
		}
	}

	protected void SelectFirstItem() {
		SelectedItemSlot = null;

		// Takes child 0 of the grid, which counts only its active children, so a slot hidden by
		// filtering is never the one selected.
		Transform t = _itemsGrid.GetChild(0);
		// With no active children there is nothing to select, and the selection stays null.
		if (t != null) {
			t.GetComponent<ItemSlot>().Select();
		}
	}

	protected void ScrollToItemSlot(ItemSlot slot) {
		if (slot != null) {
			// worldCorners[3] is the panel's bottom-right corner. The slot's right edge is its
			// centre plus half a scaled cell width. For example, with the panel edge at 10, the
			// centre at 9.5 and a half width of 1, the offset is -0.5 and the view moves left by
			// 0.5 times mult.
			float offset = _itemsScrollView.panel.worldCorners[3].x - (slot.transform.position.x + _itemsGrid.transform.lossyScale.x * _itemsGrid.cellWidth * 0.5f);
			if (offset < 0) {
				_itemsScrollView.MoveAbsolute(DbgDataUseItemPopup.mult * offset * Vector3.right);
			} else {
				// The right edge is inside, so the left side is checked: worldCorners[0] is the
				// bottom-left corner, and a positive offset means the slot's left edge sticks out
				// past it.
				offset = _itemsScrollView.panel.worldCorners[0].x - (slot.transform.position.x - _itemsGrid.transform.lossyScale.x * _itemsGrid.cellWidth * 0.5f);
				if (offset > 0) {
					_itemsScrollView.MoveAbsolute(DbgDataUseItemPopup.mult * offset * Vector3.right);
				}
			}
		}
	}

	public ItemSlot SelectedItemSlot {
		get { return _selectedItemSlot; }
		set {
			// Reassigning the same slot does nothing after the first assignment. Null is always
			// processed, and a different slot is accepted without deselecting the old one here.
			if (value != null && value == _selectedItemSlot && !_firstInit) { return; }
			if (_firstInit) { _firstInit = false; }
			if (value == null && _selectedItemSlot != null) {
				_selectedItemSlot.Select(false);
			}

			_selectedItemSlot = value;

			if (_selectedItemSlot == null) {
				_selectedItemNameLbl.text = string.Empty;
				_selectedItemTypeLbl.text = string.Empty;
				_selectedItemDescLbl.text = string.Empty;
				_selectedItemEffectsLbl.text = string.Empty;
				_selectedItemSprite.enabled = false;

				if (_flagToQuickBarBtn != null) {
					_flagToQuickBarBtn.gameObject.SetActive(false);
				}
				if (_selectedItemNoEffectsContainer != null) {
					_selectedItemNoEffectsContainer.SetActive(false);
				}
			} else {
				// The item lookup is used without a null check, so every selected slot must map to
				// a known item.
				DataItem dataItem = DataLookup.GetItem(_selectedItemSlot.AssignedItemId);
				_selectedItemNameLbl.text = dataItem._Name;
				_selectedItemTypeLbl.text = dataItem._DisplayType;
				_selectedItemDescLbl.text = dataItem._Description;
				_selectedItemEffectsLbl.text = dataItem._Effects;
				_selectedItemSprite.spriteName = dataItem._SpriteName;
				_selectedItemSprite.enabled = true;

				if (_flagToQuickBarBtn != null) {
					_flagToQuickBarBtn.gameObject.SetActive(true);
					bool inViewList = _itemsQuickView.Contains(_selectedItemSlot.AssignedItemId);
					if (_flagToQuickBarBtnToggle != null) {
						_flagToQuickBarBtnToggle.Set(inViewList, false);
					}
					// The quick bar button stays usable when the item is already listed, so it can
					// be removed, or when the quick view still has room.
					_flagToQuickBarBtn.isEnabled = inViewList || _itemsQuickView._IsFull == false;
				}

				if (_selectedItemNoEffectsContainer != null) {
					_selectedItemNoEffectsContainer.SetActive(string.IsNullOrEmpty(dataItem._Effects));
				}
			}

			_selectedItemDescScrollView.ResetPosition();
			_selectedItemEffectsScrollView.ResetPosition();

			// Effects are pinned to the top when they overflow vertically and centred otherwise.
			// The view is reset again so the new pivot takes effect.
			_selectedItemEffectsScrollView.contentPivot = _selectedItemEffectsScrollView.shouldMoveVertically ? UIWidget.Pivot.Top : UIWidget.Pivot.Center;
			_selectedItemEffectsScrollView.ResetPosition();

			// Only use-item mode shows the item's effect on the character and the OK button, so
			// they are refreshed only then.
			if (_IsInUseItemMode) {
				RefreshStateGaugesImpact();
				RefreshSkillDisplayImpact();
				RefreshTraitsDisplay();
				UpdateOkButton();
			}
		}
	}

	protected bool ItemShouldBeDisplayed(DataItem item) {
		// Use-item mode shows only Usable items; inventory mode shows every type except Error. The
		// tag filter applies in both modes.
		bool typeOk = _IsInUseItemMode ? item._Type == E_ItemType.Usable : item._Type != E_ItemType.Error;
		return typeOk && (_filter == null || item.IsTaggedByAny(_filter));
	}

	public void SetFilter(string tagToDisplay) {
		// A null or empty tag clears the filter instead of filtering on an empty string.
		SetFilters(string.IsNullOrEmpty(tagToDisplay) ? null : new List<string>(1) { tagToDisplay });
	}
	/// <summary>
	/// Stores the caller's list itself and forces a slot refresh that keeps the selection where
	/// possible.
	/// </summary>
	public void SetFilters(List<string> tagsToDisplay) {
		_filter = tagsToDisplay;
		SetContent(_targetCharacter, true);
	}
	protected void RemoveFilter(string tag, bool dontUpdateDisplayedItems = false) {
		if (string.IsNullOrEmpty(tag)) {
			return;
		}
		RemoveFilters(new List<string>(1) { tag }, dontUpdateDisplayedItems);
	}
	/// <summary>
	/// allTagsRemoved stays true only when none of the given tags were in the filter; in that case
	/// nothing is refreshed.
	/// </summary>
	protected void RemoveFilters(List<string> tags, bool dontUpdateDisplayedItems = false) {
		if (_filter == null) {
			return;
		}

		bool allTagsRemoved = true;
		for (int i = 0 ; i < tags.Count ; ++i) {
			if (_filter.Remove(tags[i])) {
				allTagsRemoved = false;
			}
		}

		// An emptied list is replaced by null so that it means no filtering.
		if (_filter.Count == 0) {
			_filter = null;
		}

		if (dontUpdateDisplayedItems == false && allTagsRemoved == false) {
			SetContent(_targetCharacter, true);
		}
	}

	/// <summary>
	/// Outside use-item mode the gauges are hidden; otherwise each gauge tracks the target, and
	/// whether they show is decided later by RefreshStateGaugesImpact.
	/// </summary>
	private void RefreshStateGaugesTarget() {
		if (_targetCharacter == null) {
			if (_characterGaugesContainerGO != null) {
				_characterGaugesContainerGO.SetActive(false);
			}
			return;
		}

		foreach (CharacterStateGauge gauge in _characterStateGauges) {
			if (gauge == null) {
				continue;
			}
			gauge.TargetCharacter = _targetCharacter;
		}
	}
	/// <summary>
	/// The gauges are shown only when the selected item's effect list modifies at least one state.
	/// Each gauge whose StateId is in that list is marked Gain, and the rest are marked None.
	/// </summary>
	private void RefreshStateGaugesImpact() {
		DataUsableItemEffectList effectsListRef = (SelectedItemSlot == null) ? null : DataLookup.GetEffectsList(DataLookup.GetItemEffectsListId(SelectedItemSlot.AssignedItemId));
		List<string> associatedStatesIds = null;
		if (effectsListRef != null) {
			associatedStatesIds = effectsListRef.GetAssociatedModifiedStatesIds();
		}

		if (associatedStatesIds == null || associatedStatesIds.Count == 0) {
			if (_characterGaugesContainerGO != null) {
				_characterGaugesContainerGO.SetActive(false);
			}
		} else {
			if (_characterGaugesContainerGO != null) {
				_characterGaugesContainerGO.SetActive(true);
			}

			foreach (CharacterStateGauge gauge in _characterStateGauges) {
				if (gauge == null) {
					continue;
				}
				gauge.Impact = associatedStatesIds.Contains(gauge.StateId) ? E_StateImpact.Gain : E_StateImpact.None;
			}
		}
	}

	private void RefreshSkillDisplayTarget() {
		if (_targetCharacter == null) {
			if (_characterSkillContainerGO != null) {
				_characterSkillContainerGO.SetActive(false);
			}
			return;
		} else {
			if (_characterSkillDisplay != null) {
				_characterSkillDisplay.TargetCharacter = _targetCharacter;
			}
		}
	}
	/// <summary>
	/// The skill panel is shown only when the effect list modifies exactly one skill, and it
	/// displays the target's data for that skill; zero or several skills hide it.
	/// </summary>
	private void RefreshSkillDisplayImpact() {
		DataUsableItemEffectList effectsListRef = (SelectedItemSlot == null) ? null : DataLookup.GetEffectsList(DataLookup.GetItemEffectsListId(SelectedItemSlot.AssignedItemId));
		List<string> associatedSkillsIds = null;
		if (effectsListRef != null) {
			associatedSkillsIds = effectsListRef.GetAssociatedModifiedSkillsIds();
		}

		if (associatedSkillsIds == null || associatedSkillsIds.Count != 1) {
			if (_characterSkillContainerGO != null && _characterSkillContainerGO.activeSelf == true) {
				_characterSkillContainerGO.SetActive(false);
			}
		} else {
			if (_characterSkillDisplay != null) {
				_characterSkillDisplay.AssociatedSkill = _targetCharacter.GetDataSkill(associatedSkillsIds[0]);
			}
			if (_characterSkillContainerGO != null && _characterSkillContainerGO.activeSelf == false) {
				_characterSkillContainerGO.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Rebuilds the trait list from scratch. It shows the target's traits whose types the selected
	/// item affects, and hides the container when there is no target or no affected type.
	/// </summary>
	private void RefreshTraitsDisplay() {
		ClearTraitsDisplay();

		if (_characterTraitsScrollView != null) {
			_characterTraitsScrollView.ResetPosition();
		}

		if (_targetCharacter == null) {
			if (_characterTraitsContainerGO != null) {
				_characterTraitsContainerGO.SetActive(false);
			}
			return;
		}

		DataUsableItemEffectList effectsListRef = (SelectedItemSlot == null) ? null : DataLookup.GetEffectsList(DataLookup.GetItemEffectsListId(SelectedItemSlot.AssignedItemId));
		List<E_TraitType> associatedTraitsTypes = null;
		if (effectsListRef != null) {
			associatedTraitsTypes = effectsListRef.GetAffectedTraitsTypes();
		}

		if (associatedTraitsTypes == null || associatedTraitsTypes.Count == 0) {
			if (_characterTraitsContainerGO != null) {
				_characterTraitsContainerGO.SetActive(false);
			}
			return;
		} else {
			if (_characterTraitsContainerGO != null) {
				_characterTraitsContainerGO.SetActive(true);
			}
		}

		// A type listed twice in the effects list adds its traits twice. A null list for a type
		// adds nothing.
		List<CharacterTrait> displayedTraits = null;
		if (associatedTraitsTypes != null && associatedTraitsTypes.Count > 0) {
			displayedTraits = new List<CharacterTrait>();

			List<CharacterTrait> traits;
			foreach (E_TraitType type in associatedTraitsTypes) {
				traits = _targetCharacter.GetTraitsByType(type);
				if (_targetCharacter.GetTraitsByType(type) != null) {
					displayedTraits.AddRange(traits);
				}
			}
		}

		// The container stays visible with its empty placeholder when the item affects trait types
		// the character has none of.
		if (displayedTraits == null || displayedTraits.Count == 0) {
			if (_characterTraitsEmptyContainerGO != null) {
				_characterTraitsEmptyContainerGO.SetActive(true);
			}
			return;
		}

		if (_characterTraitsEmptyContainerGO != null) {
			_characterTraitsEmptyContainerGO.SetActive(false);
		}

		TraitDisplay traitDisplayInstance;
		foreach (CharacterTrait trait in displayedTraits) {
			if (trait == null) {
				continue;
			}
			traitDisplayInstance = NGUITools.AddChild(_characterTraitsGrid.gameObject, _traitDisplayPrefab.gameObject).GetComponent<TraitDisplay>();
			traitDisplayInstance.Trait = trait;
			traitDisplayInstance.gameObject.SetActive(true);
		}

		if (_characterTraitsGrid != null) {
			_characterTraitsGrid.Reposition();
		}

		if (_characterTraitsScrollView != null) {
			_characterTraitsScrollView.ResetPosition();
		}
	}
	/// <summary>
	/// Destroys every trait entry in the grid; it has the same immediate-detach dependence as
	/// ClearItemsContent.
	/// </summary>
	protected void ClearTraitsDisplay() {
		if (_characterTraitsGrid == null) {
			return;
		}

		Transform t = _characterTraitsGrid.transform;
		while (t.childCount > 0) {
			t.transform.GetChild(0).gameObject.SetActive(false);
			NGUITools.Destroy(t.GetChild(0).gameObject);
		}
	}
	/// <summary>
	/// Reads the container's own active flag, which RefreshTraitsDisplay sets, and assumes the
	/// container is assigned.
	/// </summary>
	public bool _DisplayingTraits {
		get { return _characterTraitsContainerGO.activeSelf; }
	}

	/// <summary>
	/// Only one add/remove animation runs at a time: the previous one is finished instantly and
	/// hidden before a new instance starts in the DLE container.
	/// </summary>
	protected void ShowAnimTraitDisplay(CharacterTrait trait, bool traitAdded) {
		if (_characterTraitDisplayLatestInstance != null) {
			_characterTraitDisplayLatestInstance.FinishInstantly();
			_characterTraitDisplayLatestInstance.gameObject.SetActive(false);
		}

		_characterTraitDisplayLatestInstance = NGUITools.AddChild(_characterTraitsDlesContainer, _characterTraitDisplayRef.gameObject).GetComponent<TraitDisplay>();
		_characterTraitDisplayLatestInstance.Trait = trait;
		_characterTraitDisplayLatestInstance.gameObject.SetActive(true);
		StartCoroutine(_characterTraitDisplayLatestInstance.AnimateTraitDisplay(traitAdded));
	}
	/// <summary>
	/// Follows the same one-at-a-time rule as ShowAnimTraitDisplay, using the heal animation
	/// prefab.
	/// </summary>
	protected void ShowAnimTraitHealedDisplay(CharacterTrait trait) {
		if (_characterTraitHealDisplayLatestInstance != null) {
			_characterTraitHealDisplayLatestInstance.FinishInstantly();
			_characterTraitHealDisplayLatestInstance.gameObject.SetActive(false);
		}

		_characterTraitHealDisplayLatestInstance = NGUITools.AddChild(_characterTraitsDlesContainer, _characterTraitHealDisplayRef.gameObject).GetComponent<HealTraitDisplay>();
		_characterTraitHealDisplayLatestInstance.gameObject.SetActive(true);
		StartCoroutine(_characterTraitHealDisplayLatestInstance.AnimateHealTraitDisplay(trait));
	}

	/// <summary>
	/// The animation runs even for a null trait, but the trait list is rebuilt only for a real one.
	/// </summary>
	public void OnTraitAdded(CharacterTrait trait) {
		ShowAnimTraitDisplay(trait, true);
		if (trait != null) {
			RefreshTraitsDisplay();
		}
	}
	/// <summary>
	/// A heal-caused removal plays the heal animation, and any other removal plays the removal
	/// animation.
	/// </summary>
	public void OnTraitRemoved(CharacterTrait trait, bool isDueToHeal) {
		if (_extendedDebug.Logs && trait != null) {
			TPDebug.Log("Trait removed by an Item", this);
		}

		if (isDueToHeal == false) {
			ShowAnimTraitDisplay(trait, false);
		} else {
			ShowAnimTraitHealedDisplay(trait);
		}

		if (trait != null) {
			RefreshTraitsDisplay();
		}
	}

	// --- Inputs handling

	public void OnSwitchToUseItemModeBtnClicked() {
		// Enters use-item mode targeting the first character in the manager's list.
		SetContent(TPSingleton<CharactersManager>.Get()._Characters[0]);
	}
	public void OnSwitchToInventoryModeBtnClicked() {
		SetContent(null);
	}

	public void ItemSlotSelected(ItemSlot slot) {
		SelectedItemSlot = slot;
	}

	public void OnFlagToQuickBarBtnClicked() {
		if (SelectedItemSlot == null) {
			return;
		}

		if (_itemsQuickView != null) {
			_itemsQuickView.ToggleEntry(SelectedItemSlot.AssignedItemId);
		}
	}

	/// <summary>
	/// Uses the item on the target, then rechecks OK because the quantity may have dropped to zero.
	/// </summary>
	public void OnClickOK() {
		CActionEffect.UseItem(_targetCharacter, SelectedItemSlot.AssignedItemId);
		UpdateOkButton();
	}

	/// <summary>
	/// Moves to the previous living character; a null result or the same character leaves the popup
	/// unchanged.
	/// </summary>
	public void OnPreviousCharacterButtonClicked() {
		CharacterEntity prevChar = TPSingleton<CharactersManager>.Get().GetPreviousLivingCharacter(_targetCharacter);
		if (prevChar != null && prevChar != _targetCharacter) {
			SetContent(prevChar);
		}
	}
	/// <summary>
	/// Moves to the next living character under the same rule as the previous button.
	/// </summary>
	public void OnNextCharacterButtonClicked() {
		CharacterEntity nextChar = TPSingleton<CharactersManager>.Get().GetNextLivingCharacter(_targetCharacter);
		if (nextChar != null && nextChar != _targetCharacter) {
			SetContent(nextChar);
		}
	}
	public void OnCharSheetBtnClicked() {
		StartCoroutine(HideAndOpenCharSheetPopup(_targetCharacter));
	}

	protected void OnFlagToQuickBarBtnTooltip(bool show) {
		// The tooltip text is chosen from the inverse of the toggle's current state.
		string tooltip = _itemsQuickView.GetFlagToQuickViewBtnTooltip(!_flagToQuickBarBtnToggle.value);
		if (show) {
			UITooltip.Show(tooltip);
		} else {
			UITooltip.Hide();
		}
	}

	// --- Debug
	protected override void DebugInputs() {
		base.DebugInputs();

		// Pressing L reruns the scroll to the selected slot, for checking the mult setting.
		if (Input.GetKeyDown(KeyCode.L)) {
			ScrollToItemSlot(SelectedItemSlot);
		}
	}

	[ContextMenu("Set Filter")]
	public void DBG_ChangeFilter() {
		// Applies the inspector's debug filter through the same path as the filter buttons.
		SetFilter(DbgDataUseItemPopup.ItemsFilter == UseItemPopupDebug.E_ItemFilter.All ? null : DbgDataUseItemPopup.ItemsFilter.ToString());
	}
}

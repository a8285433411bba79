/*
 * Manages a capped bar of quick-access item entries that can be shown, hidden and filled. Entries
 * are ItemStock children spawned from a prefab under a grid. RefreshContent re-reads them from the
 * grid's active children, so the _entries array is only current after it runs. Opening or closing
 * by the player is remembered and written to PlayerPrefs. Time-advance events from DayManager
 * either close the bar or restore that remembered state. The item IDs can be saved in grid order
 * and loaded back.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

public class ItemsQuickView : TPBehavior
{
	#region Debug
	[Serializable]
	public class ItemsQuickViewDebug
	{
		public string ItemId;
	}
	#endregion
	
	#region Variables
	[Header("Data")]
	[SerializeField] protected int _maxEntries = 10;
	
	[Header("UI Refs")]
	[SerializeField] protected TPAnimatedDisplay _animatedDisplay;
	[SerializeField] protected UIGrid _grid;
	[SerializeField] protected UIButton _toggleBtn;
	[SerializeField] protected GameObject _entriesEmptyContainerGO;
	
	[Header("Sound")]
	[SerializeField] protected UIPlaySound _openSfx;
	[SerializeField] protected UIPlaySound _closeSfx;
	#endregion
	
	#region Properties
	private bool _playerLeftItOpen = false;
	private bool _alwaysReopenIfLeftOpenByPlayer = true;
	
	private ItemStock[] _entries = new ItemStock[0];
	[SerializeField] protected GameObject _entryPrefabRef;
	
	[Space(10)]
	public ItemsQuickViewDebug DbgDataItemsQuickView;
	#endregion
	
	#region States
	/// <summary>
	/// These states all read _entries, so they reflect the grid as of the last RefreshContent.
	/// </summary>
	public int _NbEntries { get { return _entries == null ? 0 : _entries.Length; } }
	public bool _IsFull { get { return _NbEntries >= _maxEntries; } }
	public bool _IsEmpty { get { return _NbEntries == 0; } }
	
	public int _MaxNbEntries { get { return _maxEntries; } }
	#endregion
	
	#region Save Management
	public string[] GetEntriesSavedData()
	{
		string[] result = new string[_NbEntries];
		for (int i = 0; i < result.Length; i++)
		{
			// IDs are saved in child order as last read by RefreshContent.
			result[i] = _entries[i].AssignedItemId;
		}
		return result;
	}
	
	public void Load(string[] entriesSavedData, bool playerLeftItOpen)
	{
		_playerLeftItOpen = playerLeftItOpen;
		// Each add skips its own refresh, and the single RefreshContent afterwards rebuilds
		// _entries. Until then, the full and duplicate checks see only the entries present before
		// the load.
		for (int i = 0; i < entriesSavedData.Length; i++)
		{
			AddEntry(entriesSavedData[i], true);
		}
		
		RefreshContent();
	}
	#endregion
	
	#region Main Workflow
	protected override void Awake()
	{
		base.Awake();
		
		
	}
	
	protected void Start()
	{
		//Events subscription
		DayManager.Get(false)._OnAdvanceTime.AddListener(OnShouldAutoCloseEventHappened);
		
		// Restores the remembered open or closed state on first start.
		AutoGoBackToHowPlayerLeftIt();
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();

		// Skipped until Logic is initialised; Start handles the first restore.
		if (Logic.Get(false)._IsInited)
		{
			AutoGoBackToHowPlayerLeftIt();
		}
	}
	#endregion
	
	#region Entry management
	public void AddEntry(string itemId, bool dontRefreshGrid = false)
	{
		// Full and duplicate checks run before lookup, so a rejected ID only logs a warning.
		if (_IsFull)
		{
			TPDebug.LogWarning("Can't add item '" + itemId + "' to the bar because it's full! Aborting...", this);
			return;
		}
		
		if (Contains(itemId))
		{
			TPDebug.LogWarning("Can't add item '" + itemId + "' to the bar because it's already present! Aborting...", this);
			return;
		}
		
		DataItem item = DataLookup.GetItem(itemId);
		if (item == null)
		{
			return;
		}
		
		bool wasEmpty = _IsEmpty;
		
		GameObject entryGO = NGUITools.AddChild(_grid.gameObject, _entryPrefabRef);
		ItemStock entry = entryGO.GetComponent<ItemStock>();
		// Assigning the ID makes the entry load its own sprite, name and count.
		entry.AssignedItemId = itemId;
		entryGO.gameObject.SetActive(true);
		
		if (!dontRefreshGrid)
		{
			RefreshContent();
			
			// Adding the first entry opens the bar. As a user-input display, this also records the
			// bar as left open when the toggle button is enabled.
			if (wasEmpty)
			{
				StartCoroutine(Display(display: true));
			}
		}
	}
	
	public void RemoveEntry(string itemId)
	{
		ItemStock entry = GetEntryForItem(itemId);
		if (entry != null)
		{
			// The entry is deactivated first because Destroy takes effect at the end of the frame.
			// GetComponentsInChildren skips inactive children by default, so the refresh below no
			// longer lists it.
			entry.gameObject.SetActive(false);
			Object.Destroy(entry.gameObject);
			
			RefreshContent();
		}
	}
	
	public void ToggleEntry(string itemId)
	{
		if (Contains(itemId))
			RemoveEntry(itemId);
		else
			AddEntry(itemId);
	}
	
	public ItemStock GetEntryForItem(string itemId)
	{
		if (_entries == null)
		{
			return null;
		}
		
		// Linear search by item ID that returns null when no entry matches.
		return Array.Find(_entries, delegate(ItemStock entry) { return entry.AssignedItemId == itemId; });
	}
	
	public bool Contains(string itemId)
	{
		return GetEntryForItem(itemId) != null;
	}
	#endregion
	
	#region Refresh
	public void RefreshContent()
	{
		//Get the entries (thanks to children scripts)
		_entries = _grid.GetComponentsInChildren<ItemStock>();
		
		//Get the "zero-entry" graphics
		if(_entriesEmptyContainerGO != null)
		{
			_entriesEmptyContainerGO.SetActive(_IsEmpty);
		}
		
		RefreshGrid();
	}
	
	public void RefreshGrid()
	{
		_grid.Reposition();
	}
	
	public string GetFlagToQuickViewBtnTooltip(bool addMode)
	{
		// Chooses the full, add or remove text and passes the current and maximum counts as format
		// arguments, for example 3 and 10.
		return Localization.Format(addMode ? (_IsFull ? "FlagForQuickViewBtn_Full_Tooltip" : "FlagForQuickViewBtn_Add_Tooltip") : "FlagForQuickViewBtn_Remove_Tooltip", (object) _NbEntries, (object) _MaxNbEntries);
	}
	#endregion
	
	#region Display
	public IEnumerator Display(bool display, bool isUserInput = true)
	{
		//AlreadyInCorrectState? Abort!
		if (display == _animatedDisplay._IsDisplayed)
		{
			yield break;
		}
		
		if (isUserInput)
		{
			// A disabled toggle button blocks display changes made by the player, while automatic
			// ones still go through.
			if(!IsEnabled) { yield break; } //Button isn't enabled? Exit the func...
			
			_PlayerLeftItOpen = display;
		}
		
		UIPlaySound sfx = display ? _openSfx : _closeSfx;
		if (sfx != null)
		{
			sfx.Play();
		}
		
		yield return _animatedDisplay.Display(display);
	}

	public bool _Displayed { get { return _animatedDisplay._IsDisplayed || _animatedDisplay._IsDisplaying; } }
	
    public bool IsEnabled
    {
		set { if(_toggleBtn == null) { return; } _toggleBtn.isEnabled = value; }
        get { return _toggleBtn != null && _toggleBtn.isEnabled; }
    }
	
	/// <summary>
	/// True if the player directly left the quick view in an open state, false if the player close it (mimes the Sidebars behaviour)
	/// </summary>
    public bool _PlayerLeftItOpen
    {
		protected set
		{
			_playerLeftItOpen = value;
			// Each change is written to PlayerPrefs as 1 or 0.
			PlayerPrefs.SetInt("SidebarPinned", _playerLeftItOpen ? 1 : 0);
		}
		get { return _playerLeftItOpen; }
    }
	#endregion
	
	#region Callbacks
	public void OnToggleBtnClicked()
	{
		if (gameObject.activeInHierarchy)
		{
			// A bar that is still opening counts as displayed, so a click during opening closes
			// it.
			StartCoroutine(Display(!_Displayed));
		}
	}
	
	public void OnShouldAutoCloseEventHappened(bool close)
	{
		if (close)
		{
			AutoClose();
		}
		else
		{
			AutoGoBackToHowPlayerLeftIt();
		}
	}
	
	/// <summary>
	/// Auto close the quick entries view, if it's already open or if the player already left it in an "open" state
	/// </summary>
	public void AutoClose()
	{
		if (gameObject.activeInHierarchy)
	    {
			// Passed as non-user input, so the remembered open state survives an automatic close.
			StartCoroutine(Display(false, false));
	    }
	}

	/// <summary>
	/// Auto open the quick entries view if the player already left it in an "open" state
	/// </summary>
	public void AutoGoBackToHowPlayerLeftIt()
	{
		if(!_alwaysReopenIfLeftOpenByPlayer) { return; }
		
		if (gameObject.activeInHierarchy)
		{
			// This is not user input either, so it neither overwrites the remembered state nor is
			// blocked by a disabled button.
			StartCoroutine(Display(_PlayerLeftItOpen, false));
		}
	}
	#endregion
	
	#region Inputs (Editor Only)
	protected override void DebugInputs()
    {
        base.DebugInputs();
    }
	
	[ContextMenu("Add Entry")]
	public void DBG_AddEntry()
	{
		AddEntry(DbgDataItemsQuickView.ItemId);
	}
	
	[ContextMenu("Remove Entry")]
	public void DBG_RemoveEntry()
	{
		RemoveEntry(DbgDataItemsQuickView.ItemId);
	}
	#endregion
}

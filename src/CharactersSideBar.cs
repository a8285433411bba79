/*
 * Drives a collapsible side panel that lists one entry per character, opens and closes on player
 * input or on game events, and can order its entries by a chosen state or skill. AddEntry and
 * RemoveEntry add and remove entries, and they connect or disconnect each entry's value display to
 * the sorting events in both directions. Choosing a sorting option sets _CurrentSortingData, which
 * notifies every value display and marks the list dirty. LateUpdate then sorts once while the
 * panel is shown. Automatic opens and closes never overwrite the player's last open or close
 * choice, which is restored afterwards when the pin option is on.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CharactersSideBar : TPBehavior
{
    #region Inspector

    /// <summary>
    /// Pin option: when true, automatic hides are undone by restoring the player's last choice.
    /// This is only the inspector default; Start replaces it with the saved PlayerPrefs value.
    /// </summary>
    [SerializeField]
    protected bool _alwaysReopenIfLeftOpenByPlayer = false;
    
    [Header("UI Refs")]
    [SerializeField]
    protected TPAnimatedDisplay _animatedDisplay = null;
    [SerializeField]
    protected UIScrollView _scrollview = null;
    [SerializeField]
    protected UIGrid _grid = null;
    [SerializeField]
    protected UIButton _toggleBtn = null;
    [SerializeField]
    protected UISprite _autoReopenBtnIcon = null;
    /// <summary>
    /// Index 0 is the pinned icon and index 1 the unpinned one (see
    /// _AlwaysReopenIfLeftOpenByPlayer).
    /// </summary>
    [SerializeField]
    protected DataStringTable _autoReopenBtnIconSprtNames = null;
    [Header("Sound")]
    [SerializeField]
    protected UIPlaySound _openSfx = null;
    [SerializeField]
    protected UIPlaySound _closeSfx = null;
    [SerializeField, Tooltip("If true and _closeSfx is null, will copy _openSfx in _closeSfx")]
    protected bool _useOpenSfxForClose = true;
    /// <summary>
    /// AddEntry instantiates this under _grid for each character, so it must carry a
    /// CharacterSideBarEntry component.
    /// </summary>
    [SerializeField]
    protected GameObject _entryPrefabRef = null;
    /// <summary>
    /// AddEntry adds these indicator prefabs to entries and tags each one with a tutorial flag.
    /// </summary>
    [Header("Tutos prefabs")]
    [SerializeField]
    protected FlaggedElement _characterIndicatorPrefab;
    [SerializeField]
    protected FlaggedElement _useItemButtonIndicatorPrefab;
    [SerializeField]
    protected FlaggedElement _openCharSheetButtonIndicatorPrefab;
    
    [Header("Sorting")]
    [SerializeField]
    protected TPAnimatedDisplay _sortingOptionsDisplay = null;
    [SerializeField]
    protected UIPlaySound _sortingOptionsOpenSfx = null;
    [SerializeField]
    protected UIPlaySound _sortingOptionsCloseSfx = null;
    /// <summary> Logic element used to block the inputs while the sorting options are open </summary>
    [SerializeField]
    protected BoxCollider _sortingOptionsInputBlocker = null;
    [SerializeField]
    protected UILabel _sortingOptionsBtnLbl = null;
    [SerializeField]
    protected UIButton _sortingAscendingBtn = null;
    [SerializeField]
    protected UIButton _sortingAscendingIconBtn = null;
    [SerializeField]
    protected UIButton _clearSortingBtn = null;
    /// <summary>
    /// Index 0 is the ascending icon and index 1 the descending one.
    /// </summary>
    [SerializeField]
    protected DataStringTable _sortingAscendingBtnIconSprtNames = null;

    #endregion
    /// <summary>
    /// Last open or close state chosen through user input. Automatic displays leave it untouched so
    /// that it can be restored.
    /// </summary>
    private bool _playerLeftItOpen;
    /// <summary>
    /// Set when the characters manager reports a slot-picking swap. It makes the next auto-close
    /// event be ignored once, and is then cleared.
    /// </summary>
    private bool _slotPickingCharacterSwapped;
    /// <summary> Current Sorting being used </summary>
    private SortingData _currentSortingData = null;
    /// <summary> Are characters sorted by ascending or descending order </summary>
    private bool _sortAscending = false;
    /// <summary> Entries of the sorting options to be sorted </summary>
    private SideBarSortingEntry[] _sortingEntries = null;
    /// <summary> Can the sorting be done when the display state is changed? ?</summary>
    private bool _needToBeSorted = false;

    /// <summary>
    /// A sorting choice: the kind of value plus the id of the state or skill to read. It is
    /// serializable so option entries and debug data can set it in the inspector.
    /// </summary>
    [System.Serializable]
    public class SortingData
    {
        public enum E_SortingType
        {
            State,
            Skill
        }
        public E_SortingType SortingType = E_SortingType.State;
        public string SortingParam;

        public SortingData(E_SortingType type, string param)
        {
            SortingType = type;
            SortingParam = param;
        }

        /// <summary>
        /// Looks up the name for SortingParam through the state lookup or the skill lookup,
        /// matching SortingType; any non-State type uses the skill lookup.
        /// </summary>
        public string _DisplayName
        {
            get
            {
                if (SortingType == E_SortingType.State)
                {
                    return DataLookup.GetStateName(SortingParam);
                }
                else
                {
                    return DataLookup.GetSkillName(SortingParam);
                }
            }
        }
    }
    

    /// <summary>
    /// Entries in their current display order. RefreshContent rebuilds this from the grid children,
    /// and Sort reorders it in place.
    /// </summary>
    private CharacterSideBarEntry[] _entries = new CharacterSideBarEntry[] { };

    private SortingDataEvent _onSortingDataChanged = null;


    #region Init, update and destroy

    /// <summary>
    /// Copies the open sound into the close slot when allowed. It then collects every sorting
    /// option entry, inactive ones included, and subscribes to their clicks; OnDestroy removes
    /// those subscriptions.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        if (_useOpenSfxForClose && _closeSfx == null && _openSfx != null)
        {
            _closeSfx = _openSfx;
        }

        _sortingEntries = GetComponentsInChildren<SideBarSortingEntry>(true);
        SetupSideBarSortingEntriesEvents(true);
    }

    /// <summary>
    /// Slot-picking mode changes and time advances pass a close flag to
    /// OnShouldAutoCloseEventHappened. The action popup closes the bar when it is shown and
    /// restores the bar when it is hidden.
    /// </summary>
    protected void Start()
    {
        Logic logic = TPSingleton<Logic>.Get();
        TPSingleton<CampEntitiesSlotsManager>.Get()._OnSlotPickingModeChanged.AddListener(OnShouldAutoCloseEventHappened);
        TPSingleton<DayManager>.Get()._OnAdvanceTime.AddListener(OnShouldAutoCloseEventHappened);
        logic.PopupsRef.CActionsPopup.Events.OnDisplay.AddListener(AutoClose);
        logic.PopupsRef.CActionsPopup.Events.OnHide.AddListener(AutoGoBackToHowPlayerLeftIt);
        TPSingleton<CharactersManager>.Get()._OnSlotPickingCharacterSwapped.AddListener(OnSlotPickingCharacterSwapped);

        // Reads the saved pin flag, falling back to the inspector value. Assigning through the
        // property writes the value back and sets the pin icon.
        _AlwaysReopenIfLeftOpenByPlayer = PlayerPrefs.GetInt("SidebarPinned", _alwaysReopenIfLeftOpenByPlayer ? 1:0) == 1;
        // Starts with no sorting. This also sets the button label and disables the ascending and
        // clear buttons.
        ResetSortingData();

        // Keeps the input blocker in step with whether the sorting options are currently shown.
        if (_sortingOptionsInputBlocker != null)
        {
            _sortingOptionsInputBlocker.enabled = _sortingOptionsDisplayed;
        }
    }

    /// <summary>
    /// Sorting is deferred to here so that several requests in one frame cost a single sort. A
    /// hidden bar is not sorted until it is displayed again.
    /// </summary>
    protected void LateUpdate()
    {
        if (_needToBeSorted && _Displayed)
        {
            Sort();
        }
    }

    /// <summary>
    /// Restores the player's pinned state when the object is re-enabled, but only once Logic is
    /// initialised, so an enable that happens before setup skips it.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        if (TPSingleton<Logic>.Get()._IsInited)
        {
            AutoGoBackToHowPlayerLeftIt();
        }
    }

    protected void OnDestroy()
    {
        SetupSideBarSortingEntriesEvents(false);
    }
    #endregion

    /// <summary>
    /// Null characters are ignored. dontRefreshGrid lets a caller add several characters and call
    /// RefreshContent once at the end; until then the new entry is not in _entries.
    /// </summary>
    public void AddEntry(CharacterEntity character, bool dontRefreshGrid = false)
    {
        if (character == null)
        {
            return;
        }

        CharacterSideBarEntry entry = NGUITools.AddChild(_grid.gameObject, _entryPrefabRef).GetComponent<CharacterSideBarEntry>();
        entry.SetContent(character) ;

        //Adding the sorting content
        SideBarSortingValueDisplay sortingValueDisplay = entry.GetComponentInChildren<SideBarSortingValueDisplay>(true);
        // Two-way wiring: the value display follows sorting changes, and changes to its value mark
        // the list for re-sorting. RemoveEntry removes both listeners.
        if (sortingValueDisplay != null)
        {
            _OnSortingDataChanged.AddListener(sortingValueDisplay.OnSortingDataChanged);
            sortingValueDisplay._OnSortingValueChanged.AddListener(RequestNewSorting);
        }

        //Adding tutorial related stuff
        GameObject tuto;
        // Every entry gets the use-item and character-sheet indicators. Four specific characters,
        // matched by name, also get the drag indicator with their own tutorial flag.
        tuto = NGUITools.AddChild(entry.gameObject, _useItemButtonIndicatorPrefab.gameObject);
        tuto.GetComponent<FlaggedElement>().AddFlag("MISC_Tutorial_OpenUseItemPopup", true);

        tuto = NGUITools.AddChild(entry.gameObject, _openCharSheetButtonIndicatorPrefab.gameObject);
        tuto.GetComponent<FlaggedElement>().AddFlag("MISC_Tutorial_OpenCharacterSheet", true);

        if (character.name == "Moira")
        {
            tuto = NGUITools.AddChild(entry.gameObject, _characterIndicatorPrefab.gameObject);
            tuto.GetComponent<FlaggedElement>().AddFlag("MISC_Tutorial_DragMoiraToShipwreck", true);
        }
        else if (character.name == "Blodeuwedd")
        {
            tuto = NGUITools.AddChild(entry.gameObject, _characterIndicatorPrefab.gameObject);
            tuto.GetComponent<FlaggedElement>().AddFlag("MISC_Tutorial_DragBlodeuweddToWaterRation", true);
        }
        else if (character.name == "Eirik")
        {
            tuto = NGUITools.AddChild(entry.gameObject, _characterIndicatorPrefab.gameObject);
            tuto.GetComponent<FlaggedElement>().AddFlag("MISC_Tutorial_DragEirikToWorkshop", true);
        }
        else if (character.name == "Kari")
        {
            tuto = NGUITools.AddChild(entry.gameObject, _characterIndicatorPrefab.gameObject);
            tuto.GetComponent<FlaggedElement>().AddFlag("MISC_Tutorial_DragKariToExplorationCamp", true);
        }

        if (!dontRefreshGrid)
        {
            RefreshContent();
        }
    }

    /// <summary> Updates the entries arrey from the grid and refreshes the grid positions </summary>
    public void RefreshContent()
    {
        // Uses the default GetComponentsInChildren, which skips inactive objects; RemoveEntry
        // relies on this.
        _entries = _grid.GetComponentsInChildren<CharacterSideBarEntry>();
        RefreshGrid();
    }

    /// <summary> Refreshs the grid positions </summary>
    public void RefreshGrid()
    {
        _grid.Reposition();
        _scrollview.ResetPosition();
    }

    /// <summary>
    /// Unsubscribes the entry's value display, then deactivates the entry before calling Destroy.
    /// Destroy only takes effect after the frame, so the deactivation is what keeps the entry out
    /// of the list that RefreshContent rebuilds. Does nothing for null or unknown characters.
    /// </summary>
    public void RemoveEntry(CharacterEntity character)
    {
        if (character != null)
        {
            CharacterSideBarEntry entry = GetEntryForCharacter(character);
            if (entry != null)
            {
                SideBarSortingValueDisplay sortingValueDisplay = entry.GetComponentInChildren<SideBarSortingValueDisplay>(true);
                if (sortingValueDisplay != null)
                {
                    _OnSortingDataChanged.RemoveListener(sortingValueDisplay.OnSortingDataChanged);
                    sortingValueDisplay._OnSortingValueChanged.RemoveListener(RequestNewSorting);
                }

                entry.gameObject.SetActive(false);
                Destroy(entry.gameObject);
                RefreshContent();
            }
        }
    }

    /// <summary>
    /// Returns the entry whose character matches, or null when there is none or when _entries is
    /// null.
    /// </summary>
    public CharacterSideBarEntry GetEntryForCharacter(CharacterEntity character)
    {
        if (_entries == null)
        {
            return null;
        }
        return System.Array.Find(_entries, delegate (CharacterSideBarEntry entry) { return entry._Character == character; });
    }


    #region Display methods

    /// <summary>
    /// Gives each entry the sibling index that matches the sort order, reversed for descending.
    /// Example: with _entries sorted A, B, C by rising value, ascending gives A index 0 and C index
    /// 2, while descending gives A 2, B 1, C 0. With no sorting, the list order is kept as it is.
    /// </summary>
    public void ReorderEntriesInHierarchy()
    {
        bool ascending = _CurrentSortingData == null || _SortAscending;

        for (int i = 0; i < _entries.Length; i++)
        {
            int sIndex = ascending ? i : _entries.Length - 1 - i;
            _entries[i].transform.SetSiblingIndex(sIndex);
        }
        RefreshGrid();
    }
    #region Display/Hide methods

    /// <summary>
    /// Shows or hides the bar and waits for the animation, returning at once when the bar is
    /// already in the requested state and not transitioning. User input is refused while IsEnabled
    /// is false, and the choice is recorded in _playerLeftItOpen; automatic calls skip both steps.
    /// Also sets the displayed game flag and, on hide, closes the sorting options.
    /// </summary>
    public IEnumerator Display(bool display, bool isUserInput = true)
    {
        if (display == _animatedDisplay._IsDisplayed && !_animatedDisplay._IsTransitionning)
        {
            yield break;
        }

        if (isUserInput)
        {
            if (!IsEnabled)
            {
                yield break;
            }

            _playerLeftItOpen = display;
        }

        UIPlaySound sfx = display ? _openSfx : _closeSfx;
        if (sfx != null)
        {
            sfx.Play();
        }

        GameFlag flag = TPSingleton<GameFlags>.Get().GetFlag("MISC_CharacterSideBar_Displayed");
        if (flag != null)
        {
            flag.value = display;
        }

        if (_sortingOptionsDisplay != null)
        {
            if (!display)
            {
                StartCoroutine(DisplaySortingOptions(false));
            }
        }

        yield return _animatedDisplay.Display(display);
    }
    #endregion

    /// <summary> Is the object currently displayed or animating? </summary>
    public bool _Displayed => _animatedDisplay._IsDisplayed || _animatedDisplay._IsDisplaying;

    #endregion

    /// <summary> Used for inputs </summary>
    public bool IsEnabled
    {
        // False when there is no toggle button, which blocks every user-initiated Display call.
        get => _toggleBtn != null && _toggleBtn.isEnabled;
        set
        {
            if (_toggleBtn == null)
            {
                return;
            }

            _toggleBtn.isEnabled = value;
        }
    }

    // Activéer le pin
    public bool _AlwaysReopenIfLeftOpenByPlayer
    {
        get => _alwaysReopenIfLeftOpenByPlayer;
        // Saves the value under the SidebarPinned key immediately and shows the pinned or unpinned
        // icon.
        protected set
        {
            _alwaysReopenIfLeftOpenByPlayer = value;
            PlayerPrefs.SetInt("SidebarPinned", _alwaysReopenIfLeftOpenByPlayer ? 1:0);
            if (_autoReopenBtnIcon != null && _autoReopenBtnIconSprtNames != null)
            {
                _autoReopenBtnIcon.spriteName = _autoReopenBtnIconSprtNames.GetStringAt(_alwaysReopenIfLeftOpenByPlayer ? 0 : 1);
            }
        }
    }

    /// <summary>
    /// To be called only to refresh the displayFlag after some automatic changes. 
    /// </summary>
    public void RefreshDisplayFlag()
    {
        // Mirrors _Displayed, which counts an opening animation as displayed.
        GameFlag flag = TPSingleton<GameFlags>.Get().GetFlag("MISC_CharacterSideBar_Displayed");
        if (flag != null)
        {
            flag.value = _Displayed;
        }
    }

    #region Sorting

    #region Display

    /// <summary>
    /// Uses the same early-exit rule as Display. The input blocker is switched only after the
    /// animation finishes, so input is not yet blocked while the options open, and stays blocked
    /// until the end while they close.
    /// </summary>
    protected IEnumerator DisplaySortingOptions(bool display)
    {
        if (display == _sortingOptionsDisplay._IsDisplayed && !_sortingOptionsDisplay._IsTransitionning)
        {
            yield break;
        }

        UIPlaySound sfx = display ? _sortingOptionsOpenSfx : _sortingOptionsCloseSfx;
        if (sfx != null)
        {
            sfx.Play();
        }

        yield return _sortingOptionsDisplay.Display(display);

        if (_sortingOptionsInputBlocker != null)
        {
            _sortingOptionsInputBlocker.enabled = display;
        }
    }

    /// <summary>
    /// Counts an opening animation as displayed, so a toggle made during opening closes the
    /// options.
    /// </summary>
    private bool _sortingOptionsDisplayed => _sortingOptionsDisplay._IsDisplayed || _sortingOptionsDisplay._IsDisplaying;

    [ContextMenu("Toggle Sorting Options")]
    public void ToggleSortingOptions()
    {
        StartCoroutine(DisplaySortingOptions(!_sortingOptionsDisplayed));
    }

    public void CloseSortOptions()
    {
        StartCoroutine(DisplaySortingOptions(false));
    }

    #endregion

    #region Data

    /// <summary>
    /// Adds or removes the sidebar's click handlers on every cached option entry: a left click
    /// applies that option and a right click closes the options. Does nothing before Awake has
    /// filled the cache.
    /// </summary>
    private void SetupSideBarSortingEntriesEvents(bool subscribe)
    {
        if (_sortingEntries == null)
        {
            return;
        }

        foreach (SideBarSortingEntry entry in _sortingEntries)
        {
            if (subscribe)
            {
                entry._OnClicked.AddListener(SetSortingData);
                entry._OnRightClicked.AddListener(CloseSortOptions);
            }
            else
            {
                entry._OnClicked.RemoveListener(SetSortingData);
                entry._OnRightClicked.RemoveListener(CloseSortOptions);
            }
        }
    }

    /// <summary>
    /// Setting this always marks the list dirty and notifies every subscribed value display, even
    /// when the value is unchanged.
    /// </summary>
    public SortingData _CurrentSortingData
    {
        get => _currentSortingData;
        protected set
        {
            _currentSortingData = value;
            _needToBeSorted = true;
            _OnSortingDataChanged.Invoke(_currentSortingData);
        }
    }

    /// <summary>
    /// Created on first use, so entries can subscribe regardless of call order.
    /// </summary>
    public SortingDataEvent _OnSortingDataChanged
    {
        get
        {
            if (_onSortingDataChanged == null)
            {
                _onSortingDataChanged = new SortingDataEvent();
            }
            return _onSortingDataChanged;
        }
    }


    /// <summary>
    /// Applies a sorting option, or clears it when given null. When cleared, every option toggle is
    /// reset. The method also updates the button label, enables the ascending and clear buttons
    /// only while a sorting is set, and closes the options panel. The actual sort happens later, in
    /// LateUpdate.
    /// </summary>
    public void SetSortingData(SortingData sortingData)
    {
        _CurrentSortingData = sortingData;
        if (_CurrentSortingData == null)
        {
            //Resseting every entry visual state
            foreach (SideBarSortingEntry entry in _sortingEntries)
            {
                entry.SetState(false);
            }
        }
        RefreshSortingOptionsBtnLbl();

        if (_sortingAscendingBtn != null)
        {
            _sortingAscendingBtn.isEnabled = _CurrentSortingData != null;
        }

        if (_clearSortingBtn != null)
        {
            _clearSortingBtn.isEnabled = _CurrentSortingData != null;
        }

        StartCoroutine(DisplaySortingOptions(false));
    }

    public void ResetSortingData()
    {
        SetSortingData(null);
    }

    /// <summary>
    /// Called by the entries' value displays when their shown value changes. The sort then runs in
    /// the next LateUpdate while the bar is displayed.
    /// </summary>
    public void RequestNewSorting()
    {
        _needToBeSorted = true;
    }

    /// <summary> Apply the current sorting setup </summary>
    protected void Sort()
    {
        // Without a sorting, entries go back to the characters manager's order: slot i takes the
        // entry of the i-th managed character, with one slot per current entry. Otherwise entries
        // are sorted by rising value. Array.Sort is not stable, so characters with equal values
        // may swap places between sorts.
        if (_currentSortingData == null)
        {
            //Refreshing the cache for the current entries in case we went from a sorting to no sorting
            List<CharacterEntity> charactersCache = TPSingleton<CharactersManager>.Get()._Characters;
            CharacterSideBarEntry[] cacheEntries = new CharacterSideBarEntry[_entries.Length];
            for (int i = 0; i < cacheEntries.Length; i++)
            {
                cacheEntries[i] = GetEntryForCharacter(charactersCache[i]);
            }

            _entries = cacheEntries;
        }
        else
        {
            //Sorting depending on type
            System.Comparison<CharacterSideBarEntry> comparison;
            // Any type other than State compares skills.
            switch (_currentSortingData.SortingType)
            {
                case SortingData.E_SortingType.State:
                    comparison = CharacterStateComparer;
                    break;
                case SortingData.E_SortingType.Skill:
                    comparison = CharacterSkillComparer;
                    break;
                default:
                    comparison = CharacterSkillComparer;
                    break;
            }

            System.Array.Sort(_entries, comparison);
        }

        // Direction is applied here through sibling indices rather than in the comparison, so the
        // comparers always order by rising value.
        ReorderEntriesInHierarchy();
        _needToBeSorted = false;
    }

    /// <summary> Compare the stats of two characters to evalquate their order </summary>
    protected int CharacterStateComparer(CharacterSideBarEntry left, CharacterSideBarEntry right)
    {
        // Compares the two characters' values for the current state id; a negative result puts
        // left first. Example: values 3 and 7 give -1.
        int sortNumber = left._Character.GetStateValueFromId(_currentSortingData.SortingParam).CompareTo(right._Character.GetStateValueFromId(_currentSortingData.SortingParam));
        return sortNumber;
    }

    /// <summary> Compare the skills of two characters to evalquate their order </summary>
    protected int CharacterSkillComparer(CharacterSideBarEntry left, CharacterSideBarEntry right)
    {
        // Works like CharacterStateComparer but uses the characters' modified values for the
        // current skill id.
        int sortNumber = left._Character.GetSkillModifiedValue(_currentSortingData.SortingParam, false, true).CompareTo(right._Character.GetSkillModifiedValue(_currentSortingData.SortingParam, false, true));
        return sortNumber;
    }

    /// <summary> Are elements ordered crescently or decrescently ?</summary>
    public bool _SortAscending
    {
        get => _sortAscending;
        // Updates the direction icon: index 0 for ascending, 1 for descending.
        protected set
        {
            _sortAscending = value;

            if (_sortingAscendingIconBtn != null && _sortingAscendingBtnIconSprtNames != null)
            {
                _sortingAscendingIconBtn.normalSprite = _sortingAscendingBtnIconSprtNames.GetStringAt(_sortAscending ? 0 : 1);
            }
        }
    }

    /// <summary>
    /// Reversing needs no new sort, because ReorderEntriesInHierarchy only flips the sibling
    /// indices.
    /// </summary>
    public void ToggleSortAscending()
    {
        _SortAscending = !_SortAscending;
        ReorderEntriesInHierarchy();
    }

    #endregion

    #region Display
    /// <summary> Update the title of the dropdown button of the sorting options </summary>
    private void RefreshSortingOptionsBtnLbl()
    {
        // With no sorting, shows the localized default label; otherwise shows the option's name.
        if (_sortingOptionsBtnLbl != null)
        {
            if (_CurrentSortingData == null)
            {
                _sortingOptionsBtnLbl.text = Localization.Get("SidebarSortingOptionsBtn_Default");
            }
            else
            {
                _sortingOptionsBtnLbl.text = _CurrentSortingData._DisplayName;
            }
        }
    }

    //========================================
    private void OnSortingAscendingBtnTooltip(bool show)
    {
        // Shows the localized text for the current direction while hovered, and hides the tooltip
        // otherwise.
        if (show)
        {
            UITooltip.Show(Localization.Get(_SortAscending ? "SortingAscending" : "SortingDescending"));
        }
        else
        {
            UITooltip.Hide();
        }
    }
    #endregion


    #endregion

    #region Buttons callbacks

    /// <summary>
    /// Each of these three coroutines performs its action at once and ends; the Callback methods
    /// below start them.
    /// </summary>
    public IEnumerator OpenCharSheet(CharacterEntity character)
    {
        TPSingleton<Logic>.Get().PopupsRef.CharacterSheetPopup.Display(character.name);
        yield break;
    }

    public IEnumerator AutoScrollToCharacter(CharacterEntity character)
    {
        TPSingleton<CharactersManager>.Get().AutoScrollCamToCharacter(character, -1f);
        yield break;
    }

    public IEnumerator OpenUseItemPopup(CharacterEntity character)
    {
        TPSingleton<Logic>.Get().PopupsRef.InventoryPopup.Display(character);
        yield break;
    }

    // Open Sheet
    public void OpenCharSheetBtnCallback(CharacterEntity character)
    {
        StartCoroutine(OpenCharSheet(character));
    }

    // Auto Scroll to character
    public void AutoScrollToCharacterBtnCallback(CharacterEntity character)
    {
        StartCoroutine(AutoScrollToCharacter(character));
    }

    // Use Item Popup
    public void OpenUseItemPopupCallback(CharacterEntity character)
    {
        StartCoroutine(OpenUseItemPopup(character));
    }

    /// <summary>
    /// Ignored while the object is inactive, since Unity cannot start a coroutine on an inactive
    /// object. It counts as user input, so it records the player's choice.
    /// </summary>
    public void OnToggleBtnClicked()
    {
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(Display(!_Displayed));
        }
    }

    /// <summary>
    /// A close value of true hides the bar, and false restores the pinned state. After a
    /// slot-picking swap, the first such event is swallowed and the flag cleared, whatever the
    /// event's value.
    /// </summary>
    public void OnShouldAutoCloseEventHappened(bool close)
    {
        if (_slotPickingCharacterSwapped)
        {
            _slotPickingCharacterSwapped = false;
            return;
        }

        if (close)
        {
            AutoClose();
        }
        else
        {
            AutoGoBackToHowPlayerLeftIt();
        }
    }

    // Auto Close Stuff
    public void AutoClose()
    {
        // Hides the bar as non-user input, so _playerLeftItOpen keeps the player's last choice.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(Display(false, false));
        }
    }
    /// <summary>
    /// Reopens the bar or keeps it closed as the player last left it, but only when the pin option
    /// is on. Example: the player opened the bar, then the action popup showed and closed it; when
    /// the popup hides, the bar reopens. When unpinned, the bar stays closed.
    /// </summary>
    public void AutoGoBackToHowPlayerLeftIt()
    {
        if (!_alwaysReopenIfLeftOpenByPlayer)
        {
            return;
        }
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(Display(_playerLeftItOpen, false));
        }
    }
    // Activéer le pin
    public void ToggleAlwaysReopenIfLeftOpenByPlayer()
    {
        _AlwaysReopenIfLeftOpenByPlayer = !_AlwaysReopenIfLeftOpenByPlayer;
    }

    private void OnSlotPickingCharacterSwapped()
    {
        _slotPickingCharacterSwapped = true;
    }

    #endregion
    #region Localization
    /// <summary>
    /// Refreshes the sorting button label for the new language.
    /// </summary>
    private void OnLocalize()
    {
        RefreshSortingOptionsBtnLbl();
    }
    #endregion


    #region Debug

    [System.Serializable]
    public class CharacterSideBarDebug
    {
        public SortingData SortingData;
    }

    public CharacterSideBarDebug DbgDataCharacterSideBar;
    protected override void DebugInputs()
    {
        base.DebugInputs();

    }
    /// <summary>
    /// Applies the sorting set in DbgDataCharacterSideBar from the context menu.
    /// </summary>
    [ContextMenu("Sort")]
    public void DBG_Sort()
    {
        SetSortingData(DbgDataCharacterSideBar.SortingData);
    }

    [ContextMenu("Reset Sorting")]
    public void DBG_ResetSorting()
    {
        ResetSortingData();
    }


    #endregion
}

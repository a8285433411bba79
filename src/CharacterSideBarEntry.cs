/*
 * One row of a character side bar. It binds a character to its portrait, state gauges, skill
 * display and buttons. It keeps an activity label in sync with the character's current slot by
 * following both the slot-changed event and the current action's change event. Pointer input is
 * split by direction: a first drag mostly vertical or leftward scrolls the bar, and any other
 * first drag is forwarded to the character as its own drag.
 */
using UnityEngine;

public class CharacterSideBarEntry : TPBehavior
{
    [System.Serializable]
    public class CharacterSideBarEntryDebug
    {

    }

    [SerializeField] protected CharacterPortrait _portrait;
    [SerializeField] protected UILabel _activityLbl;
    [SerializeField] protected UIDragScrollView _dragScrollView;
    [SerializeField] protected LvlUpNotifButton _lvlUpNotifButton;
    [SerializeField] protected SideBarSortingValueDisplay _sortingValueDisplay;

    /// <summary>
    /// Slot whose action currently has RefreshActivity subscribed. It is kept so that listener can
    /// be removed when the slot changes.
    /// </summary>
    protected CampEntitySlot _currentSlot;
    /// <summary>
    /// Angle in degrees from vertical under which a drag counts as scrolling.
    /// </summary>
    protected const float ScrollAngle = 25f;
    private bool _currentDragIsHorizontalMode = false;
    private bool _dragStartApplied = false;

    protected CharacterSkillDisplay _skillDisplay;

    public CharacterSideBarEntryDebug CustomDebug;

    public CharacterEntity _Character { get; protected set; }

    public void SetContent(CharacterEntity character)
    {
        // Unsubscribes from the previous character so a reused entry reacts to only one character.
        if(_Character != null)
            _Character._OnCurrentSlotChanged.RemoveListener(OnCharacterCurrentSlotChanged);
        _Character = character;
        _Character._OnCurrentSlotChanged.AddListener(OnCharacterCurrentSlotChanged);

        _portrait.SetContent(_Character);
        var stateGauges = GetComponentsInChildren<CharacterStateGauge>();
        if (stateGauges != null)
        {
            foreach (var gauge in stateGauges)
            {
                gauge.TargetCharacter = _Character;
            }
        }
        // Passing true includes inactive children, since RefreshActivity may have hidden the skill
        // display.
        _skillDisplay = GetComponentInChildren<CharacterSkillDisplay>(true);
        _skillDisplay.TargetCharacter = _Character;

        _lvlUpNotifButton.SetContent(character);

        if (_sortingValueDisplay != null)
        {
            _sortingValueDisplay.TargetCharacter = _Character;
        }

        // Hooks the current slot's action and fills the label right away.
        OnCharacterCurrentSlotChanged();
    }

    public void RefreshActivity()
    {
        // When there is no label or camp room, or at night, the label and gauges keep their last
        // values.
        if (_activityLbl == null || TPSingleton<Logic>.Get(false).CampRoom == null || TPSingleton<DayManager>.Get(false)._IsNight) return;

        // Without a slot, the activity shown is the name of the "Shelter" camp entity.
        _activityLbl.text = _Character.CurrentSlot != null ?
            _Character.CurrentSlot._OwnerEntity._Name :
            TPSingleton<Logic>.Get(false).CampRoom.GetCampEntity("Shelter")._Name;

        var stateGauges = GetComponentsInChildren<CharacterStateGauge>();

        if (_Character.CurrentSlot != null && _Character.CurrentSlot._Action != null)
        {
            if (stateGauges != null)
            {
                for (int i = 0; i < stateGauges.Length; i++)
                {
                    // Each gauge shows how the current action affects its own state id.
                    stateGauges[i].Impact = _Character.CurrentSlot._Action != null ? _Character.CurrentSlot._Action.GetImpactOnState(stateGauges[i].StateId) : E_StateImpact.None;
                }
            }

            if(_skillDisplay != null)
            {
                _skillDisplay.gameObject.SetActive(_Character.CurrentSlot._Action._AssociatedSkill != null);
                _skillDisplay.AssociatedSkill = _Character.CurrentSlot._Action._AssociatedSkill;
            }
        }
        else
        {
            for (int i = 0; i < stateGauges.Length; i++)
            {
                stateGauges[i].Impact = E_StateImpact.None;
            }
            _skillDisplay.gameObject.SetActive(false);
        }
    }

    protected void OnCharacterCurrentSlotChanged()
    {
        if(_currentSlot != null && _currentSlot._Action != null)
        {
            // Detaches from the old action, which would otherwise keep refreshing this row after
            // the character left the slot.
            _currentSlot._Action._OnImportantThingsChanged.RemoveListener(RefreshActivity);
        }

        _currentSlot = _Character.CurrentSlot;

        if(_currentSlot != null && _currentSlot._Action != null)
        {
            _currentSlot._Action._OnImportantThingsChanged.AddListener(RefreshActivity);
        }

        RefreshActivity();
    }

    public void OnFocusBtnClicked()
    {
        TPSingleton<Logic>.Get(false).CampHudMiscRef.CharactersSideBar.AutoScrollToCharacterBtnCallback(_Character);
    }

    public void OnCharSheetBtnClicked()
    {
        TPSingleton<Logic>.Get(false).CampHudMiscRef.CharactersSideBar.OpenCharSheetBtnCallback(_Character);
    }
    public void OnUseItemBtnClicked()
    {
        TPSingleton<Logic>.Get(false).CampHudMiscRef.CharactersSideBar.OpenUseItemPopupCallback(_Character);
    }

    private void OnPress(bool pressed)
    {
        if (_dragScrollView != null)
        {
            UICamera.Notify(_dragScrollView.gameObject, "OnPress", pressed);
        }
    }

    public void OnClick()
    {
        // A click while the simulated drag is active always ends it. Starting it requires the
        // current touch ID to be -2.
        if (_Character.SimulateDrag)
        {
            _Character.SimulateDrag = false;
        }
        else if (UICamera.currentTouchID == -2)
        {
            _Character.SimulateDrag = true;
        }
    }

    private void InternalOnDragStart(bool isHorizontal)
    {
        _dragStartApplied = true;
        _currentDragIsHorizontalMode = isHorizontal;
        if (_currentDragIsHorizontalMode)
        {
            _Character.OnDragStart();
        }
    }

    public void OnDrag(Vector2 delta)
    {
        //Detect orientation
        if (!_dragStartApplied)
        {
            // Decided once, on the first drag event. Example: delta (1, 5) gives 0.2, below tan
            // 25° ≈ 0.47, so the bar scrolls. Delta (5, 1) moving right becomes a character drag.
            // Leftward drags always scroll when the view can move vertically.
            bool useBarScrollView = _dragScrollView.scrollView.shouldMoveVertically &&
                (delta.x < 0 || (delta.y != 0 && ((Mathf.Abs(delta.x) / Mathf.Abs(delta.y)) < Mathf.Tan(ScrollAngle * Mathf.Deg2Rad))));
            InternalOnDragStart(!useBarScrollView);
        }

        if (_currentDragIsHorizontalMode)
        {
            _Character.OnDrag();
        }
        else if (_dragScrollView != null)
        {
            UICamera.Notify(_dragScrollView.gameObject, "OnDrag", delta);
        }
    }

    public void OnDragEnd()
    {
        // Clears the decision so the next drag detects its direction again.
        _dragStartApplied = false;
        if (_currentDragIsHorizontalMode)
        {
            _Character.OnDragEnd();
        }
    }

    private void OnScroll(float delta)
    {
        if (_dragScrollView != null)
        {
            UICamera.Notify(_dragScrollView.gameObject, "OnScroll", delta);
        }
    }

    /// <summary>
    /// Rebuilds the activity label when the localization changes, because the displayed names may
    /// change with the language.
    /// </summary>
    private void OnLocalize()
    {
        RefreshActivity();
    }

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
}

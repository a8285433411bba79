/*
 * Represents one camp character on top of LivingEntity, keeping a SavedData_Character record in
 * step with live copies of its skills, opinions, five killing states, thirst, XP and level, and
 * traits. Awake builds a default record and blank states; Load may swap in a loaded record, and
 * Init then rebuilds every value from whichever record is current, in a fixed order. Most setters
 * write straight back into _SavedData and raise a lazily created event. Pointer input on the pose
 * objects runs a drag-and-drop flow through the slot-picking mode, and that flow ends in the
 * CurrentSlot setter. A death moves from OnDeath to OnDeathCoroutine to FinalizeDeath.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DeadIn.Battle;
using SpriterDotNet;
using SpriterDotNetUnity;
using CydaRex;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

/// <summary>
/// Overrides LivingEntity's Awake, Init, naming, death, graph and pointer hooks, and adds the
/// camp-specific data described below.
/// </summary>
public class CharacterEntity : LivingEntity
{
    //- Appearance-------------------------------------------------------------
    [Header("Infos")]
    [SerializeField]
    private DataCharacterInfos _infos = null;

    [Header("Tooltips")]
    [SerializeField]
    private DataFloatToColorTable _tooltipsSkillValueToColor;
    /// <summary>
    /// Maps a state value to the color used in GetStateTooltipText and GetColoredStateValue.
    /// </summary>
    [SerializeField]
    private DataFloatToColorTable _tooltipsStateValueToColor;

    [Header("Level")]
    private float _xp = 0f;
    /// <summary>
    /// Backing field for _Level, which AddToXp and LevelUp keep at 99 or below. Assign it through
    /// the property so achievements and the XP event follow.
    /// </summary>
    private int _level;
    /// <summary>
    /// Number of level-ups whose trait has not been chosen yet. LevelUp raises it and SelectTrait
    /// lowers it.
    /// </summary>
    private int _levelUpCount = 0;

    /// <summary>
    /// Rerolls left for the level-up trait selection. It is set to 5 when a first pending level-up
    /// appears and again after each SelectTrait, and _RerollCount keeps it at zero or above.
    /// </summary>
    private int _rerollCount = 0;

    [Header("CampEntitySlots")]
    public CA_SendToCampEntity SendToLastEntityAction;

    [Header("Graphs")]
    [SerializeField]
    public GameObject[] PosesGOs;
    [SerializeField]
    protected Transform VisualsContainerTR;

    [Header("Misc")]
    [SerializeField]
    [Tooltip("Main characters cannot be kicked and cause game over if they die")]
    protected bool _mainCharacter;
    [SerializeField]
    [Tooltip("In how many parts the biography of this character is divided")]
    [FormerlySerializedAs("_partBioNumber")]
    protected int _bioPartsAmount;

    [SerializeField]
    protected int _kickDialogueId = -1;

    /// <summary>
    /// The five states are created at 0 by InitStates and filled by LoadStates. Their save indices
    /// are fixed: Hunger 0, Fatigue 1, Sickness 2, Injury 3, Depression 4. The Set*StateValue
    /// methods rely on the same order.
    /// </summary>
    protected KillingState _hungerState;
    protected KillingState _fatigueState;
    protected KillingState _sicknessState;
    protected KillingState _injuryState;
    protected KillingState _depressionState;

    // No need to save it, we will save the Night States pre-sim values
    public float _HungerPostNightOffset { get; protected set; }
    /// <summary>
    /// Like the hunger offset, InitStates zeroes these and only this class or a subclass can assign
    /// them.
    /// </summary>
    public float _FatiguePostNightOffset { get; protected set; }
    public float _SicknessPostNightOffset { get; protected set; }
    public float _InjuryPostNightOffset { get; protected set; }
    public float _DepressionPostNightOffset { get; protected set; }

    /// <summary>
    /// Keyed by the skill asset's name and filled by InitSkillsDict. The lookups below return a
    /// sentinel for an unknown id: -1, 0, "Error" or null, depending on the method.
    /// </summary>
    protected Dictionary<string, DataCharacterSkill> _skills = new Dictionary<string, DataCharacterSkill>();
    /// <summary>
    /// Keyed by the other character's GameObject name. InitOpinionsDict fills it, and saved values
    /// take priority over data defaults.
    /// </summary>
    protected Dictionary<string, DataCharacterOpinion> _opinions = new Dictionary<string, DataCharacterOpinion>();

    /// <summary>
    /// Thirst level. Zero means no thirst, and levels 1 to 4 each carry a trait that the _Thirst
    /// setter swaps in and out.
    /// </summary>
    protected int _thirst = 0;

    //- OnClick
    protected CampEntitySlot _currentSlot;
    /// <summary>
    /// Slot saved by BackupCampEntitySlot(false) and restored by BackupCampEntitySlot(true).
    /// </summary>
    protected CampEntitySlot _slotBackup;
    /// <summary>
    /// PrepareForFoodSharing(true) sets it to whether hunger is above 0, and Feed clears it once
    /// hunger floors to 0.
    /// </summary>
    public bool _CanEat { get; protected set; }
    /// <summary>
    /// Cached result of GetVisualTop. RefreshVisualTop refreshes it on every pose change, and
    /// _CurrentVisualTopTR fills it lazily.
    /// </summary>
    protected Transform _currentVisualTopTR;

    //- OnDrop
    protected GameObject _dragNDropGhostGO;

    protected E_CharacterPose _currentPose;
    /// <summary>
    /// Display layer taken from the slot. The CurrentSlot setter stores it before it changes
    /// CurrentPose, so that the pose setter's RefreshSortingOrder applies it to the new visual.
    /// </summary>
    protected int _sortingOrderForNextPose;
    /// <summary>
    /// Name of the child transform that GetVisualTop searches for in the visual's hierarchy.
    /// </summary>
    private const string __VISUAL_TOP_TRANSFORM_NAME = "CHARACTER_UI_ROOT";

    protected static float __fadePercentage01;

    protected Color _tintBackup;

    /// <summary>
    /// Holds this character's traits. InitTraits binds it with Init(this) before any trait is added
    /// or loaded.
    /// </summary>
    protected CharacterTraitsManager _traits = new CharacterTraitsManager();

    /// <summary>
    /// True while a drag started by a click or press is running with no button held. LateUpdate
    /// then keeps the ghost on the cursor, and the next click ends the drag.
    /// </summary>
    protected bool _simulateDrag = false;
    /// <summary>
    /// Handle of the pending SimulateDragAfterFrame coroutine. It prevents a second schedule, and
    /// the SimulateDrag setter uses it to cancel the pending one.
    /// </summary>
    protected Coroutine _simulateDragAfterFrameCoroutine;
    /// <summary>
    /// Set by the manager's swap event during a drag. EndDrag then skips the fail sound when no
    /// slot was hit, and clears the flag.
    /// </summary>
    protected bool _slotPickingCharacterSwapped = false;

    /// <summary>
    /// Persisted record behind most of this class's state. Awake creates a default one, Load
    /// replaces it, and Init reads it.
    /// </summary>
    public SavedData_Character _SavedData { get; protected set; }


    /// <summary>
    /// Like the other event fields below, it is created on first access through its public
    /// property, so callers never get null.
    /// </summary>
    private UnityEvent _onDeathFinalized = null;
    private UnityEvent _onCurrentSlotChanged = null;

    private DataSkillEvent _onSkillValueChanged = null;
    private UnityEvent _onLevelUpCountChange = null;
    private UnityEvent _onXpGained = null;
    private StringEvent _onStateValueChanged = null;

    /// <summary>
    /// Raised by OnHover with this character and whether the pointer is over it.
    /// </summary>
    public UnityAction<CharacterEntity, bool> Hovered;

    /// <summary>
    /// False from Awake until Init has finished every step.
    /// </summary>
    public bool _IsFullyInitialized { get; protected set; }

    //- Debug
    public CharacterEntityDebug CustomDebug;

    [System.Serializable]
    public class CharacterEntityDebug
    {
        public enum E_StateDebug
        {
            Hunger,
            Fatigue,
            Sickness,
            Injury,
            Depression,
        }

        public E_StateDebug StateToEdit = E_StateDebug.Hunger;
        /// <summary>
        /// When true, each of the five state setters returns before changing anything, including
        /// statistics and saved values.
        /// </summary>
        public bool Cheat_StatesCantChange = false;
        public float StateValue = 10f;

        public string SkillId = "Strength";
        public float SkillValueOffset = 10f;
        public float SkillXpOffset = 50f;
        public float XpOffset = 3f;
        public int LevelOffset = 1;

        public string TraitIDs_csv = "Strong 1,Dehydration 1";

        public string OpinionOtherCharacterId = "Alejandro";
        public float OpinionOffset = 30f;
    }

//- Monos------------------------------------------------------------------
    protected override void Awake()
    {
        // Marked as not ready until Init has run.
        _IsFullyInitialized = false;

        base.Awake();

        // A record supplied by Load before Awake is kept. Otherwise a default record is seeded
        // with color, sex and the unknown-name flag from _infos, and every other field keeps the
        // SavedData_Character defaults.
        if (_SavedData == null)
        {
            _SavedData = new SavedData_Character();
            _SavedData.Statistics.Color = _infos.PersonalizedColor;
            _SavedData.Statistics.Male = _infos.Male;
            _SavedData.IsNameUnknown = _infos.NameUnknown;
        }

        _simulateDrag = false;

        // Builds the state objects early, so the state getters work before Init, and LoadStates
        // can later overwrite their values.
        InitStates();
    }

    protected void LateUpdate()
    {
        // Handles drags that get no per-frame drag callback: a simulated drag, or this character's
        // real drag while the camera scrolls. In the second case the world moves under a still
        // cursor, so the ghost must be moved anyway.
        if (_simulateDrag || (TPSingleton<CampEntitiesSlotsManager>.Get(false)._SlotPickingMode && TPSingleton<CampEntitiesSlotsManager>.Get(false)._SlotPickingCharacter == this && TPSingleton<ParallaxScrollingCam>.Get(false)._IsScrolling))
        {
            UpdateDrag();
        }
    }

//- Init------------------------------------------------------------------
    public override void Init()
    {
        // Steps run in this order: skills, states, thirst, levels, opinions, traits, misc. Each
        // reads from _SavedData, so Load must come first when restoring a save.
        base.Init();
        // Clears the finalized flag so that FinalizeDeath can run again for this instance after a
        // new Init.
        _IsDeathFinalized = false;

        InitSkillsDict();
        LoadStates();
        // InitThirst assigns the field, not the _Thirst property, so no thirst trait is added or
        // removed while loading; traits come from InitTraits.
        InitThirst();
        // InitLevels assigns through the properties, so the values are written back to the save,
        // XP events fire, and level achievements may unlock.
        InitLevels();
        InitOpinionsDict();
        InitTraits();
        InitMisc();

        _IsFullyInitialized = true;
    }

    /// <summary>
    /// Must be called before Init. It replaces the default record made in Awake, but the state
    /// objects keep 0 until Init's LoadStates.
    /// </summary>
    public void Load(SavedData_Character loadedData)
    {
        _SavedData = loadedData;
    }

    /// <summary>
    /// Left empty: triggers are attached to each pose instance by the overload below, which
    /// InitGraphs calls.
    /// </summary>
    protected override void SetupEventsTriggers()
    {
    }

    /// <summary>
    /// Adds a UIEventTrigger when it is missing, then adds each of the eight handlers. The Contains
    /// checks rely on EventDelegate equality to skip handlers already present, so a repeat call on
    /// the same target adds no duplicates.
    /// </summary>
    protected void SetupEventsTriggers(Transform target)
    {
        UIEventTrigger evtTrigger = TPHelpers.AddComponentIfMissing<UIEventTrigger>(target.gameObject);

        EventDelegate ed_OnClick = new EventDelegate(OnClick);
        if (!evtTrigger.onClick.Contains(ed_OnClick))
        {
            evtTrigger.onClick.Add(ed_OnClick);
        }

        EventDelegate ed_OnHoverOver = new EventDelegate(OnHoverOver);
        if (!evtTrigger.onHoverOver.Contains(ed_OnHoverOver))
        {
            evtTrigger.onHoverOver.Add(ed_OnHoverOver);
        }

        EventDelegate ed_OnHoverOut = new EventDelegate(OnHoverOut);
        if (!evtTrigger.onHoverOut.Contains(ed_OnHoverOut))
        {
            evtTrigger.onHoverOut.Add(ed_OnHoverOut);
        }

        EventDelegate ed_OnDragOut = new EventDelegate(OnDragOut);
        if (!evtTrigger.onDragOut.Contains(ed_OnDragOut))
        {
            evtTrigger.onDragOut.Add(ed_OnDragOut);
        }

        EventDelegate ed_OnDragOver = new EventDelegate(OnDragOver);
        if (!evtTrigger.onDragOver.Contains(ed_OnDragOver))
        {
            evtTrigger.onDragOver.Add(ed_OnDragOver);
        }

        EventDelegate ed_OnDragStart = new EventDelegate(OnDragStart);
        if (!evtTrigger.onDragStart.Contains(ed_OnDragStart))
        {
            evtTrigger.onDragStart.Add(ed_OnDragStart);
        }

        EventDelegate ed_OnDrag = new EventDelegate(OnDrag);
        if (!evtTrigger.onDrag.Contains(ed_OnDrag))
        {
            evtTrigger.onDrag.Add(ed_OnDrag);
        }

        EventDelegate ed_OnDragEnd = new EventDelegate(OnDragEnd);
        if (!evtTrigger.onDragEnd.Contains(ed_OnDragEnd))
        {
            evtTrigger.onDragEnd.Add(ed_OnDragEnd);
        }
    }

    public override void LoadPotentialSavedCActionsInfo()
    {
    }

    protected void InitMisc()
    {
        IsNameUnknown = _SavedData.IsNameUnknown;
    }

//- Appearance------------------------------------------------------------
    public DataCharacterInfos _Infos { get { return _infos; } }
    /// <summary>
    /// Localized through the key "CharacterTitle_" followed by the GameObject name.
    /// </summary>
    public string _Title { get { return Localization.Get("CharacterTitle_" + this.name); } }

    // Override name property to return question marks if name is unknown
    public override string _Name
    {
        get
        {
            // Shows "???" while the name is unknown, so every caller of _Name gets the masked
            // form.
            return (IsNameUnknown) ? "???" : base._Name;
        }
    }

    /// <summary>
    /// Stored only in _SavedData, so the flag persists with the save.
    /// </summary>
    public bool IsNameUnknown
    {
        get
        {
            return _SavedData.IsNameUnknown;
        }

        set
        {
            _SavedData.IsNameUnknown = value;
        }
    }

    /// <summary>
    /// Coroutine that ends at once if the camera is already scrolling, a popup is visible, the
    /// character is dead or it has no slot. Otherwise it waits for the owner entity's AutoScrollTo
    /// with the same duration, where -1 is passed on unchanged.
    /// </summary>
    public IEnumerator AutoScrollCamTo(float duration = -1f)
    {
        // Return if the camera is already scrolling or if it doesn't make sense to center it on the entity
        if (TPSingleton<ParallaxScrollingCam>.Get(false)._IsScrolling ||
            TPSingleton<Logic>.Get(false).IsAnyPopupVisible ||
            _IsDead ||
            CurrentSlot == null)
        {
            yield break;
        }

        yield return CurrentSlot._OwnerEntity.AutoScrollTo(duration);
    }

    //- Getters
    public bool _MainCharacter
    {
        get
        {
            // A character flagged as main still reports false in endless mode.
            return _mainCharacter && !TPSingleton<Logic>.Get(false)._EndlessMode;
        }
    }

    public bool _IsMale { get { return _SavedData.Statistics.Male; } }
    public int KickDialogueId { get { return _kickDialogueId; } }

    /// <summary>
    /// Records the cause and the current day in the statistics, then queues the character on
    /// CharactersManager. The popup, achievements and removal wait for FinalizeDeath.
    /// </summary>
    protected override void OnDeath()
    {
        _SavedData.Statistics.DeathCause = _DeathCause;
        _SavedData.Statistics.DaysSurvived = TPSingleton<DayManager>.Get(false)._DayNumber;
        TPSingleton<CharactersManager>.Get(false).AddToUnfinalizedDeadCharacters(this);
    }

    /// <summary>
    /// Runs once per death: it returns unless the character is dead and not yet finalized. It shows
    /// the death popup and sound, sets the flag, clears the slot, raises _OnDeathFinalized, reports
    /// achievement and analytics, then removes the character from CharactersManager.
    /// </summary>
    public void FinalizeDeath()
    {
        if (!_IsDead || _IsDeathFinalized)
        {
            return;
        }

        TPSingleton<Logic>.Get(false).PopupsRef.CharacterDeathPopup.PrepareContent(this);
        TPSingleton<Logic>.Get(false).PopupsRef.CharacterDeathPopup.Display();

        TPSingleton<SoundManager>.Get(false).PlayCharacterDeadSound();

        _IsDeathFinalized = true;

        // Setting null runs the CurrentSlot setter: it frees the slot, blanks the saved SlotId,
        // detaches the transform and deactivates the GameObject.
        if (CurrentSlot != null)
        {
            CurrentSlot = null;
        }

        _OnDeathFinalized.Invoke();

        // Steam achievement
        if (TPSingleton<SteamStatsAndAchievements>.Get())
        {
            // One achievement covers the "Kicked" cause, another the two murder causes, and a
            // third any other cause.
            if (_DeathCause == "Kicked")
            {
                TPSingleton<SteamStatsAndAchievements>.Get(false).UnlockAchievement("Recruitment_02");
            }
            else if (_DeathCause == "Murdered" || _DeathCause == "EirikAssassinated")
            {
                TPSingleton<SteamStatsAndAchievements>.Get(false).UnlockAchievement("Story_08");
            }
            else
            {
                TPSingleton<SteamStatsAndAchievements>.Get(false).UnlockAchievement("Fails_04");
            }
        }

        // Analytics
        if (TPSingleton<UnityAnalyticsIntegration>.Get())
        {
            TPSingleton<UnityAnalyticsIntegration>.Get(false).SendCharacterDeadEvent(this);
        }

        TPSingleton<CharactersManager>.Get(false).RemoveCharacter(this);
    }

    public UnityEvent _OnDeathFinalized
    {
        get
        {
            if (_onDeathFinalized == null)
            {
                _onDeathFinalized = new UnityEvent();
            }

            return _onDeathFinalized;
        }
    }

    /// <summary>
    /// When another death popup is open, waits for it to close plus the transition time, so death
    /// popups follow one another. In daytime it then hides other popups, finalizes, and waits until
    /// this popup closes, so a caller that yields on it resumes only after dismissal.
    /// </summary>
    public IEnumerator OnDeathCoroutine()
    {
        if (TPSingleton<Logic>.Get(false).PopupsRef.CharacterDeathPopup._Visible)
        {
            yield return TPSingleton<Logic>.Get(false).PopupsRef.CharacterDeathPopup.WaitForClosure();
            yield return new WaitForSeconds(TPSingleton<Logic>.Get(false).PopupsRef.CharacterDeathPopup._TransitionTimeBetweenPopups);
        }

        if (!TPSingleton<DayManager>.Get(false)._IsNight)
        {
            TPSingleton<Logic>.Get(false).HideAllPopups();
        }

        FinalizeDeath();

        yield return TPSingleton<Logic>.Get(false).PopupsRef.CharacterDeathPopup.WaitForClosure();
    }

//- States------------------------------------------------------------
    ///Camp slots
    public CampEntitySlot CurrentSlot
    {
        get
        {
            return _currentSlot;
        }

        set
        {
            if (_currentSlot == value)
            {
                return;
            }

            // Reset infos from last slot
            if (_currentSlot != null)
            {
                _currentSlot.AssignedCharacter = null;

                //Update the send to last entity action whenever this entity swap between slot
                if (SendToLastEntityAction != null && !TPSingleton<DayManager>.Get(false)._AdvancingTime && _currentSlot._OwnerEntity.gameObject.activeInHierarchy)
                {
                    if (_currentSlot._OwnerEntity._Action != null)
                    {
                        SendToLastEntityAction.TargetEntityId = _currentSlot._OwnerEntity.name;
                    }
                    else
                    {
                        SendToLastEntityAction.TargetEntityId = "Shelter";
                    }
                }
            }

            // The new slot is stored before the pose is applied, so the pose setter and
            // _CharacterVisual work on the right visual.
            _currentSlot = value;

            if (_currentSlot != null)
            {
                _currentSlot.AssignedCharacter = this;
                _SavedData.SlotId = _currentSlot._Id;

                transform.parent = _currentSlot._OwnerEntity.transform;
                transform.position = _currentSlot._CharacterPos;
                // The sorting order must be stored before CurrentPose, because the pose setter
                // copies _sortingOrderForNextPose into the new visual.
                _sortingOrderForNextPose = _currentSlot._ContentDisplayLayer;
                CurrentPose = _currentSlot._CharacterPose;
                CurrentDirection = _currentSlot._CharacterDirection;
                // Scale and tint are set after the pose change because _CharacterVisual returns
                // the component of the pose that is current now.
                _CharacterVisual.transform.localScale = _currentSlot._CharacterScale;
                _CharacterVisual.Color = _currentSlot._CharacterTint;

                if (!gameObject.activeSelf)
                {
                    gameObject.SetActive(true);
                }
            }
            else
            {
                // Without a slot the character is detached, untinted and hidden. The empty SlotId
                // saves it as unplaced.
                _SavedData.SlotId = string.Empty;

                transform.parent = null;
                transform.localPosition = Vector3.zero;
                _CharacterVisual.Color = Color.white;
                gameObject.SetActive(false);
            }

            _OnCurrentSlotChanged.Invoke();
        }
    }

    public UnityEvent _OnCurrentSlotChanged
    {
        get
        {
            if (_onCurrentSlotChanged == null)
            {
                _onCurrentSlotChanged = new UnityEvent();
            }

            return _onCurrentSlotChanged;
        }
    }

    /// <summary>
    /// With false, the current slot is remembered. With true, it is restored and the backup is
    /// cleared; if the backup is null, the character leaves its slot and is hidden. Dead characters
    /// are ignored.
    /// </summary>
    public void BackupCampEntitySlot(bool restore)
    {
        if (_IsDead)
        {
            return;
        }

        if (restore)
        {
            CurrentSlot = _slotBackup;
            _slotBackup = null;
        }
        else
        {
            _slotBackup = CurrentSlot;
        }
    }

//- OnDrop--------------------------------------------------------------------
    public bool StartDrag()
    {
        // Returns false, without any side effects, while another drag is in picking mode, time is
        // advancing or a popup is open. The SimulateDrag setter uses that result to undo its flag.
        if (TPSingleton<CampEntitiesSlotsManager>.Get(false)._SlotPickingMode ||
            TPSingleton<DayManager>.Get(false)._AdvancingTime ||
            TPSingleton<Logic>.Get(false).IsAnyPopupVisible)
        {
            return false;
        }

        if (_extendedDebug.Logs)
        {
            TPDebug.Log("StartDrag", this);
        }

        TPSingleton<SoundManager>.Get(false).PlayDragSound();

        // Enters picking mode for this character and listens for the manager's swap event. EndDrag
        // removes that listener.
        TPSingleton<CampEntitiesSlotsManager>.Get(false).EnableCharacterSlotPickingMode(this);
        TPSingleton<CharactersManager>.Get(false)._OnSlotPickingCharacterSwapped.AddListener(OnSlotPickingCharacterSwapped);

        if (CurrentSlot != null)
        {
            CurrentSlot._OwnerEntity.ForceHUDSlotsActivation(true);
        }

        int standingPoseIndex = TPHelpers.EnumAsIndex(E_CharacterPose.Standing);

        // The standing entry is the instance made by InitGraphs, which is inactive, so the clone
        // must be activated. Its collider is turned off so it does not sit between the pointer and
        // the slot under it. Its alpha is 0.7 and it uses the slot sorting layer.
        if (PosesGOs.Length > standingPoseIndex && PosesGOs[standingPoseIndex] != null)
        {
            _dragNDropGhostGO = Instantiate(PosesGOs[standingPoseIndex]);
            _dragNDropGhostGO.transform.localScale = new Vector3(1f, 1f, 1f);

            _dragNDropGhostGO.GetComponent<Collider2D>().enabled = false;
            SpriterDotNetBehaviour cVisual = _dragNDropGhostGO.GetComponent<SpriterDotNetBehaviour>();
            cVisual.Color = new Color(1f, 1f, 1f, 0.7f);
            cVisual.SortingLayer = "Camp_Slots";
            cVisual.SortingOrder = 1;

            _dragNDropGhostGO.SetActive(true);
        }

        // The HUD stays hidden for the whole drag, and EndDrag shows it again.
        TPSingleton<HudDisplayManager>.Get(false).EnableHUD(false);

        return true;
    }

    public void UpdateDrag()
    {
        // No-op outside picking mode or during time advancement, so a stray call after EndDrag
        // does nothing.
        if (!TPSingleton<CampEntitiesSlotsManager>.Get(false)._SlotPickingMode || TPSingleton<DayManager>.Get(false)._AdvancingTime)
        {
            return;
        }

        //Fetch and set new mouse pos
        Vector3 mp = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
        if (_dragNDropGhostGO != null)
        {
            _dragNDropGhostGO.transform.position = new Vector3(mp.x, mp.y, _CharacterVisual.transform.position.z);
        }
    }

    public void EndDrag()
    {
        // Like UpdateDrag, ignored outside picking mode or during time advancement, so a second
        // EndDrag does nothing.
        if (!TPSingleton<CampEntitiesSlotsManager>.Get(false)._SlotPickingMode || TPSingleton<DayManager>.Get(false)._AdvancingTime)
        {
            return;
        }

        if (_extendedDebug.Logs)
        {
            TPDebug.Log("EndDrag", this);
        }

        CampEntitySlot target = null;
        // The drop target is the slot on the last object under the current touch. A touch with id
        // -2 never gives a target here.
        if ( UICamera.currentTouch != null && UICamera.currentTouch.last != null && UICamera.currentTouchID != -2)
        {
            target = UICamera.currentTouch.last.GetComponent<CampEntitySlot>();
        }

        Destroy(_dragNDropGhostGO);
        _dragNDropGhostGO = null;
        // Picking mode is left before any slot change, so the slot setters below run outside the
        // drag.
        TPSingleton<CampEntitiesSlotsManager>.Get(false).EnableCharacterSlotPickingMode(null);

        if (target != null)
        {
            TPSingleton<SoundManager>.Get(false).PlayDropSound();
            // Swap example: A sits in S1 and is dropped on S2, where B sits. A is set to null
            // first, which frees S1; B then moves to S1, which frees S2; finally A takes S2.
            // Dropping on A's own slot does nothing, because the setter ignores the same value.
            if (target.AssignedCharacter != null && target.AssignedCharacter != this)
            {
                // Swapping characters is done my moving the other one to this character slot
                CampEntitySlot tempBackup = CurrentSlot;
                CurrentSlot = null;
                target.AssignedCharacter.CurrentSlot = tempBackup;
            }

            CurrentSlot = target;
        }
        // SlotPickingCharacterSwapped is true if the player dropped a character in a full entity but not on a slot directly
        else if (!_slotPickingCharacterSwapped)
        {
            TPSingleton<SoundManager>.Get(false).PlayDropFailSound();
        }

        // Reset for the next drag, after it has been used to choose whether the fail sound plays.
        _slotPickingCharacterSwapped = false;

        OnHoverOut();
        TPSingleton<CharactersManager>.Get(false)._OnSlotPickingCharacterSwapped.RemoveListener(OnSlotPickingCharacterSwapped);

        TPSingleton<HudDisplayManager>.Get(false).EnableHUD(true);
    }

    public bool SimulateDrag
    {
        get
        {
            return _simulateDrag;
        }

        // Ignores a value that does not change, and ignores any change while a popup is open, so
        // the flag keeps its old value. A pending after-frame start is cancelled before the new
        // value takes effect.
        set
        {
            if (_simulateDrag == value)
            {
                return;
            }

            // Return if a popup is open
            if (TPSingleton<Logic>.Get(false).IsAnyPopupVisible)
            {
                return;
            }

            _simulateDrag = value;

            if (_simulateDragAfterFrameCoroutine != null)
            {
                StopCoroutine(_simulateDragAfterFrameCoroutine);
                _simulateDragAfterFrameCoroutine = null;
            }

            if (_simulateDrag)
            {
                // If for some reason the character could not go into drag mode, stop the simulation on the wrong frameground
                if (!StartDrag())
                {
                    _simulateDrag = false;
                }
            }
            else
            {
                // Turning off a simulated drag drops the character wherever the cursor is, through
                // the same EndDrag as a real drag.
                EndDrag();
            }
        }
    }

    // Means 'being dragged' for real, it cannot only be "SimulateDrag"
    public bool _BeingReallyDragged
    {
        get
        {
            // True only for a held drag, where this is the picking character and the drag is not
            // simulated.
            return TPSingleton<CampEntitiesSlotsManager>.Get(false)._SlotPickingCharacter == this && !_simulateDrag;
        }
    }

    /// <summary>
    /// Schedules at most one start at a time, and later calls are ignored while one is pending.
    /// </summary>
    public void SimulateDragAfterFrame()
    {
        if (_simulateDragAfterFrameCoroutine != null)
        {
            return;
        }

        _simulateDragAfterFrameCoroutine = StartCoroutine(SimulateDragAfterFrameInternal());
    }

    public IEnumerator SimulateDragAfterFrameInternal()
    {
        // Waits until the end of the current frame, so the simulated drag begins after this
        // frame's input handling.
        yield return new WaitForEndOfFrame();
        SimulateDrag = true;
        _simulateDragAfterFrameCoroutine = null;
    }

    // Means that the character being dragged is the current character
    private void OnSlotPickingCharacterSwapped()
    {
        _slotPickingCharacterSwapped = true;
    }

    /// <summary>
    /// Does nothing unless this character is the one being dragged. Otherwise it ends the drag in
    /// the way that matches how it was started.
    /// </summary>
    public void StopDraggingNoMatterHow()
    {
        if (TPSingleton<CampEntitiesSlotsManager>.Get(false)._SlotPickingCharacter != this)
        {
            return;
        }

        if (SimulateDrag)
        {
            SimulateDrag = false;
        }
        else
        {
            EndDrag();
        }
    }

    public void SendToCampEntity(string targetEntityId)
    {
        // A missing or inactive target entity is ignored. Otherwise the entity places the
        // character in its first free slot, which in turn runs the CurrentSlot setter.
        CampEntity target = TPSingleton<Logic>.Get(false).CampRoom.GetCampEntity(targetEntityId);

        if (target == null || !target.gameObject.activeInHierarchy)
        {
            return;
        }

        target.PlaceCharacterInFirstSlotAvailable(this);
    }

//- OnClick-----------------------------------------------------------------
    protected override void InitGraphs()
    {
        if (VisualsContainerTR == null)
        {
            TPDebug.LogError("InitGraphs() problem => VisualsContainerTR is null. Aborting..", this);
            return;
        }

        // Each non-null prefab entry is replaced by an instance under the container, with unit
        // scale and zero local position, pointer triggers attached, and the object hidden. The
        // CurrentPose setter later shows exactly one of them.
        for (int i = 0; i < PosesGOs.Length; ++i)
        {
            if (PosesGOs[i] != null)
            {
                PosesGOs[i] = Instantiate(PosesGOs[i]);
                PosesGOs[i].transform.parent = VisualsContainerTR;
                PosesGOs[i].transform.localScale = new Vector3(1f, 1f, 1f);
                PosesGOs[i].transform.localPosition = Vector3.zero;
                SetupEventsTriggers(PosesGOs[i].transform);
                PosesGOs[i].SetActive(false);
            }
        }
    }

    public string _PortraitBgSmallSpriteName
    {
        get
        {
            // For a GameObject named X this yields "UI_CharacterPortrait_Small_X_Back"; the Front
            // variant below differs only in its last part.
            return string.Format("UI_CharacterPortrait_{0}_{1}_{2}", E_Size.Small, this.name, "Back");
        }
    }

    public string _PortraitFgSmallSpriteName
    {
        get
        {
            return string.Format("UI_CharacterPortrait_{0}_{1}_{2}", E_Size.Small, this.name, "Front");
        }
    }

    public Color _PersonalizedColor
    {
        get
        {
            // Read from the saved statistics, which Awake seeds from _infos for a new record.
            return _SavedData.Statistics.Color;
        }
    }

    public E_CharacterPose CurrentPose
    {
        get
        {
            return _currentPose;
        }

        set
        {
            // The Error pose is ignored, so the old pose stays visible.
            if (value == E_CharacterPose.Error)
            {
                return;
            }

            // The old pose object is hidden first. The guard skips an index of -1 and entries
            // beyond the array.
            int currentPoseIndex = TPHelpers.EnumAsIndex(_currentPose);

            // Disable current pose visual
            if (currentPoseIndex != -1 && PosesGOs.Length > currentPoseIndex && PosesGOs[currentPoseIndex] != null)
            {
                PosesGOs[currentPoseIndex].SetActive(false);
            }

            _currentPose = value;
            // Both refreshes read _CharacterVisual, which now follows the new pose, so they apply
            // to the visual that is about to be shown.
            RefreshSortingOrder();
            RefreshVisualTop();

            // Enable new pose visual
            currentPoseIndex = TPHelpers.EnumAsIndex(_currentPose);
            if (PosesGOs.Length > currentPoseIndex && PosesGOs[currentPoseIndex] != null)
            {
                PosesGOs[currentPoseIndex].SetActive(true);
            }
        }
    }

    public E_CharacterDirection CurrentDirection
    {
        get
        {
            // Direction comes from the sign of the local x scale, and zero counts as Right. A
            // scale of (2, 1, 1) set to Left becomes (-2, 1, 1); set back to Right, it becomes (2,
            // 1, 1) again, so the magnitude is kept.
            return transform.localScale.x < 0f ? E_CharacterDirection.Left : E_CharacterDirection.Right;
        }

        set
        {
            if (value == E_CharacterDirection.Left)
            {
                transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
            }
            else
            {
                transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
            }
        }
    }

    public int _SortingOrder
    {
        get
        {
            // Reads and writes the current pose's visual only; other pose objects keep their own
            // sorting order.
            return _CharacterVisual.SortingOrder;
        }

        set
        {
            _CharacterVisual.SortingOrder = value;
        }
    }

    public void RefreshSortingOrder()
    {
        // Applies the layer taken from the last slot.
        _SortingOrder = _sortingOrderForNextPose;
    }

    // Needs to be called on sprites or other graphical object changes
    public void RefreshVisualTop()
    {
        // May store null when the current visual has no child with the marker name.
        _currentVisualTopTR = GetVisualTop(_CharacterVisual.transform);
    }

    public Transform _CurrentVisualTopTR
    {
        get
        {
            // A null cache is retried on each read, and the visual root stands in when no marker
            // child exists, so callers never get null from here.
            if (_currentVisualTopTR == null)
            {
                _currentVisualTopTR = GetVisualTop(_CharacterVisual.transform);
            }

            return (_currentVisualTopTR != null) ? _currentVisualTopTR : _CharacterVisual.transform;
        }
    }

    public static Transform GetVisualTop(Transform root)
    {
        return TPHelpers.RecursiveFind(root, __VISUAL_TOP_TRANSFORM_NAME);
    }

    public SpriterDotNetBehaviour _CharacterVisual
    {
        get
        {
            // GetComponent runs on every read, so the result follows pose changes without any
            // cache to clear.
            return PosesGOs[TPHelpers.EnumAsIndex(CurrentPose)].GetComponent<SpriterDotNetBehaviour>();
        }
    }

    public override Vector2 GetTop(bool nguiSpace = false, bool addDisplayOffset = false)
    {
        // The position starts in viewport coordinates (0 to 1) of the top anchor. It is converted
        // to NGUI space when asked, and the name offset is added last, so the offset is in
        // whichever space was chosen.
        Vector2 pos = Camera.main.WorldToViewportPoint(_CurrentVisualTopTR.position);

        if (nguiSpace)
        {
            pos = TPSingleton<WorldToUiSpaceConverter>.Get(false).ViewportToNGUISpace(pos);
        }

        if (addDisplayOffset)
        {
            pos += NameDisplayOffset;
        }

        return pos;
    }

//- Skills---------------------------------------------------------------
    private void InitSkillsDict()
    {
        Vector2 slot_x_skl_lvl;
        DataCharacterSkill skill;

        // Saved skills are rebuilt from the saved Vector2, where x is the base value and y the XP,
        // matching the order UpdateSkill receives. A skill missing from the save is built from
        // data, randomized and then saved, so its random variation is rolled only once.
        for (int i = 0; i < _infos.DataCharacterSkills.Skills.Count; i++)
        {
            string skillId = _infos.DataCharacterSkills.Skills[i].Skill.name;
            
            // Create instance from savedData
            bool isInSavedData = _SavedData.Skills.TryGetValue(skillId, out slot_x_skl_lvl);
            
            if (isInSavedData)
            {
                skill = new DataCharacterSkill(_infos.DataCharacterSkills.Skills[i].Skill, slot_x_skl_lvl.x, slot_x_skl_lvl.y);
            }
            // Load skill based on the character data and other modifiers
            else
            {
                skill = new DataCharacterSkill(_infos.DataCharacterSkills.Skills[i]);
                InitSkill(skill);
                _SavedData.UpdateSkill(skillId, skill.GetBaseValue(false), skill.GetXp());
            }
            
            _skills[skillId] = skill;

            // Only skills restored from the save trigger the maxed-out skill achievement check
            // here.
            if (isInSavedData && TPSingleton<SteamStatsAndAchievements>.Get())
            {
                TPSingleton<SteamStatsAndAchievements>.Get(false).CheckMaxedOutSkillAchievement(this, skillId);
            }
        }
    }

    // Only learnable skills get a random variation of their starting value
    private void InitSkill(DataCharacterSkill skill)
    {
        if (skill.Skill._Type == E_SkillType.Learnable)
        {
            // When the bounds are integers, Unity's Random.Range leaves out the maximum, so the +1
            // keeps the range symmetric: a limit V gives an offset from -V to V inclusive.
            skill.AddToValue(Random.Range(-DataLookup.__MAX_SKILL_RANDOM_VARIATION,
                                                        DataLookup.__MAX_SKILL_RANDOM_VARIATION + 1));
        }
    }

    /// <summary>
    /// Returns -1 for an unknown id. SkillCheck and CommonSkillCheck treat that value as a missing
    /// skill; the next four getters share the sentinel.
    /// </summary>
    public float GetSkillBaseValue(string skillId, bool roundValue = false)
    {
        DataCharacterSkill skill;

        if (!_skills.TryGetValue(skillId, out skill))
        {
            return -1f;
        }

        return skill.GetBaseValue(roundValue);
    }

    public float GetSkillOriginalValue(string skillId, bool roundValue = false, bool clamped = true)
    {
        DataCharacterSkill skill;

        if (!_skills.TryGetValue(skillId, out skill))
        {
            return -1f;
        }

        // Passes this character to DataCharacterSkill, which uses it when computing the value, as
        // the modified and action-modifier getters below also do.
        return skill.GetOriginalValue(this, roundValue, clamped);
    }

    public float GetSkillModifiedValue(string skillId, bool roundValue = false, bool clamped = true)
    {
        DataCharacterSkill skill;

        if (!_skills.TryGetValue(skillId, out skill))
        {
            return -1f;
        }

        return skill.GetModifiedValue(this, roundValue, clamped);
    }

    public float GetSkillActionModifier(string skillId)
    {
        DataCharacterSkill skill;

        if (!_skills.TryGetValue(skillId, out skill))
        {
            return -1f;
        }

        return skill.GetActionModifier(this);
    }

    public float GetSkillDisplayActionModifier(string skillId)
    {
        DataCharacterSkill skill;

        if (!_skills.TryGetValue(skillId, out skill))
        {
            return -1f;
        }

        return skill.GetDisplayActionModifier(this);
    }

    /// <summary>
    /// The three XP getters return 0, not -1, for an unknown id.
    /// </summary>
    public float GetSkillXpAsPercentage01(string skillId)
    {
        DataCharacterSkill skill;

        if (!_skills.TryGetValue(skillId, out skill))
        {
            return 0f;
        }

        return skill.GetXpAsPercentage01();
    }

    public float GetSkillXp(string skillId)
    {
        DataCharacterSkill skill;

        if (!_skills.TryGetValue(skillId, out skill))
        {
            return 0f;
        }

        return skill.GetXp();
    }

    public float GetSkillXpThresholdForNextLevel(string skillId)
    {
        DataCharacterSkill skill;

        if (!_skills.TryGetValue(skillId, out skill))
        {
            return 0f;
        }

        return skill.GetXpThresholdForNextLevel();
    }

    public string GetSkillName(string skillId)
    {
        DataCharacterSkill skill;

        if (!_skills.TryGetValue(skillId, out skill))
        {
            return "Error";
        }

        return skill.Skill._Name;
    }

    [DevConsoleCommand]
    public void AddToSkillValue(string skillId, float offset, bool dontLog = false)
    {
        DataCharacterSkill skill;

        if (!_skills.TryGetValue(skillId, out skill))
        {
            return;
        }

        // The value before the change is captured rounded and unclamped, so the log entry compares
        // it with the value after in the same form.
        float originalValueBackup = skill.GetOriginalValue(this, true, false);

        // Only whole points are applied: an offset of 2.6 becomes 3.
        offset = Mathf.Round(offset);

        skill.AddToValue(offset);

        if (TPSingleton<SteamStatsAndAchievements>.Get())
        {
            TPSingleton<SteamStatsAndAchievements>.Get(false).CheckMaxedOutSkillAchievement(this, skillId);
        }

        // The change is announced before it is saved. Listeners read the live skill object, not
        // the save.
        _OnSkillValueChanged.Invoke(skill.Skill);
        _SavedData.UpdateSkill(skillId, skill.GetBaseValue(false), skill.GetXp());

        if (!dontLog)
        {
            TPSingleton<EffectsLog>.Get(false).AddDynamicLogEntry(new DLE_SkillOffset(this, skill.Skill.name, originalValueBackup, skill.GetOriginalValue(this, true, false)));
        }
    }

    public bool SkillCheck(string skillId)
    {
        // An unknown id returns false with an error, and the statistics stay unchanged.
        float skillValue = GetSkillModifiedValue(skillId, roundValue: false);

        if (skillValue == -1f)
        {
            TPDebug.LogError(string.Format("Can't SkillCheck() for skillId \"{0}\" because this id doesn't exist! Aborting..", skillId), this);
            return false;
        }

        // The skill value is a percent, so it is turned into the probability RandomBool takes, as
        // CommonSkillCheck does.
        bool result = RandomManager.RandomBool(skillValue / 100f, forceDefault: false);

        Debug.Log(string.Format("Skillcheck - skillVal : {0} = {1}", skillValue, ((result) ? "Success" : "Fail")));

        // Every finished check counts in the statistics, and successes count again in a separate
        // counter.
        _SavedData.Statistics.SkillCheckCount++;

        if (result)
        {
            _SavedData.Statistics.SkillCheckSucceededCount++;
        }

        return result;
    }

    public void SkillCheckWithEffects(string skillId, Constants.CharacterTargetsDelegate onSuccess, Constants.CharacterTargetsDelegate onFail)
    {
        if (SkillCheck(skillId))
        {
            // Wraps this character in a one-element list so that both callbacks share the group
            // signature.
            onSuccess.Invoke(new List<CharacterEntity> { this });
        }
        else
        {
            onFail.Invoke(new List<CharacterEntity> { this });
        }
    }

    // Statically called (Common Action)
    // This is the one version of SkillCheck that can handle multiple characters effect
    public static bool CommonSkillCheck(List<CharacterEntity> targets, string skillId)
    {
        // Null entries are skipped. Any target that lacks the skill aborts the whole check with
        // false before any statistic changes. An empty or all-null list also returns false with no
        // statistics.
        float skillValue = 0f;
        float charSkillValue;
        int add = 0;

        for (int i = 0; i < targets.Count; ++i)
        {
            if (targets[i] == null)
            {
                continue;
            }

            charSkillValue = targets[i].GetSkillModifiedValue(skillId);

            if (charSkillValue == -1f)
            {
                TPDebug.LogError(string.Format("Can't CommonSkillCheck() for skillId \"{0}\" on character \"{1}\" because this id doesn't exist! Aborting..", skillId, targets[i]._Name), targets[i]);
                return false;
            }

            skillValue += charSkillValue;
            add += 1;
        }

        if (add == 0)
        {
            return false;
        }

        // The roll uses the average modified value. Targets at 60 and 80 average 70, giving a 0.7
        // chance.
        skillValue /= add;

        bool result = RandomManager.RandomBool(skillValue / 100f, forceDefault: false);

        // A single roll decides for the whole group, and every non-null target records the same
        // result.
        for (int i = 0; i < targets.Count; ++i)
        {
            if (targets[i] == null)
            {
                continue;
            }

            targets[i]._SavedData.Statistics.SkillCheckCount++;

            if (result)
            {
                targets[i]._SavedData.Statistics.SkillCheckSucceededCount++;
            }
        }

        return result;
    }

    public static void CommonSkillCheckWithEffects(List<CharacterEntity> targets, string skillId, Constants.CharacterTargetsDelegate onSuccess, Constants.CharacterTargetsDelegate onFail)
    {
        if (CommonSkillCheck(targets, skillId))
        {
            onSuccess.Invoke(targets);
        }
        else
        {
            onFail.Invoke(targets);
        }
    }

    protected void AddToSkillXp(string skillId, float offset)
    {
        DataCharacterSkill skill;

        if (!_skills.TryGetValue(skillId, out skill))
        {
            return;
        }

        // AddToXp on the skill returns how many skill levels were gained. Each gained level adds
        // one base point through AddToSkillValue, which is logged, and 0.75 character XP through
        // GainStandardXp.
        int levelUp = skill.AddToXp(this, offset);

        if (levelUp > 0)
        {
            AddToSkillValue(skillId, levelUp);
            GainStandardXp(levelUp);
        }
        
        // Saved again after the level-up handling, so the XP left after any level-up is what gets
        // stored.
        _SavedData.UpdateSkill(skillId, skill.GetBaseValue(false), skill.GetXp());
    }

    public void SkillGainStandardXp(string skillId)
    {
        DataCharacterSkill skill;

        if (!_skills.TryGetValue(skillId, out skill))
        {
            return;
        }

        if (_extendedDebug.Logs)
        {
            TPDebug.Log(string.Format("{0}'s {1} skill gained standard Xp for being used.", _Name, skill.Skill._Name), null);
        }

        // Same flow as AddToSkillXp, but the amount of XP comes from the skill's own standard gain
        // for one use.
        int levelUp = skill.GainStandardXp(this);

        if (levelUp > 0)
        {
            AddToSkillValue(skillId, levelUp, dontLog: false);
            GainStandardXp(levelUp);
        }
        
        _SavedData.UpdateSkill(skillId, skill.GetBaseValue(false), skill.GetXp());
    }

    public string GetSkillTooltipText(string skillID)
    {
        DataCharacterSkill skill;

        // Logs an error and returns null for an unknown id, so callers must handle a missing
        // tooltip.
        if (!_skills.TryGetValue(skillID, out skill))
        {
            TPDebug.LogError(string.Format("GetSkillTooltipText() => id \"{0}\" not found! Aborting..", skillID), this);
            return null;
        }

        return skill.GetTooltip(this);
    }

    protected string Format(params string[] campEntities)
    {
        // Joins localized entity names in bold with "/". For ("A", "B") it gives "[b]<name of
        // A>[/b]/[b]<name of B>[/b]". A null or empty argument returns null.
        if (campEntities != null && campEntities.Length > 0)
        {
            string res = string.Format("[b]{0}[/b]", Localization.Get("Entity_Name_" + campEntities[0]));

            for (int i = 1; i < campEntities.Length; i++)
            {
                res = string.Format("{0}/[b]{1}[/b]", res, Localization.Get("Entity_Name_" + campEntities[i]));
            }

            return res;
        }

        return null;
    }

    public string GetSkillCategoryTooltipText(DataSkillCategory category)
    {
        // Title: "CATEGORY INFORMATION"
        string finalTooltip = Localization.Format("TOOLTIP_SkillCategory_Title", category._Name);

        // State effect on total modifier: "Total value modifier per skill: ({0})"
        string signedModifierDisplay = TPHelpers.NguiFormattedSignedAndColoredIntDisplay((int) Mathf.Round(category.GetStatesMultiplier(this)), decompImpacts: false);
        finalTooltip = string.Format("{0}\n\n• {1}", finalTooltip, Localization.Format("TOOLTIP_SkillCategory_EffectTotal", signedModifierDisplay));

        // States effects list: "State Name: ({0})"
        foreach (string stateID in category._StatesAffectingCategory)
        {
            signedModifierDisplay = TPHelpers.NguiFormattedSignedAndColoredIntDisplay((int) Mathf.Round(GetStateMultiplier(stateID)), decompImpacts: false);
            finalTooltip = string.Format("{0}\n    ◦ {1}", finalTooltip, Localization.Format("TOOLTIP_SkillCategory_EffectState", DataLookup.GetStateName(stateID), signedModifierDisplay));
        }

        // Trait effect on XP gain
        List<DataTrait> traitModifiers;
        // The trait XP multiplier is shown as a percentage: 1.25 gives 25 and 0.9 gives -10. The
        // section is left out when the result rounds to 0.
        int traitXPModifier = (int) Mathf.Round((_traits.GetSkillCategoryXPGainMultiplier(out traitModifiers, category.name) - 1f) * 100f);

        // Trait list
        if (traitXPModifier != 0)
        {
            signedModifierDisplay = TPHelpers.NguiFormattedSignedAndColoredIntDisplay(traitXPModifier, decompImpacts: false, colorSign: false);
            finalTooltip = string.Format("{0}\n\n• {1}", finalTooltip, Localization.Format("TOOLTIP_SkillCategory_XPGainMultiplier", signedModifierDisplay));
            finalTooltip = string.Format("{0}\n    ◦ {1}", finalTooltip, Localization.Format("TOOLTIP_TraitsList", PrintTraitList(traitModifiers, ", ", "[i]{0}[/i]")));
        }

        return finalTooltip;
    }

    public DataSkill GetDataSkill(string skillId)
    {
        DataCharacterSkill skill;

        if (!_skills.TryGetValue(skillId, out skill))
        {
            return null;
        }

        // Also covers an entry that was stored as null, so both cases return null.
        if (skill == null)
        {
            return null;
        }

        return skill.Skill;
    }

    public DataSkillEvent _OnSkillValueChanged
    {
        get
        {
            if (_onSkillValueChanged == null)
            {
                _onSkillValueChanged = new DataSkillEvent();
            }

            return _onSkillValueChanged;
        }
    }

//- Levels--------------------------------------------------
    public void InitLevels()
    {
        // Assigned through the properties, so the values are saved back, XP events fire, and the
        // level setter may unlock achievements.
        _Xp = _SavedData.XP;
        _Level = _SavedData.Level;
        _LevelUpCount = _SavedData.LevelUpCount;
        _RerollCount = _SavedData.RerollCount;
    }

    public void AddToXpAndLevelUp(float offset)
    {
        // AddToXp only counts the thresholds crossed; LevelUp then applies them to _Level.
        int levelUp = AddToXp(offset);

        if (levelUp > 0)
        {
            LevelUp(levelUp);
        }
    }

    protected int AddToXp(float offset, int levelOffset = 0)
    {
        // At level 99 no XP is gained and no level-up is reported.
        if (_Level == 99)
        {
            return 0;
        }

        // Reached by recursion when the pending level-ups take the character to 99: XP is pinned
        // at the level-99 threshold (101) and the pending count is returned.
        if (_Level + levelOffset == 99)
        {
            _Xp = GetXpThresholdForLevel(99);
            return levelOffset;
        }

        // The trait multiplier applies only on the first call, so the remainder carried into the
        // recursion is not multiplied again.
        if (levelOffset == 0)
        {
            offset *= _traits.GetXPGainMultiplier();
        }

        // Negative offsets can lower XP down to 0 but never remove a level.
        _Xp = Mathf.Max(0, _Xp + offset);

        // The threshold counts pending level-ups, because _Level itself does not change until
        // LevelUp runs.
        float threshold = GetXpThresholdForLevel(_Level + levelOffset);

        // Worked example at level 3 with 4 XP, a gain of 3 and multiplier 1: XP becomes 7, the
        // threshold is 5, so 2 is carried and XP resets. The recursion at offset 1 reaches 2
        // against a threshold of 6 and returns 1: the character reaches level 4 with 2 XP.
        if (_Xp >= threshold)
        {
            offset = (_Xp - threshold);
            _Xp = 0f;
            levelOffset = AddToXp(offset, levelOffset + 1);
        }

        // Raised once for each recursion step that gets past the caps above.
        _OnXpGained.Invoke();

        return levelOffset;
    }

    public float GetXpThresholdForLevel(int level)
    {
        // Linear thresholds: level 1 needs 3 XP, level 10 needs 12, level 99 needs 101.
        return 2f + level;
    }

    public float GetXpAsPercentage01()
    {
        // Fraction of the current level's threshold. At level 99 the pinned XP makes it 1.
        return _Xp / (GetXpThresholdForLevel(_Level));
    }

    public void GainStandardXp(int skillLevelUpCount)
    {
        // Each skill level-up is worth 0.75 XP before the trait multiplier, so two skill levels
        // give 1.5.
        int levelUp = AddToXp(0.75f * skillLevelUpCount);

        if (levelUp > 0)
        {
            LevelUp(levelUp);
        }
    }

    [DevConsoleCommand]
    public void LevelUp(int nbLevels)
    {
        int levelBackup = _Level;
        // Clamped at 99. Starting at 97, LevelUp(5) reaches 99 and counts a gain of 2.
        _Level = Mathf.Min(_Level + nbLevels, 99);

        // Here we make sure the player get his reroll only once as long as he still has pending level ups
        if (_LevelUpCount == 0 && _Level - levelBackup > 0)
        {
            _RerollCount = 5;
        }

        _LevelUpCount += _Level - levelBackup;

        // Logs the real gain, which is 0 when the character was already at the cap.
        TPSingleton<EffectsLog>.Get(false).AddDynamicLogEntry(new DLE_CharacterLevelOffset(this, _Level - levelBackup));

        // At the cap, XP is pinned to the level-99 threshold, which fills the XP gauge.
        if (_Level == 99)
        {
            _Xp = GetXpThresholdForLevel(99);
            _OnXpGained.Invoke();
        }

        // Analytics
        if (TPSingleton<UnityAnalyticsIntegration>.Get())
        {
            TPSingleton<UnityAnalyticsIntegration>.Get(false).SendLevelUpEvent(this);
        }
    }

    public float _Xp
    {
        get
        {
            return _xp;
        }

        // Every write is mirrored into the save at once.
        protected set
        {
            _xp = value;
            _SavedData.XP = _xp;
        }
    }

    public int _Level
    {
        get
        {
            return _level;
        }

        protected set
        {
            _level = value;
            _SavedData.Level = _level;

            // Steam achievement
            if (TPSingleton<SteamStatsAndAchievements>.Get() && !TPSingleton<DayManager>.Get(false)._AdvancingTime && !TPSingleton<Logic>.Get(false).PopupsRef.DialoguePopup._Visible)
            {
                if (_level >= 5)
                {
                    TPSingleton<SteamStatsAndAchievements>.Get(false).UnlockAchievement("Levels_02");
                }

                if (_level >= 10)
                {
                    TPSingleton<SteamStatsAndAchievements>.Get(false).UnlockAchievement("Levels_03");
                }

                if (_level >= 15)
                {
                    TPSingleton<SteamStatsAndAchievements>.Get(false).UnlockAchievement("Levels_04");
                }
            }

            // Also fires the XP event, so gauges that show the level refresh with it.
            _OnXpGained.Invoke();
        }
    }

    public int _LevelUpCount
    {
        get
        {
            return _levelUpCount;
        }

        // Mirrored to the save, and the change event lets the UI show or hide pending trait
        // choices.
        protected set
        {
            _levelUpCount = value;
            _SavedData.LevelUpCount = _levelUpCount;
            _OnLevelUpCountChange.Invoke();
        }
    }

    public string GetLevelTooltip()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendFormat("[b]{0} {1}[/b]", Localization.Get("Level_gauge"), _Level);
        sb.AppendLine();
        // XP is shown rounded to two decimals: 2.3456 shows as 2.35.
        sb.Append(Localization.Format("TOOLTIP_Level_XP", Mathf.Round(_Xp * 100f) / 100f, GetXpThresholdForLevel(_Level)));

        List<DataTrait> traitModifiers;
        float traitMultiplier = _traits.GetXPGainMultiplier(out traitModifiers);

        sb.AppendLine();
        sb.AppendLine();
        // The XP per skill level-up is 0.75 times the trait multiplier, to two decimals: a
        // multiplier of 1.2 shows 0.9.
        sb.Append(Localization.Format("TOOLTIP_Level_XPGains_SkillLevelUp", Mathf.Round(0.75f * 100f * traitMultiplier) / 100f));
        sb.AppendLine();
        sb.Append(" • " + Localization.Format("TOOLTIP_Skill_BaseValue", 0.75f));

        if (traitModifiers.Count > 0)
        {
            sb.AppendLine();
            // The trait line shows the multiplier as a percentage, so 1.2 appears as 20 with its
            // sign.
            string signedModifierDisplay = TPHelpers.NguiFormattedSignedAndColoredIntDisplay(Mathf.RoundToInt(100f * (traitMultiplier - 1f)), decompImpacts: false, colorSign: false);
            sb.Append(" • " + Localization.Format("TOOLTIP_Skill_TraitModifier", signedModifierDisplay, PrintTraitList(traitModifiers, ", ", "[i]{0}[/i]")));

        }

        return sb.ToString();
    }

    public UnityEvent _OnLevelUpCountChange
    {
        get
        {
            if (_onLevelUpCountChange == null)
            {
                _onLevelUpCountChange = new UnityEvent();
            }

            return _onLevelUpCountChange;
        }
    }

    public UnityEvent _OnXpGained
    {
        get
        {
            if (_onXpGained == null)
            {
                _onXpGained = new UnityEvent();
            }

            return _onXpGained;
        }
    }

//- States--------------------------------------------------
    public void InitStates()
    {
        // Fresh states start at 0 with their ids. Init's LoadStates then overwrites them from the
        // save.
        _hungerState = new KillingState(0f, this, "Hunger");
        _fatigueState = new KillingState(0f, this, "Fatigue");
        _sicknessState = new KillingState(0f, this, "Sickness");
        _injuryState = new KillingState(0f, this, "Injury");
        _depressionState = new KillingState(0f, this, "Depression");

        // Night state offset is set at night from states value to adapt to future states modifiers
        _HungerPostNightOffset = 0f;
        _SicknessPostNightOffset = 0f;
        _FatiguePostNightOffset = 0f;
        _InjuryPostNightOffset = 0f;
        _DepressionPostNightOffset = 0f;
    }

    public void LoadStates()
    {
        // Each state reads its fixed save index and raises its own change event.
        _hungerState.Value = _SavedData.StatesValues[0];
        _OnStateValueChanged.Invoke("Hunger");
        _fatigueState.Value = _SavedData.StatesValues[1];
        _OnStateValueChanged.Invoke("Fatigue");
        _sicknessState.Value = _SavedData.StatesValues[2];
        _OnStateValueChanged.Invoke("Sickness");
        _injuryState.Value = _SavedData.StatesValues[3];
        _OnStateValueChanged.Invoke("Injury");
        _depressionState.Value = _SavedData.StatesValues[4];
        _OnStateValueChanged.Invoke("Depression");

        // Statistics missing from the save are created, seeded with the loaded values, so those
        // values count as the initial increase and maximum.
        if (_SavedData.Statistics.TotalStateIncrease == null)
        {
            _SavedData.Statistics.TotalStateIncrease = new Dictionary<string, float>
            {
                {"Hunger", _hungerState.Value},
                {"Fatigue", _fatigueState.Value},
                {"Sickness", _sicknessState.Value},
                {"Injury", _injuryState.Value},
                {"Depression", _depressionState.Value}
            };
        }

        if (_SavedData.Statistics.MaxStateValue == null)
        {
            _SavedData.Statistics.MaxStateValue = new Dictionary<string, float>
            {
                {"Hunger", _hungerState.Value},
                {"Fatigue", _fatigueState.Value},
                {"Sickness", _sicknessState.Value},
                {"Injury", _injuryState.Value},
                {"Depression", _depressionState.Value}
            };
        }
    }

    // Getters
    public float _HungerStateValue
    {
        get
        {
            return _hungerState.Value;
        }
    }

    public float _FatigueStateValue
    {
        get
        {
            return _fatigueState.Value;
        }
    }

    public float _SicknessStateValue
    {
        get
        {
            return _sicknessState.Value;
        }
    }

    public float _InjuryStateValue
    {
        get
        {
            return _injuryState.Value;
        }
    }

    public float _DepressionStateValue
    {
        get
        {
            return _depressionState.Value;
        }
    }

    /// <summary>
    /// Rejected when the debug cheat is on or the value is unchanged. Values are clamped to 0 to
    /// 100. Only increases add to TotalStateIncrease, and the running maximum is kept. From 40,
    /// setting 55 adds 15; setting 30 adds nothing; setting 130 is clamped to 100 and adds 60.
    /// </summary>
    protected void SetHungerStateValue(float val)
    {
        if (CustomDebug.Cheat_StatesCantChange)
        {
            return;
        }

        if (_hungerState.Value == val)
        {
            return;
        }

        val = Mathf.Clamp(val, 0f, 100f);

        _SavedData.Statistics.TotalStateIncrease["Hunger"] += Mathf.Max(0, val - _hungerState.Value);
        _SavedData.Statistics.MaxStateValue["Hunger"] = Mathf.Max(_SavedData.Statistics.MaxStateValue["Hunger"], val);

        // Save index 0 belongs to hunger, matching the order in LoadStates.
        _SavedData.StatesValues[0] = val;
        _hungerState.Value = val;

        _OnStateValueChanged.Invoke("Hunger");
    }

    /// <summary>
    /// Same steps as SetHungerStateValue, with save index 1.
    /// </summary>
    protected void SetFatigueStateValue(float val)
    {
        if (CustomDebug.Cheat_StatesCantChange)
        {
            return;
        }

        if (_fatigueState.Value == val)
        {
            return;
        }

        val = Mathf.Clamp(val, 0f, 100f);

        _SavedData.Statistics.TotalStateIncrease["Fatigue"] += Mathf.Max(0, val - _fatigueState.Value);
        _SavedData.Statistics.MaxStateValue["Fatigue"] = Mathf.Max(_SavedData.Statistics.MaxStateValue["Fatigue"], val);

        _SavedData.StatesValues[1] = val;
        _fatigueState.Value = val;

        _OnStateValueChanged.Invoke("Fatigue");
    }

    /// <summary>
    /// Same steps as SetHungerStateValue, with save index 2.
    /// </summary>
    protected void SetSicknessStateValue(float val)
    {
        if (CustomDebug.Cheat_StatesCantChange)
        {
            return;
        }

        if (_sicknessState.Value == val)
        {
            return;
        }

        val = Mathf.Clamp(val, 0f, 100f);

        _SavedData.Statistics.TotalStateIncrease["Sickness"] += Mathf.Max(0, val - _sicknessState.Value);
        _SavedData.Statistics.MaxStateValue["Sickness"] = Mathf.Max(_SavedData.Statistics.MaxStateValue["Sickness"], val);

        _SavedData.StatesValues[2] = val;
        _sicknessState.Value = val;

        _OnStateValueChanged.Invoke("Sickness");
    }

    /// <summary>
    /// Same steps as SetHungerStateValue, with save index 3.
    /// </summary>
    protected void SetInjuryStateValue(float val)
    {
        if (CustomDebug.Cheat_StatesCantChange)
        {
            return;
        }

        if (_injuryState.Value == val)
        {
            return;
        }

        val = Mathf.Clamp(val, 0f, 100f);

        _SavedData.Statistics.TotalStateIncrease["Injury"] += Mathf.Max(0, val - _injuryState.Value);
        _SavedData.Statistics.MaxStateValue["Injury"] = Mathf.Max(_SavedData.Statistics.MaxStateValue["Injury"], val);

        _SavedData.StatesValues[3] = val;
        _injuryState.Value = val;

        _OnStateValueChanged.Invoke("Injury");
    }

    /// <summary>
    /// Same steps as SetHungerStateValue, with save index 4.
    /// </summary>
    protected void SetDepressionStateValue(float val)
    {
        if (CustomDebug.Cheat_StatesCantChange)
        {
            return;
        }

        if (_depressionState.Value == val)
        {
            return;
        }

        val = Mathf.Clamp(val, 0f, 100f);

        _SavedData.Statistics.TotalStateIncrease["Depression"] += Mathf.Max(0, val - _depressionState.Value);
        _SavedData.Statistics.MaxStateValue["Depression"] = Mathf.Max(_SavedData.Statistics.MaxStateValue["Depression"], val);

        _SavedData.StatesValues[4] = val;
        _depressionState.Value = val;

        _OnStateValueChanged.Invoke("Depression");
    }

    /// <summary>
    /// Works out the rounded new value, for example 40 + 2.4 gives 42. With doNotAddNow it returns
    /// that value without applying it; otherwise it applies it through the clamping setter and
    /// returns 0.
    /// </summary>
    protected float AddToHungerStateValue(float offset, bool doNotAddNow = false)
    {
        if (_extendedDebug.Logs)
        {
            TPDebug.Log(string.Format("Hunger: {0} => {1}", _HungerStateValue, _HungerStateValue + offset), this);
        }

        float val = Mathf.Round(_HungerStateValue + offset);

        if (doNotAddNow)
        {
            return val;
        }
        
        SetHungerStateValue(val);
        return 0f;
    }

    protected float AddToFatigueStateValue(float offset, bool doNotAddNow = false)
    {
        // Only increases are scaled by the weather's fatigue multiplier; decreases pass unchanged.
        if (offset > 0f)
        {
            offset *= TPSingleton<DayManager>.Get(false)._WeatherManager.GetFatigueGainMultiplier();
        }

        if (_extendedDebug.Logs)
        {
            TPDebug.Log(string.Format("Fatigue: {0} => {1}", _FatigueStateValue, _FatigueStateValue + offset), this);
        }

        float val = Mathf.Round(_FatigueStateValue + offset);

        if (doNotAddNow)
        {
            return val;
        }

        SetFatigueStateValue(val);
        return 0f;
    }

    protected float AddToSicknessStateValue(float offset, bool doNotAddNow = false)
    {
        // Only increases are reduced by Constitution, using the factor 1 - 0.33 * Constitution /
        // 100. At Constitution 60 the factor is 0.802, so an offset of 10 becomes 8.02 and then
        // rounds to 8 in the sum. The Max keeps the offset from going negative.
        if (offset > 0f)
        {
            offset = Mathf.Max(0, offset * (1f - (GetSkillModifiedValue("Constitution") * 0.33f) / 100f));
        }

        if (_extendedDebug.Logs)
        {
            TPDebug.Log(string.Format("Sickness: {0} => {1}", _SicknessStateValue, _SicknessStateValue + offset), this);
        }

        float val = Mathf.Round(_SicknessStateValue + offset);

        if (doNotAddNow)
        {
            return val;
        }

        SetSicknessStateValue(val);
        return 0f;
    }

    protected float AddToInjuryStateValue(float offset, bool doNotAddNow = false)
    {
        // The same Constitution reduction as for sickness, applied to injury increases.
        if (offset > 0f)
        {
            offset = Mathf.Max(0, offset * (1f - (GetSkillModifiedValue("Constitution") * 0.33f) / 100f));
        }
        
        if (_extendedDebug.Logs)
        {
            TPDebug.Log(string.Format("Injury: {0} => {1}", _InjuryStateValue, _InjuryStateValue + offset), this);
        }

        float val = Mathf.Round(_InjuryStateValue + offset);

        if (doNotAddNow)
        {
            return val;
        }

        SetInjuryStateValue(val);
        return 0f;
    }

    protected float AddToDepressionStateValue(float offset, bool doNotAddNow = false)
    {
        // Only increases are scaled by the weather's depression multiplier.
        if (offset > 0f)
        {
            offset *= TPSingleton<DayManager>.Get(false)._WeatherManager.GetDepressionGainMultiplier();
        }

        if (_extendedDebug.Logs)
        {
            TPDebug.Log(string.Format("Depression: {0} => {1}", _DepressionStateValue, _DepressionStateValue + offset), this);
        }

        float val = Mathf.Round(_DepressionStateValue + offset);

        if (doNotAddNow)
        {
            return val;
        }

        SetDepressionStateValue(val);
        return 0f;
    }

    // Normalized
    [DevConsoleCommand]
    public float GetStateValueFromId([CustomStringConverter(typeof(StringToStateIDConverter))] string stateID)
    {
        // Unknown ids log an error and return -1.
        if (stateID == "Hunger")
        {
            return _HungerStateValue;
        }
        else if (stateID == "Fatigue")
        {
            return _FatigueStateValue;
        }
        else if (stateID == "Sickness")
        {
            return _SicknessStateValue;
        }
        else if (stateID == "Injury")
        {
            return _InjuryStateValue;
        }
        else if (stateID == "Depression")
        {
            return _DepressionStateValue;
        }

        TPDebug.LogError(string.Format("GetStateValueFromId() => id \"{0}\" not found!", stateID), this);

        return -1f;
    }

    // Normalized
    [DevConsoleCommand]
    public void SetStateValueFromId([CustomStringConverter(typeof(StringToStateIDConverter))] string stateID, float val, bool dontLog = false)
    {
        float valBackup;
        float valAfter;

        if (stateID == "Hunger")
        {
            valBackup = _HungerStateValue;
            SetHungerStateValue(val);
            valAfter = _HungerStateValue;
        }
        else if (stateID == "Fatigue")
        {
            valBackup = _FatigueStateValue;
            SetFatigueStateValue(val);
            valAfter = _FatigueStateValue;
        }
        else if (stateID == "Sickness")
        {
            valBackup = _SicknessStateValue;
            SetSicknessStateValue(val);
            valAfter = _SicknessStateValue;
        }
        else if (stateID == "Injury")
        {
            valBackup = _InjuryStateValue;
            SetInjuryStateValue(val);
            valAfter = _InjuryStateValue;
        }
        else if (stateID == "Depression")
        {
            valBackup = _DepressionStateValue;
            SetDepressionStateValue(val);
            valAfter = _DepressionStateValue;
        }
        else
        {
            TPDebug.LogError(string.Format("SetStateValueFromId() => id \"{0}\" not found! Aborting..", stateID), this);
            return;
        }

        // A log entry is written only when the value really changed and dontLog is false.
        if (valBackup != valAfter && !dontLog)
        {
            TPSingleton<EffectsLog>.Get(false).AddDynamicLogEntry(new DLE_StateChange(this, stateID, valBackup, -1f));
        }
    }

    public void AddToStateValueFromId(string stateID, float offset, bool dontLog = false)
    {
        float valBackup = -1f;
        float valAfter = -1f;

        // Trait multipliers come first, and the per-state adders then apply their own weather or
        // Constitution factors. With a trait gain of 1.5 and a weather fatigue multiplier of 2, a
        // fatigue offset of 10 becomes 15 and then 30. A zero offset is left as it is.
        if (offset > 0f)
        {
            offset *= _traits.GetStateGainMultiplier(stateID);
        }
        else if (offset < 0f)
        {
            offset *= _traits.GetStateLossMultiplier(stateID);
        }

        if (stateID == "Hunger")
        {
            valBackup = _HungerStateValue;
            AddToHungerStateValue(offset);
            valAfter = _HungerStateValue;
        }
        else if (stateID == "Fatigue")
        {
            valBackup = _FatigueStateValue;
            AddToFatigueStateValue(offset);
            valAfter = _FatigueStateValue;
        }
        else if (stateID == "Sickness")
        {
            valBackup = _SicknessStateValue;
            AddToSicknessStateValue(offset);
            valAfter = _SicknessStateValue;
        }
        else if (stateID == "Injury")
        {
            valBackup = _InjuryStateValue;
            AddToInjuryStateValue(offset);
            valAfter = _InjuryStateValue;
        }
        else if (stateID == "Depression")
        {
            valBackup = _DepressionStateValue;
            AddToDepressionStateValue(offset);
            valAfter = _DepressionStateValue;
        }
        else
        {
            TPDebug.LogError(string.Format("AddToStateValueFromId() => id \"{0}\" not found! Aborting..", stateID), this);
            return;
        }

        // Unlike SetStateValueFromId, this logs even when the clamped value did not change.
        if (!dontLog)
        {
            TPSingleton<EffectsLog>.Get(false).AddDynamicLogEntry(new DLE_StateChange(this, stateID, valBackup, valAfter));
        }
    }

    // Normalized
    public float GetStateMultiplier(string stateID)
    {
        // The difficulty modifier starts at 1, so it has no effect unless the difficulty manager
        // writes a different value.
        float difficultyStateEffectsMultiplier = 1f;
        TPSingleton<Logic>.Get(false)._DifficultyManager.GetDifficultyModifier(E_DifficultyModifierID.StateOnSkillEffectMultiplier, ref difficultyStateEffectsMultiplier);

        if (stateID == "Hunger")
        {
            // The penalty is negative and rounded. Hunger at 60 with difficulty 1 gives -19.8,
            // which rounds to -20. Fatigue, below, uses 0.2, so 60 gives -12.
            return Mathf.Round(-_HungerStateValue * 0.33f * difficultyStateEffectsMultiplier);
        }
        else if (stateID == "Fatigue")
        {
            return Mathf.Round(-_FatigueStateValue * 0.2f * difficultyStateEffectsMultiplier);
        }
        else if (stateID == "Sickness")
        {
            return Mathf.Round(-_SicknessStateValue * 0.33f * difficultyStateEffectsMultiplier);
        }
        else if (stateID == "Injury")
        {
            return Mathf.Round(-_InjuryStateValue * 0.33f * difficultyStateEffectsMultiplier);
        }
        else if (stateID == "Depression")
        {
            return Mathf.Round(-_DepressionStateValue * 0.33f * difficultyStateEffectsMultiplier);
        }

        // Unknown ids log an error and return 0, adding no penalty.
        TPDebug.LogError(string.Format("GetStateModifier() => id \"{0}\" not found! Aborting..", stateID), this);

        return 0f;
    }

    public string GetStateTooltipText(string stateID)
    {
        // Title : "*State Name* (*Value*%)" OR "*State Name* (*Value*%): *Reason blueprint*" if it's because of weather or trait
        float value = GetStateValueFromId(stateID);

        string valueColor = NGUIText.EncodeColor(_tooltipsStateValueToColor.GetColorForValue(value));
        // Doesn't matter if it's an extern value due to the color scaling, unless user change the settings values

        string finalTooltip = string.Format("[b]{0}[/b] [b][{1}]{2}%[-][/b]", DataLookup.GetStateName(stateID), valueColor, value);

        // State effects
        string signedModifierDisplay = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetStateMultiplier(stateID), decompImpacts: false);
        string skillCategoryName = string.Empty;
        // Fatigue has no entry here: its line below speaks of all skills and does not use a
        // category name.
        switch (stateID)
        {
            case "Hunger":
                skillCategoryName = DataLookup.GetSkillCategory("Concentration")._Name;
                break;
            case "Sickness":
                skillCategoryName = DataLookup.GetSkillCategory("Endurance")._Name;
                break;
            case "Injury":
                skillCategoryName = DataLookup.GetSkillCategory("Physical")._Name;
                break;
            case "Depression":
                skillCategoryName = DataLookup.GetSkillCategory("Mental")._Name;
                break;
        }

        if (stateID == "Fatigue")
        {
            finalTooltip = string.Format("{0}\n\n{1}{2}", finalTooltip, "• ", Localization.Format("TOOLTIP_State_EffectOnAllSkills", signedModifierDisplay));
        }
        else
        {
            finalTooltip = string.Format("{0}\n\n{1}{2}", finalTooltip, "• ", Localization.Format("TOOLTIP_State_EffectOnSkillCategory", signedModifierDisplay, skillCategoryName));
        }

        // Night changes
        string aString;

        List<DataTrait> traits = null;
        string subMenu = string.Empty;

        // Each night source becomes a min/max range: the night item for this state, then the
        // weather for fatigue and depression only, then traits. A source is listed only when it is
        // non-zero, or for traits when any trait contributes.
        Vector2 nightChangeFromNightStateItem = Vector2.zero;
        Dictionary<string, DataUsableItemEffectList> nightStateEffectlists = TPSingleton<DayManager>.Get(false)._NightStateEffectLists; 
        if (nightStateEffectlists.ContainsKey(stateID) && nightStateEffectlists[stateID] != null)
        {
            DataUsableItemEffectList nightLossOrGainEffectList = nightStateEffectlists[stateID];
            nightChangeFromNightStateItem = TPHelpers.EnsureVectorIsMinMax(nightLossOrGainEffectList.GetEstimatedResults(new List<CharacterEntity> { this }, 0));
        }

        if (nightChangeFromNightStateItem != Vector2.zero)
        {
            aString = Localization.Format("TOOLTIP_State_NightIncreaseRangeDefault", TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(Mathf.Round(nightChangeFromNightStateItem.x), true, false, false), TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(Mathf.Round(nightChangeFromNightStateItem.y), true, false, false));

            subMenu = string.Format("{0}\n{1}{2}", subMenu, "    ◦ ", aString);
        }

        Vector2 nightChangeFromWeather = Vector2.zero;

        if (stateID == "Fatigue")
        {
            DataUsableItemEffectList fatigueLossOrGainEffectList = TPSingleton<DayManager>.Get(false)._WeatherManager.GetFatigueEffectList();
            
            if (fatigueLossOrGainEffectList != null)
            {
                nightChangeFromWeather = TPHelpers.EnsureVectorIsMinMax(fatigueLossOrGainEffectList.GetEstimatedResults(new List<CharacterEntity> { this }, 0));
            }
        }
        else if (stateID == "Depression")
        {
            DataUsableItemEffectList depressionLossOrGainEffectList = TPSingleton<DayManager>.Get(false)._WeatherManager.GetDepressionEffectList();
            
            if (depressionLossOrGainEffectList != null)
            {
                nightChangeFromWeather = TPHelpers.EnsureVectorIsMinMax(depressionLossOrGainEffectList.GetEstimatedResults(new List<CharacterEntity> { this }, 0));
            }
        }

        if (nightChangeFromWeather != Vector2.zero)
        {
            aString = Localization.Format("TOOLTIP_State_NightIncreaseRangeWeather", TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(Mathf.Round(nightChangeFromWeather.x), true, false, false), TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(Mathf.Round(nightChangeFromWeather.y), true, false, false), TPSingleton<DayManager>.Get(false)._WeatherManager._WeatherName);

            subMenu = string.Format("{0}\n{1}{2}", subMenu, "    ◦ ", aString);
        }

        Vector2 nightChangeFromTraits = TPHelpers.EnsureVectorIsMinMax(_traits.GetNightStateChange(stateID, out traits));

        if (traits.Count > 0)
        {
            aString = Localization.Format("TOOLTIP_State_NightIncreaseRangeTraits", TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(Mathf.Round(nightChangeFromTraits.x), true, false, false), TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(Mathf.Round(nightChangeFromTraits.y), true, false, false), PrintTraitList(traits, ", ", "[i]{0}[/i]"));

            subMenu = string.Format("{0}\n{1}{2}", subMenu, "    ◦ ", aString);
        }

        // The total range is the sum of the three ranges. It is shown when non-zero or when traits
        // take part, with the per-source lines indented beneath it.
        Vector2 totalNightChange = nightChangeFromNightStateItem + nightChangeFromWeather + nightChangeFromTraits;

        if (totalNightChange != Vector2.zero || traits.Count > 0)
        {
            aString = Localization.Format("TOOLTIP_State_NightIncreaseRangeTotal", TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(Mathf.Round(totalNightChange.x), true, false, false), TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(Mathf.Round(totalNightChange.y), true, false, false));
            finalTooltip = string.Format("{0}\n\n{1}{2}{3}", finalTooltip, "• ", aString, subMenu);
        }

        // Day Increase multiplier
        subMenu = string.Empty;
        float increaseMultiplier = 1f;
        float additionalIncreaseMultiplier = 1f;
        increaseMultiplier = _traits.GetStateGainMultiplier(stateID, out traits);

        if (stateID == "Fatigue")
        {
            additionalIncreaseMultiplier = TPSingleton<DayManager>.Get(false)._WeatherManager.GetFatigueGainMultiplier();
        }
        else if (stateID == "Depression")
        {
            additionalIncreaseMultiplier = TPSingleton<DayManager>.Get(false)._WeatherManager.GetDepressionGainMultiplier();
        }

        // The trait and weather multipliers combine by product: 1.1 and 1.2 give 1.32, shown as
        // +32%.
        float globalIncreaseMultiplier = increaseMultiplier * additionalIncreaseMultiplier;

        if (Mathf.Round((globalIncreaseMultiplier - 1f)*100f) != 0 || traits.Count > 0)
        {
            aString = Localization.Format("TOOLTIP_State_IncreaseMultiplier", TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(Mathf.Round((globalIncreaseMultiplier - 1f)*100f), true, false, true));
            subMenu = string.Format("{0}\n{1}{2}", subMenu, "• ", aString);

            if (additionalIncreaseMultiplier != 1f)
            {
                subMenu = string.Format("{0}\n{1}{2}", subMenu, "    ◦ ", Localization.Format("TOOLTIP_State_MultiplierCauseWeather", TPSingleton<DayManager>.Get(false)._WeatherManager._WeatherName));
            }

            if (traits.Count > 0)
            {
                subMenu = string.Format("{0}\n{1}{2}", subMenu, "    ◦ ", Localization.Format("TOOLTIP_TraitsList", PrintTraitList(traits, ", ", "[i]{0}[/i]")));
            }
        }

        // Day decrease
        float decreaseMultiplier = _traits.GetStateLossMultiplier(stateID, out traits);

        if (traits.Count > 0)
        {
            aString = Localization.Format("TOOLTIP_State_DecreaseMultiplier", TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(Mathf.Round((decreaseMultiplier - 1f) * 100f), decompImpacts: false, colorSign: false));
            subMenu = string.Format("{0}\n{1}{2}", subMenu, "• ", aString);

            if (decreaseMultiplier != 1f)
            {
                subMenu = string.Format("{0}\n{1}{2}", subMenu, "    ◦ ", Localization.Format("TOOLTIP_TraitsList", PrintTraitList(traits, ", ", "[i]{0}[/i]")));
            }
        }

        // Add the sub menu if there is values to display
        if (subMenu != string.Empty)
        {
            finalTooltip = string.Format("{0}\n{1}", finalTooltip, subMenu);
        }

        return finalTooltip;
    }

    public string GetColoredStateValue(string stateId, bool bold = true)
    {
        float value = GetStateValueFromId(stateId);

        // Bold output for 40 looks like "[b][hexcolor]40[-][/b]", where NGUIText.EncodeColor
        // supplies the hex color and "[-]" closes it.
        return string.Format("{0}[{1}]{2}[-]{3}", 
            (bold ? "[b]" : string.Empty),
            NGUIText.EncodeColor(_tooltipsStateValueToColor.GetColorForValue(value)),
            value,
            (bold ? "[/b]" : string.Empty));
    }

    public static string GetStateIconSpritename(string stateID, E_Size size = E_Size.Small)
    {
        // ("Hunger", Medium) gives "UI_CharacterCondition_Medium_Icon_Hunger". Any size other than
        // Big or Medium falls back to Small.
        switch (size)
        {
            case E_Size.Big:
                return string.Format("UI_CharacterCondition_{0}_Icon_{1}", E_Size.Big, stateID);
            
            case E_Size.Medium:
                return string.Format("UI_CharacterCondition_{0}_Icon_{1}", E_Size.Medium, stateID);
            
            default:
                return string.Format("UI_CharacterCondition_{0}_Icon_{1}", E_Size.Small, stateID);
        }
    }

    public StringEvent _OnStateValueChanged
    {
        get
        {
            if (_onStateValueChanged == null)
            {
                _onStateValueChanged = new StringEvent();
            }

            return _onStateValueChanged;
        }
    }

    // Opinions
    private void InitOpinionsDict()
    {
        // Update the dictionary with the savedData
        foreach (KeyValuePair<string, float> kvp in _SavedData.Opinions)
        {
            _opinions[kvp.Key] = new DataCharacterOpinion(kvp.Key, kvp.Value);
        } 

        // Update the dictionary with the character opinion data
        for (int i = 0; i < _infos.DataCharacterOpinions.Opinions.Count; i++)
        {
            string targetCharacterName = _infos.DataCharacterOpinions.Opinions[i]._TargetCharacterName;

            if (!_opinions.ContainsKey(targetCharacterName))
            {
                _opinions[targetCharacterName] = new DataCharacterOpinion(_infos.DataCharacterOpinions.Opinions[i]);
                _SavedData.UpdateOpinion(targetCharacterName, _infos.DataCharacterOpinions.Opinions[i].Value);
            }
        }
    }

    public float GetOpinionValue(string characterId)
    {
        DataCharacterOpinion opinion;

        // Asking about itself or an unknown character returns the default value.
        if (!_opinions.TryGetValue(characterId, out opinion) || characterId == name)
        {
            return DataCharacterOpinion.__DefaultValue;
        }

        return opinion.Value;
    }

    public void AddToOpinionValue(string characterId, float offset, bool pureValue = false, bool dontLog = false)
    {
        // Ignores itself, characters that are missing or dead, and targets this character has no
        // opinion about.
        if (characterId == name)
        {
            return;
        }

        CharacterEntity targetChar = TPSingleton<CharactersManager>.Get(false).GetCharacter(characterId);

        if (targetChar == null || targetChar._IsDead)
        {
            return;
        }

        DataCharacterOpinion opinion;

        if (!_opinions.TryGetValue(characterId, out opinion))
        {
            return;
        }

        if (pureValue)
        {
            opinion.Value += offset;
        }
        else
        {
            // A zero or positive offset uses the trait gain multiplier and a negative one uses the
            // loss multiplier; pureValue skips both. The log entry records the raw offset.
            opinion.Value += (offset * ((offset >= 0f) ? _traits.GetOpinionGainMultiplier() : _traits.GetOpinionLossMultiplier()));
        }

        _SavedData.UpdateOpinion(characterId, opinion.Value);

        if (!dontLog)
        {
            TPSingleton<EffectsLog>.Get(false).AddDynamicLogEntry(new DLE_OpinionChange(this, targetChar, offset));
        }
    }

    public static float GetTotalRelationshipScore(List<CharacterEntity> characters)
    {
        float totalRelationnShipScore = 0f;

        // Null, empty or single-character lists give 0.
        if (characters == null || characters.Count <= 1)
        {
            return totalRelationnShipScore;
        }

        int count = 0;

        // Averages the directed opinions between each pair of living characters. Three living
        // characters give 3 pairs and 6 opinions. If fewer than two are alive, count stays 0 and
        // the result is 0.
        for (int i = 0; i < characters.Count; i++)
        {
            if (characters[i] == null || characters[i]._IsDead)
            {
                continue;
            }

            for (int j = i + 1; j < characters.Count; j++)
            {
                if (characters[j] == null || characters[j]._IsDead)
                {
                    continue;
                }

                totalRelationnShipScore += characters[i].GetOpinionValue(characters[j].name);
                totalRelationnShipScore += characters[j].GetOpinionValue(characters[i].name);
                count += 2;
            }
        }

        if (count > 0)
        {
            totalRelationnShipScore /= count;
        }

        return totalRelationnShipScore;
    }

    public static float GetDefaultOpinionMultiplier(List<CharacterEntity> characters)
    {
        // Scales the average by 0.005: an average of 40 gives 0.2, and -20 gives -0.1.
        return (GetTotalRelationshipScore(characters) * 0.01f) * 0.5f;
    }

    // Traits
    public int GetTraitsCountByType(E_TraitType type)
    {
        return _TraitsManager.GetNumberOfTraitsByType(type);
    }

    // for editor only
    public List<CharacterTrait> GetTraitsByType(E_TraitType type)
    {
        return _TraitsManager.GetTraitsByType(type);
    }

    // - Methods
    protected void InitTraits()
    {
        // The manager is bound before any trait is added or loaded.
        _traits.Init(this);

        // A null trait list means a new character. It gets the difficulty trait, when that id
        // resolves, followed by the starting traits from data.
        if (_SavedData.Traits == null)
        {
            // Check the difficulty modifiers to see if there is a trait modifier 
            string difficultyTraitID = TPSingleton<Logic>.Get(false)._DifficultyManager._DifficultyTraitID;
            if (difficultyTraitID != null && DataLookup.GetTrait(difficultyTraitID, log: false) != null)
            {
                _traits.AddTrait(difficultyTraitID);
            }

            List<string> traitIDs = _infos.StartingTraits.GetStartingTraits();

            foreach (string traitID in traitIDs)
            {
                _traits.AddTrait(traitID);
            }
        }
        else
        {
            // Keep the traits from the savedData
            foreach(KeyValuePair<string, IntListWrapper> kvp in _SavedData.Traits)
            {
                // Each int entry stored under a trait id is handed to LoadTrait together with that
                // id.
                for (int j = 0; j < kvp.Value.List.Count; j++)
                {
                    // Replacing use of _traits.AddTrait here because that method can break the loaded CharacterTrait if given game script fetches the trait from CharacterTraitsManager._ActiveTraits... Especially cause the list is changing, i.e. we are foreaching through it.
                    _traits.LoadTrait(kvp.Key, kvp.Value.List[j]);
                }
            }
        }

        // LevelUp traits
        _infos.LevelUpTraits.SetUsedLevelUpTraits(_SavedData.UsedLevelUpTraits);

        if (_SavedData.LevelUpTraitsSelection != null && _SavedData.LevelUpTraitsSelection.Length > 0)
        {
            _infos.LevelUpTraits.LevelUpTraitsSelection = new List<string>(_SavedData.LevelUpTraitsSelection);
        }
        else
        {
            _infos.LevelUpTraits.LevelUpTraitsSelection = null;
        }
    }

    public event UnityAction<CharacterTrait> TraitAdded;

    [DevConsoleCommand]
    public CharacterTrait AddTrait(string traitID)
    {
        // Returns null when the manager does not add the trait; then nothing is shown, logged or
        // raised.
        CharacterTrait trait = _traits.AddTrait(traitID);

        if (trait != null)
        {
            // While the inventory popup is open it is notified instead of the effects log.
            if (TPSingleton<Logic>.Get(false).PopupsRef.InventoryPopup._Displayed)
            {
                TPSingleton<Logic>.Get(false).PopupsRef.InventoryPopup.OnTraitAdded(trait); // So the popup can update / rebuild the Level up traits stuff
            }
            else
            {
                TPSingleton<EffectsLog>.Get(false).AddDynamicLogEntry(new DLE_AddTrait(trait, toAdd: true));
            }

            if (TraitAdded != null)
            {
                TraitAdded(trait);
            }
        }

        return trait;
    }

    public event UnityAction<CharacterTrait> TraitRemoved;

    [DevConsoleCommand]
    public void RemoveTrait(string traitID, bool useHealProbability = true, float additionalOffset = 0f)
    {
        if (_extendedDebug.Logs)
        {
            TPDebug.Log("Trying to remove trait " + traitID);
        }

        // An unknown trait returns with no removal and no feedback.
        CharacterTrait trait = _traits.GetTrait(traitID);

        if (trait == null)
        {
            return;
        }

        if (useHealProbability)
        {
            // The removal chance is the heal probability in percent plus the offset, clamped to
            // the configured bounds. A heal probability of 0.3 with an offset of 10 gives 40, so a
            // 0.4 chance, if within those bounds.
            float probaResult = Mathf.Clamp(trait._Data._HealProbability * 100f + additionalOffset, DataLookup.__HEALTRAIT_REMOVE_CHANCES_BOUNDARIES.x,
                DataLookup.__HEALTRAIT_REMOVE_CHANCES_BOUNDARIES.y);
            bool result = RandomManager.RandomBool(probaResult / 100f);
            TPDebug.Log(string.Format("Trait heal proba: {0} = {1}", probaResult, (result ? "Success" : "Fail")), this);

            if (result)
            {
                _TraitsManager.RemoveTrait(trait._Data._ID, true);

                if (TraitRemoved != null)
                {
                    TraitRemoved(trait);
                }
            }
            else
            {
                // On a failed roll the trait is kept, and the null makes the feedback report a
                // failed heal.
                trait = null; //So it can't be used in (bellow) RemoveTraitFeedbackHandling() as parameter
            }
        }
        else
        {
            _TraitsManager.RemoveTrait(trait._Data._ID, false);

            if (TraitRemoved != null)
            {
                TraitRemoved(trait);
            }
        }

        RemoveTraitFeedbackHandling(trait, useHealProbability);
    }

    public void RemoveRandomTrait(E_TraitType traitType, float additionalOffset = 0f)
    {
        if (_extendedDebug.Logs)
        {
            TPDebug.Log(string.Format("Trying to remove random trait of type {0}.", traitType), this);
        }

        List<CharacterTrait> returnedTraits = _traits.GetTraitsByType(traitType);
        if (returnedTraits == null || returnedTraits.Count == 0)
        {
            if (_extendedDebug.Logs)
            {
                TPDebug.Log("No trait  found. Aborting...", this);
            }

            return;
        }

        // One roll from 0 to 99, minus the offset and clamped, is shared by all candidates. A
        // trait is eligible when its heal chance in percent is at least that roll.
        float randomVal = Mathf.Clamp(Random.Range(0, 100) - additionalOffset, DataLookup.__HEALTRAIT_REMOVE_CHANCES_BOUNDARIES.x, DataLookup.__HEALTRAIT_REMOVE_CHANCES_BOUNDARIES.y);
        
        if (_extendedDebug.Logs)
        {
            TPDebug.Log("Random val (including the additionalOffset) is: " + randomVal, this);
        }

        CharacterTrait worstTrait = null;
        foreach (CharacterTrait trait in returnedTraits)
        {
            if ((trait._Data._HealProbability * 100f >= randomVal))
            {
                if (worstTrait == null)
                {
                    worstTrait = trait;
                }
                else
                {
                    // Among eligible traits the lowest heal probability wins. Example: roll 50 and
                    // offset 20 give 30; traits at 20%, 40% and 60% leave 40% and 60% eligible,
                    // and the 40% one is removed. Equal probabilities are settled by a coin flip.
                    if (trait._Data._HealProbability < worstTrait._Data._HealProbability ||
                        (trait._Data._HealProbability == worstTrait._Data._HealProbability && TPHelpers.RandomBool()))
                    {
                        worstTrait = trait; //The worst trait is the one with the lower heal chance - or random selection between the two
                    }
                }
            }
        }

        if (worstTrait != null)
        {
            _TraitsManager.RemoveTrait(worstTrait._Data._ID, true);

            if (TraitRemoved != null)
            {
                TraitRemoved(worstTrait);
            }
        }

        // Feedback runs even when nothing was removed, and then reports a failed heal.
        RemoveTraitFeedbackHandling(worstTrait, true);
    }

    protected void RemoveTraitFeedbackHandling(CharacterTrait trait, bool isRemoveDueToHeal)
    {
        // The inventory popup takes precedence. Otherwise a plain removal is logged as such, and a
        // heal attempt is logged along with whether it succeeded.
        if(TPSingleton<Logic>.Get(false).PopupsRef.InventoryPopup._Displayed)
        {
            TPSingleton<Logic>.Get(false).PopupsRef.InventoryPopup.OnTraitRemoved(trait, isRemoveDueToHeal); // So the popup can update / rebuild the Level up traits stuff
        }
        else
        {
            if (!isRemoveDueToHeal)
            {
                TPSingleton<EffectsLog>.Get(false).AddDynamicLogEntry(new DLE_AddTrait(trait, false));
            }
            else
            {
                TPSingleton<EffectsLog>.Get(false).AddDynamicLogEntry(new DLE_HealTrait(this, (trait != null), trait));
            }
        }

        if (trait != null && _extendedDebug.Logs)
        {
            TPDebug.Log("Trait " + trait._Data._ID + " removed succesfully");
        }
    }

    public CharacterTraitsManager _TraitsManager
    {
        get
        {
            return _traits;
        }
    }

    public bool _CanReroll { get { return _rerollCount > 0; }}

    /// <summary>
    /// Never goes below 0, and every write is saved.
    /// </summary>
    protected int _RerollCount { get { return _rerollCount; } set { _rerollCount = Mathf.Max(0, value); _SavedData.RerollCount = _rerollCount; } }

    public string GetRerollTooltip()
    {
        // The tooltip shows the cost trait's description and the rerolls left. It returns null
        // when that trait is not in the data.
        DataTrait rerollTrait = DataLookup.GetTrait("RerollBadTrait", log: true);
        if (rerollTrait != null)
        {
            return Localization.Format("RerollTooltip", rerollTrait.GetDescription(), _RerollCount);
        }
        return null;
    }

    /// <summary>
    /// Needs at least one reroll. It regenerates the selection, adds the cost trait, raises
    /// TraitAdded with the result, which may be null, and uses up one reroll. The next
    /// GetLevelUpTraitsSelection writes the new selection into the save.
    /// </summary>
    public CharacterTrait RerollLevelUpTraits()
    {
        if (!_CanReroll)
        {
            return null;
        }

        _infos.LevelUpTraits.GenerateLevelUpTraitsSelection(this);

        CharacterTrait charTrait = _traits.AddTrait("RerollBadTrait");

        if (TraitAdded != null)
        {
            TraitAdded(charTrait);
        }

        _RerollCount--;

        return charTrait;
    }

    public List<DataTrait> GetLevelUpTraitsSelection()
    {
        // Returns null when no level-up is pending. Otherwise it reuses the stored selection or
        // generates one.
        if (_LevelUpCount > 0)
        {
            List<string> list;

            // Generate new batch of traits
            if (_infos.LevelUpTraits.LevelUpTraitsSelection == null)
            {
                list = _infos.LevelUpTraits.GenerateLevelUpTraitsSelection(this);
            }
            // Keeping saved batch of traits
            else
            {
                list = _infos.LevelUpTraits.LevelUpTraitsSelection;
            }

            // Any option the character already owns and cannot stack is replaced in the selection.
            for (int i = 0; i < list.Count; i++)
            {
                CharacterTrait existingTrait = _TraitsManager.GetTrait(list[i]);
                if (existingTrait != null && !existingTrait._Data._Stackable)
                {
                    _infos.LevelUpTraits.RegenerateLevelUpTraitInSelection(list[i], this);
                }
            }

            // The list is read again after regeneration, then saved, so a reload shows the same
            // options.
            list = _infos.LevelUpTraits.LevelUpTraitsSelection;
            _SavedData.LevelUpTraitsSelection = list.ToArray();

            List<DataTrait> returnedList = new List<DataTrait>();
            for (int i = 0; i < list.Count; i++)
            {
                // Ids that do not resolve to data are dropped from the returned list.
                DataTrait trait = DataLookup.GetTrait(list[i], log: true);
                if (trait != null)
                {
                    returnedList.Add(trait);
                }
            }

            return returnedList;
        }

        return null;
    }

    public void SelectTrait(string traitID)
    {
        // Does nothing when no level-up is pending. Otherwise it adds the trait, marks it used in
        // both data and save, clears the selection so the next level-up gets new options, consumes
        // one pending level-up and refills rerolls to 5.
        if (_LevelUpCount > 0)
        {
            CharacterTrait charTrait = _traits.AddTrait(traitID);

            if (TraitAdded != null)
            {
                TraitAdded(charTrait);
            }

            _infos.LevelUpTraits.UseLevelUpTrait(traitID);
            _SavedData.UsedLevelUpTraits.Add(traitID);

            _infos.LevelUpTraits.LevelUpTraitsSelection = null;
            _SavedData.LevelUpTraitsSelection = null;

            _LevelUpCount--;

            _RerollCount = 5;
        }
    }

    public void ApplyNightThirstEffects()
    {
        float difficultyModifierAlert = 1f;
        TPSingleton<Logic>.Get(false)._DifficultyManager.GetDifficultyModifier(E_DifficultyModifierID.DehydrationChance, ref difficultyModifierAlert);

        // RandomBool takes the chance of true, as in SkillCheck, so thirst rises with a chance
        // equal to the difficulty modifier: 0.7 means 70%, and the default of 1 means every time.
        if (!RandomManager.RandomBool(1f - difficultyModifierAlert))
        {
            _Thirst++;
        }
    }

//- Personality Panel--------------------------------
    public override Transform _DleTarget
    {
        get
        {
            // A slot's override target takes priority over the base target while the character is
            // in that slot.
            return _currentSlot != null && _currentSlot._DleTargetOverride != null ? _currentSlot._DleTargetOverride : base._DleTarget;
        }
    }

//- Eating and Feeding
    public void PrepareForFoodSharing(bool start)
    {
        if (_IsDead)
        {
            return;
        }

        // Starting a share marks the character able to eat only when hunger is above 0. Ending it
        // raises the display event with true and then false.
        if (start)
        {
            _CanEat = _HungerStateValue > 0f;
        }
        else
        {
            DisplayCanEatUi(true);
            DisplayCanEatUi(false);
        }
    }

    // Call this on a feedee to eat
    public void Feed(string itemId)
    {
        // After the item is used, eating is blocked once hunger floors to 0, for example at 0.4.
        // The pending log entries are then displayed by a coroutine run on EffectsLog.
        CActionEffect.UseItem(this, itemId);

        if (Mathf.FloorToInt(_HungerStateValue) == 0)
        {
            _CanEat = false;
        }

        TPSingleton<EffectsLog>.Get(false).StartCoroutine(TPSingleton<EffectsLog>.Get(false).DisplayCurrentDynamicLog(allTogether: false, customWaitDuration: -1f));
    }

    /// <summary>
    /// Listeners of OnDisplayCanEatUi decide what is shown. With no listeners nothing happens.
    /// </summary>
    public void DisplayCanEatUi(bool display)
    {
        if (OnDisplayCanEatUi != null)
        {
            OnDisplayCanEatUi.Invoke(display);
        }
    }

    public event UnityAction<bool> OnDisplayCanEatUi;

//- Drinking and WaterSupplies (Thirst)
    public event UnityAction ThirstChanged;

    public void InitThirst()
    {
        _thirst = _SavedData.Thirst;
    }

    public int _Thirst
    {
        get
        {
            return _thirst;
        }

        protected set
        {
            // Above 4 is Dead or dying
            int val = Mathf.Max(0, value);

            // Only a real change swaps traits. The trait for the old level (1 to 4) is removed and
            // the one for the new level (1 to 4) is added. From 2 to 3 it swaps one trait for the
            // other; from 5 to 2 it only adds the level-2 trait.
            if (_thirst != val)
            {
                // Remove previous trait
                if (_thirst > 0 && _thirst <= 4)
                {
                    _traits.RemoveTrait(DataLookup.GetTraitIDForThirst(_thirst), false);
                }

                _thirst = val;
                _SavedData.Thirst = _thirst;

                // Add new trait
                if (_thirst > 0 && _thirst <= 4)
                {
                    _traits.AddTrait(DataLookup.GetTraitIDForThirst(_thirst));
                }

                if (ThirstChanged != null)
                {
                    ThirstChanged();
                }
            }
        }
    }

    // Call this method on a character to make it drink
    public void Drink(E_WaterType waterType, float waterQuantity)
    {
        // For now only clean water is usable
        if (waterType != E_WaterType.Clean)
        {
            return;
        }

        // Only clean water hydrates. The whole part of the hydration points is always subtracted.
        float hydratationPoints = TPSingleton<WaterSupplies>.Get(false).GetHydration(waterQuantity);

        // Generate hydratationPoints
        int value = (int) hydratationPoints;
        // The fractional part becomes one extra point with a chance equal to that fraction, but
        // only while thirst exceeds the whole part. With 1.4 points and thirst 3, it subtracts 1,
        // or 2 with a 40% chance; with thirst 1 it subtracts just 1.
        float rest = hydratationPoints - value;

        if (rest > 0f)
        {
            if (_Thirst > value && RandomManager.RandomBool(rest))
            {
                value++;
            }
        }

        _Thirst -= value;
        Debug.Log("Drinking! Character : " + _Name + " - Thirst : " + _Thirst, this);
    }

    #region IBattleCharacter implementation
    public DeadIn.Battle.DataBattleCharacterInfos _BattleInfosRaw { get { return _infos.BattleInfos; } }

    /// <summary>
    /// Builds new battle infos named after the character, masked with the data asset's battle infos
    /// and carrying the trait battle buffs.
    /// </summary>
    public DeadIn.Battle.DataBattleCharacterInfos GetDataBattleCharacterInfos()
    {
        return new DataBattleCharacterInfos(name)
                .Mask(_infos.BattleInfos)
                .SetTraits(_traits.GetTraitsWithBattleBuffsData());
    }

    // for test
    [ContextMenu("DisplayBattleStats")]
    protected void DisplayBattleStatsDbg()
    {
        // Context-menu helper that logs the four derived battle stats.
        Debug.Log("HP : " + GetBattleStat(DeadIn.Battle.E_BuffEffectStat.Hp));
        Debug.Log("AP : " + GetBattleStat(DeadIn.Battle.E_BuffEffectStat.Ap));
        Debug.Log("Init : " + GetBattleStat(DeadIn.Battle.E_BuffEffectStat.Init));
        Debug.Log("EffectsResist : " + GetBattleStat(DeadIn.Battle.E_BuffEffectStat.EffectsResist));
    }

    public int GetBattleStat(DeadIn.Battle.E_BuffEffectStat stat)
    {
        // These use base skill values with integer steps. Constitution 55 gives HP 10 + 5 = 15;
        // Courage 45 gives AP 3 + 2 = 5; Agility 37 gives Init 3; Strength 40 plus Wisdom 30 gives
        // 70 * 1.5 / 10 = 10.5, stored as 10. Unlisted stats log an error and give 0.
        switch (stat)
        {
            case DeadIn.Battle.E_BuffEffectStat.Hp:
                return 10 + (int)GetSkillBaseValue("Constitution") / 10;
            case DeadIn.Battle.E_BuffEffectStat.Ap:
                return 3 + (int)GetSkillBaseValue("Courage") / 20;
            case DeadIn.Battle.E_BuffEffectStat.Init:
                return (int)(GetSkillBaseValue("Agility") / 10f);
            case DeadIn.Battle.E_BuffEffectStat.EffectsResist:
                return (int)((GetSkillBaseValue("Strength") + GetSkillBaseValue("Wisdom")) * 1.5f / 10);
            default:
                Debug.LogErrorFormat(this, "key {0} not managed", stat);
                return 0;
        }
    }
    #endregion

    // - Methods
    protected string PrintTraitList(List<DataTrait> traits, string separator = ", ", string format = "{0}")
    {
        // Traits A and B with format "[i]{0}[/i]" give "[i]A[/i], [i]B[/i]". A null or empty list
        // gives an empty string.
        string printedList = string.Empty;

        if (traits != null && traits.Count > 0)
        {
            printedList = string.Format(format, traits[0]._Name);

            for (int i = 1; i < traits.Count; i++)
            {
                printedList = string.Format("{0}{1}{2}", printedList, separator, string.Format(format, traits[i]._Name));
            }
        }

        return printedList;
    }

    //CPActions triggers
    //OnClicks
    public static string GetLocalizedName(string characterID)
    {
        // The same key prefix that Format uses for camp entity names.
        return Localization.Get("Entity_Name_" + characterID);
    }

    public override void OnClick()
    {
        // Clicks are ignored while time advances.
        if (TPSingleton<DayManager>.Get(false)._AdvancingTime)
        {
            return;
        }

        if (_extendedDebug.Logs)
        {
            TPDebug.Log("Clicked", this);
        }

        // A click during a simulated drag ends it and drops the character. Otherwise a touch id
        // other than -2 opens the action popup, and id -2 starts a simulated drag.
        if (_simulateDrag)
        {
            SimulateDrag = false;
        }
        else if (UICamera.currentTouchID != -2)
        {
            TPSingleton<Logic>.Get(false).PopupsRef.CActionsPopup.Display(this);
        }
        else if (UICamera.currentTouchID == -2)
        {
            SimulateDrag = true;
        }
    }

    public override void OnHover(bool isOver)
    {
        base.OnHover(isOver);

        if (Hovered != null)
        {
            Hovered(this, isOver);
        }

        if (TPSingleton<ParallaxScrollingCam>.Get(false)._IsScrolling)
        {
            return;
        }
    }

    public void OnDragStart()
    {
        // A touch with id -2 starts a simulated drag, which LateUpdate drives and a later click
        // ends. Any other id runs a real drag through these three handlers.
        if (UICamera.currentTouchID != -2)
        {
            StartDrag();
        }
        else
        {
            SimulateDrag = true;
        }
    }

    public void OnDrag()
    {
        if (UICamera.currentTouchID != -2)
        {
            UpdateDrag();
        }
    }

    public void OnDragEnd()
    {
        if (UICamera.currentTouchID != -2)
        {
            EndDrag();
        }
    }

    //Debug Stuffs
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    public void DBG_AddToAllSkillsValues(float offset)
    {
        TPDebug.Log(string.Format("--Debug Command-- AddToAllSkillsValues {0}", offset), this);

        // Adds the offset to every skill without log entries; each call still saves, checks
        // achievements and raises the skill event.
        foreach (string skillId in _skills.Keys)
        {
            AddToSkillValue(skillId, offset, true);
        }
    }
}

/*
 * Tracks the camp dog's affection, energy, selected action, upgrades and custom name. Each change
 * is written into a SavedData_Dog record, and affection, energy, action and lock changes also
 * raise events. Load, if used, swaps in a saved record before Init restores values from it;
 * otherwise Awake creates an empty record. Affection and energy are rounded and clamped, and
 * writes to them are ignored while IsDogInCamp is false. ExecuteCurrentAction runs the selected
 * action and then falls back to the default unless locked, and an energy drop below the action's
 * threshold forces the same fallback.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using CydaRex;

public class DogManager : TPSingleton<DogManager>
{
    #region Initialization

    protected override void Awake()
    {
        base.Awake();
        _dogActions.InitUpgrades();
        // Keeps _SavedData non-null so the setters can write into it even when Load is never
        // called.
        if(_SavedData == null)
        {
            _SavedData = new SavedData_Dog();
        }
        // Exposes _DogName to dialogue text as "dogName" through reflection, so the property name
        // must stay as written; OnDestroy removes it.
        DialogueHelpers.RegisterVar("dogName", this, typeof(DogManager).GetProperty("_DogName").GetGetMethod());
        TPSingleton<Logic>.Get().PopupsRef.DogPopup.RenamePopup._OnNameValidated.AddListener(OnRenamePopupValidated);
    }
    protected void OnDestroy()
    {
        DialogueHelpers.UnregisterVar("dogName");
    }
    public override void Init()
    {
        base.Init();
        _DogOverNightEffectList = DataLookup.GetEffectsList(_dogOverNightEffectsListId);
        if(_DogOverNightEffectList != null)
        {
            CampEntity shelter = TPSingleton<Logic>.Get().GetCampEntity("Shelter");
            if(shelter != null)
            {
                // Ties the night effects to the shelter camp entity when one exists.
                _DogOverNightEffectList.AssociatedCampEntity = shelter;
            }
        }
        else
        {
            TPDebug.LogError(string.Format("Can't find effect list with id '{0}' so there won't be any night effects for the dog...", _dogOverNightEffectsListId), this);
        }
        // Saved values at or below -1 count as not saved and keep the serialized starting values.
        // Restoring works only if IsDogInCamp is already true, because the setters ignore writes
        // otherwise.
        if(_SavedData.Affection > -1f)
        {
            Affection = _SavedData.Affection;
        }
        if(_SavedData.Energy > -1f)
        {
            Energy = _SavedData.Energy;
        }
        _dogUpgrades.InitStates(_SavedData.UpgradesState);
        _DefaultAction = _dogActions.GetDogAction(_defaultActionId);
        // An unknown saved id falls back to the default action.
        DogAction savedAction = _dogActions.GetDogAction(_SavedData.CurrentActionId);
        if(savedAction == null)
        {
            savedAction = _DefaultAction;
        }
        CurrentAction = savedAction;
        ActionLockEnabled = _SavedData.ActionLockEnabled;
        // Set on the field directly, so the rename popup is not refreshed here.
        _customDogName = _SavedData.CustomName;
    }
    public void Load(SavedData_Dog savedData)
    {
        // Only swaps the record; values are read from it in Init, so Load must come before Init to
        // have any effect.
        _SavedData = savedData;
    }
    public void UnlockDog(bool unlock)
    {
        IsDogInCamp = unlock;
    }

    #endregion

    #region Affection

    [Header("Affection")]
    [SerializeField]
    [Tooltip("Starting affection")]
    private float _affection = 0f;
    public float Affection
    {
        get { return _affection; }
        set
        {
            if(!IsDogInCamp) return;
            float oldValue = _affection;
            // The value is rounded to a whole number, then clamped to the x..y range from
            // DataLookup. Example: from 10, a value of 12.6 becomes 13, raises the event with 13
            // and logs a change of 3.
            _affection = Mathf.Clamp(Mathf.Round(value), DataLookup.__DOG_AFFECTION_BOUNDARIES.x, DataLookup.__DOG_AFFECTION_BOUNDARIES.y);
            _SavedData.Affection = _affection;
            float valueChange = _affection - oldValue;
            if(valueChange != 0)
            {
                _OnAffectionChanged.Invoke(_affection);
                if(_extendedDebug.Logs)
                {
                    TPDebug.Log("Affection: " + oldValue + " => " + _affection, this);
                }
            }
            // A log entry is added on every accepted write, even when the change is 0.
            TPSingleton<EffectsLog>.Get().AddDynamicLogEntry(new DLE_GiveDogAffection(_dogCampEntity, (int)valueChange));
        }
    }
    [SerializeField]
    private CydaRex.DataFloatToIntTable _affectionToAffectionLevelTable;
    [SerializeField]
    private CydaRex.DataFloatToVec2Table _affectionLevelToGiveItemBonusTable;
    [SerializeField]
    private CydaRex.DataFloatToStringTable _affectionLevelToSprtnameTable;
    private FloatEvent _onAffectionChanged;
    public FloatEvent _OnAffectionChanged
    {
        get
        {
            // Created on first access, so listeners can subscribe before Init and the getter never
            // returns null.
            if(_onAffectionChanged == null)
            {
                _onAffectionChanged = new FloatEvent();
            }
            return _onAffectionChanged;
        }
    }
    public int _AffectionBonusLevel
    {
        get
        {
            // Affection maps to a level, and the bonus and sprite-name getters below look that
            // level up in their own tables.
            return _affectionToAffectionLevelTable.GetValue(Affection);
        }
    }
    public Vector2 _CurrentAffectionGiveItemBonus
    {
        get
        {
            return _affectionLevelToGiveItemBonusTable.GetValue(_AffectionBonusLevel);
        }
    }
    public string _CurrentAffectionSprtname
    {
        get
        {
            return _affectionLevelToSprtnameTable.GetValue(_AffectionBonusLevel);
        }
    }
    public string _AffectionTooltip
    {
        get
        {
            // Default message
            Vector2 bestNightChange = _DogOverNightEffectList.GetEstimatedResults((int)DogCampEntity.E_DisplayStat.Affection);
            // Needs _DogOverNightEffectList from Init; the estimate shown is the night effect
            // list's result for the affection stat.
            return Localization.Format("Dog_Affection_Tooltip", Affection, TPHelpers.NguiFormattedSignedAndColoredVector2Display(bestNightChange, VinlandHelpers._Vector2VerboseFormat, VinlandHelpers._NumberBoldFormat));
        }
    }

    #endregion

    #region Energy

    [Header("Energy")]
    [SerializeField]
    [Tooltip("Starting energy")]
    private float _energy = 15f;
    public float Energy
    {
        get { return _energy; }
        set
        {
                    if(!IsDogInCamp) return;
            float oldValue = _energy;
            _energy = Mathf.Clamp(Mathf.Round(value), DataLookup.__DOG_ENERGY_BOUNDARIES.x, DataLookup.__DOG_ENERGY_BOUNDARIES.y);
            _SavedData.Energy = _energy;
            float valueChange = _energy - oldValue;
            if(valueChange != 0)
            {
                _OnEnergyChanged.Invoke(_energy);
                if(_extendedDebug.Logs)
                {
                    TPDebug.Log("Energy: " + oldValue + " => " + _energy, this);
                }

                // Only a decrease can push energy below the action's threshold. Example: with a
                // threshold of 10, going from 12 to 8 resets to the default action, while rising
                // from 5 to 8 does not.
                if(valueChange < 0 && CurrentAction != null && _energy < CurrentAction._EnergyThresholdToUnlock)
                {
                    ResetCurrentActionToDefault();
                }
            }
            TPSingleton<EffectsLog>.Get().AddDynamicLogEntry(new DLE_GiveDogEnergy(_dogCampEntity, (int)valueChange));
        }
    }
    private FloatEvent _onEnergyChanged;
    public FloatEvent _OnEnergyChanged
    {
        get
        {
            if(_onEnergyChanged == null)
            {
                _onEnergyChanged = new FloatEvent();
            }
            return _onEnergyChanged;
        }
    }
    public string _EnergyTooltip
    {
        get
        {
            // Default message
            Vector2 bestNightChange = _DogOverNightEffectList.GetEstimatedResults((int)DogCampEntity.E_DisplayStat.Energy);
            return Localization.Format("Dog_Energy_Tooltip", Energy, TPHelpers.NguiFormattedSignedAndColoredVector2Display(bestNightChange, VinlandHelpers._Vector2VerboseFormat, VinlandHelpers._NumberBoldFormat));
        }
    }

    #endregion

    #region Actions

    protected DogActions _dogActions = new DogActions();
    public DogActions _DogActions
    {
        get
        {
            return _dogActions;
        }
    }
    protected DogAction _currentAction = null;
    public DogAction CurrentAction
    {
        get
        {
            return _currentAction;
        }
        set
        {
            // The value must be non-null, because its _Id is read to update saved data.
            _currentAction = value;
            _SavedData.CurrentActionId = _currentAction._Id;
            _OnCurrentActionChanged.Invoke();
        }
    }
    private UnityEvent _onCurrentActionChanged;
    public UnityEvent _OnCurrentActionChanged
    {
        get
        {
            if(_onCurrentActionChanged == null)
            {
                _onCurrentActionChanged = new UnityEvent();
            }
            return _onCurrentActionChanged;
        }
    }
    public void ResetCurrentActionToDefault()
    {
        // A debug switch that keeps the chosen action in place, both here and after the energy
        // drop above.
        if(DbgDataDogManager.DontResetActionAfterAdvanceTime)
        {
            TPDebug.LogWarning("CurrentAction is NOT reset because the debug option 'DontResetActionAfterAdvanceTime' = true", this);
            return;
        }
        CurrentAction = _DefaultAction;
    }
    public void ExecuteCurrentAction()
    {
        if(CurrentAction == null)
        {
            TPDebug.LogError("ExecuteCurrentAction() => CurrentAction is null! Aborting...", this);
            return;
        }
        if(_extendedDebug.Logs)
        {
            TPDebug.Log("Currently selected DogAction is " + CurrentAction._Name, this);
        }
        CurrentAction.Execute();
        // Without the lock, an action runs once and the selection returns to the default.
        if(!_actionLockEnabled)
        {
            ResetCurrentActionToDefault();
        }
    }
    [Header("Actions")]
    [SerializeField]
    [Tooltip("Dog Action that will be considered as the default one by the system")]
    private string _defaultActionId = "01";
    public DogAction _DefaultAction { get; protected set; }

    protected bool _actionLockEnabled;
    public bool ActionLockEnabled
    {
        get
        {
            return _actionLockEnabled;
        }
        set
        {
            _actionLockEnabled = value;
            _SavedData.ActionLockEnabled = _actionLockEnabled;
            _OnActionLockEnabledChanged.Invoke(_actionLockEnabled);
        }
    }
    private BoolEvent _onActionLockEnabledChanged;
    public BoolEvent _OnActionLockEnabledChanged
    {
        get
        {
            if(_onActionLockEnabledChanged == null)
            {
                _onActionLockEnabledChanged = new BoolEvent();
            }
            return _onActionLockEnabledChanged;
        }
    }
    [SerializeField]
    private DataAudioClipTable _actionsAudioClips;
    public AudioClip _CurrentActionSfx
    {
        get
        {
            // The clip is looked up by the action's sound id; with no action the result is null.
            return _currentAction != null ? _actionsAudioClips.GetClipAt(_currentAction._SfxId) : null;
        }
    }

    #endregion

    #region Upgrades

    protected DogUpgrades _dogUpgrades = new DogUpgrades();
    public DogUpgrades _DogUpgrades
    {
        get
        {
            return _dogUpgrades;
        }
    }
    public void CraftUpgrade(DogUpgrade upgrade, bool force = false)
    {
        if(upgrade == null) 
        {
            return;
        }
        // Saved state is marked only when Craft reports success; force is passed through
        // unchanged.
        if(upgrade.Craft(force))
        {
            _SavedData.UpgradesState[upgrade._Id] = true;
        }
    }

    #endregion

    #region Night

    [Header("Night")]
    [SerializeField]
    protected string _dogOverNightEffectsListId = "Night_DogEvolution";
    public DataUsableItemEffectList _DogOverNightEffectList { get; protected set; }
    public IEnumerator ExecuteNightEffects()
    {
        if(_DogOverNightEffectList != null)
        {
            _DogOverNightEffectList.Execute();
            // Effects run first, then the dynamic effects log is shown through the yielded value.
            yield return TPSingleton<EffectsLog>.Get().DisplayCurrentDynamicLog();
        }
        else
        {
            TPDebug.LogError("_DogOverNightEffectList is null");
        }
    }

    #endregion

    #region Name

    public string _DogName
    {
        get
        {
            // An empty custom name, such as an empty rename, falls back to the localized default.
            return (!string.IsNullOrEmpty(_customDogName) ? _customDogName : Localization.Get("Dog_Name"));
        }
    }
    protected string _customDogName;
    protected void OnRenamePopupValidated(string name)
    {
        _customDogName = name;
        _SavedData.CustomName = _customDogName;
        // Refreshes the popup's displayed name after the new name is saved.
        TPSingleton<Logic>.Get().PopupsRef.DogPopup.SetDogName();
    }

    #endregion

    #region Debug

    public SavedData_Dog _SavedData { get; protected set; }
    public bool IsDogInCamp { get; set; }
    protected DogCampEntity _dogCampEntityInternal;
    /// <summary>
    /// Looked up lazily by the "Dog" camp entity. The as cast gives null when that entity is not a
    /// DogCampEntity, and a null result is looked up again on the next access.
    /// </summary>
    protected DogCampEntity _dogCampEntity
    {
        get
        {
            if(_dogCampEntityInternal == null)
            {
            	_dogCampEntityInternal = TPSingleton<Logic>.Get().GetCampEntity("Dog") as DogCampEntity;
            }
            return _dogCampEntityInternal;
        }
    }

    [System.Serializable]
    public class DogManagerDebug
    {
        public bool DontResetActionAfterAdvanceTime = false;
        public float Affection = 50f;
        public float Energy = 50f;
        [Tooltip("Generic ID used by debug commands to work on either actions or upgrades")]
        public string Id = "02";
    }
    [Space(10f)]
    public DogManagerDebug DbgDataDogManager = new DogManagerDebug();
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
    [ContextMenu("Set Affection and Energy To Max")]
    public void DBG_SetAffectionAndEnergyToMax()
    {
        // Same in-camp guard as the setters, which would ignore these writes anyway.
        if(!IsDogInCamp) return;
        TPDebug.Log("--Debug Command-- Set Affection And Energy To Max", this);
        Affection = DataLookup.__DOG_AFFECTION_BOUNDARIES.y;
        Energy = DataLookup.__DOG_ENERGY_BOUNDARIES.y;
    }
    [ContextMenu("Set Affection")]
    private void DBG_SetAffection()
    {
        TPDebug.Log("--Debug Command-- Set Affection", this);
        Affection = DbgDataDogManager.Affection;
    }
    [ContextMenu("Set Energy")]
    private void DBG_SetEnergy()
    {
        TPDebug.Log("--Debug Command-- Set Energy", this);
        Energy = DbgDataDogManager.Energy;
    }
    [ContextMenu("Set Current Action")]
    private void DBG_SetCurrentAction()
    {
        TPDebug.Log("--Debug Command-- Set Current Action", this);
        CurrentAction = _dogActions.GetDogAction(DbgDataDogManager.Id);
    }
    [ContextMenu("Unlock Upgrade With Given Id")]
    private void DBG_UnlockUpgradeWithId()
    {
        TPDebug.Log("--Debug Command-- Unlock Upgrade With Given Id", this);
        DogUpgrade upgrade = _DogUpgrades.GetDogUpgrade(DbgDataDogManager.Id);
        // Forces the craft, and it is recorded in saved data like a normal craft.
        CraftUpgrade(upgrade, true);
    }
    [ContextMenu("Print Current Action")]
    private void DBG_PrintCurrentAction()
    {
        TPDebug.Log("--Debug Command-- Print Current Action", this);
        TPDebug.Log(CurrentAction.DBG_GetPrintableData(), this);
    }
    [ContextMenu("Print Action With Given Id")]
    private void DBG_PrintDbgDataAction()
    {
        TPDebug.Log("--Debug Command-- Print With Given Id", this);
        TPDebug.Log(_dogActions.GetDogAction(DbgDataDogManager.Id).DBG_GetPrintableData(), this);
    }

    #endregion
}

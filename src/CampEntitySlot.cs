using UnityEngine;

/// <summary>
/// A place in a camp entity where one survivor works. The slot says where and how the character
/// stands there (position, pose, direction, scale, tint, sorting order), holds the character
/// assigned to it and tells its owner entity when a character comes in or goes out. Slots are
/// only shown while a character is being dragged (CampEntitiesSlotsManager's picking mode); the
/// dragged character hovering a slot is shown in it as a preview until it leaves or is dropped.
/// </summary>
public class CampEntitySlot : TPBehavior
{
    #region Inspector

    [Header("Character placement")]
    [SerializeField] protected E_CharacterPose _characterPose = E_CharacterPose.Standing;
    [SerializeField] protected E_CharacterDirection _characterDirection = E_CharacterDirection.Right;
    [SerializeField] protected Vector3 _characterScale = Vector3.one;
    [SerializeField] protected Color _characterTint = Color.white;
    [SerializeField, Tooltip("Sorting order given to the character standing in this slot")] protected int _contentDisplayLayer;
    [SerializeField, Tooltip("Optional: where the effects log entries of the character in this slot point")] protected Transform _dleTargetOverride;

    #endregion

    #region Fields

    protected CampEntity _ownerEntity;
    protected CharacterEntity _assignedCharacter;
    protected bool _isCharacterOver;
    protected bool _isEnabled = true;
    protected string _id = string.Empty;
    private CampSlotEvent _onCharacterIn;
    private CampSlotEvent _onCharacterOut;

    #endregion

    #region Init

    /// <summary>
    /// Called by the owner entity once its slots are collected: the slot's id is
    /// "EntityName|Index", the form CampRoom.GetSlotById reads back from saves.
    /// </summary>
    public void Init(CampEntity owner)
    {
        _ownerEntity = owner;
        _id = string.Format("{0}|{1}", owner.name, owner._Slots != null ? owner._Slots.IndexOf(this) : 0);

        CampEntitiesSlotsManager slotsManager = TPSingleton<CampEntitiesSlotsManager>.Get(true);
        if (slotsManager != null)
        {
            slotsManager.AddSlot(this);
            slotsManager._OnSlotPickingModeChanged.AddListener(OnSlotPickingModeChanged);
            // Slots are only visible while a character is being placed.
            gameObject.SetActive(slotsManager._SlotPickingMode);
        }
    }

    protected void OnDestroy()
    {
        CampEntitiesSlotsManager slotsManager = TPSingleton<CampEntitiesSlotsManager>.Get(true);
        if (slotsManager != null)
        {
            slotsManager._OnSlotPickingModeChanged.RemoveListener(OnSlotPickingModeChanged);
        }
        ListenToCharacter(_assignedCharacter, false);
    }

    #endregion

    #region Accessors

    public CampEntity _OwnerEntity
    {
        get { return _ownerEntity; }
    }

    public string _Id
    {
        get { return _id; }
    }

    /// <summary>
    /// The action the character in this slot takes part in: its entity's.
    /// </summary>
    public CampEntityAction _Action
    {
        get { return _ownerEntity != null ? _ownerEntity._Action : null; }
    }

    /// <summary>
    /// The character shown in the slot: the dragged one while it hovers the slot, otherwise the
    /// one assigned. Setting it assigns a character (null empties the slot); CharacterEntity's
    /// CurrentSlot does this for both slots of a move.
    /// </summary>
    public CharacterEntity AssignedCharacter
    {
        get
        {
            if (_isCharacterOver)
            {
                CampEntitiesSlotsManager slotsManager = TPSingleton<CampEntitiesSlotsManager>.Get(true);
                if (slotsManager != null && slotsManager._SlotPickingCharacter != null)
                {
                    return slotsManager._SlotPickingCharacter;
                }
            }
            return _assignedCharacter;
        }
        set
        {
            if (_assignedCharacter == value)
            {
                return;
            }

            if (_assignedCharacter != null)
            {
                CharacterEntity leaving = _assignedCharacter;
                ListenToCharacter(leaving, false);
                _assignedCharacter = null;
                _OnCharacterOut.Invoke(this);
            }

            _assignedCharacter = value;

            if (_assignedCharacter != null)
            {
                ListenToCharacter(_assignedCharacter, true);
                _OnCharacterIn.Invoke(this);
            }
        }
    }

    /// <summary>
    /// The character really standing in the slot (never the hover preview): a living character
    /// whose current slot is this one.
    /// </summary>
    public CharacterEntity _RealAssignedCharacter
    {
        get
        {
            if (_assignedCharacter == null || _assignedCharacter._IsDead || _assignedCharacter.CurrentSlot != this)
            {
                return null;
            }
            return _assignedCharacter;
        }
    }

    /// <summary>
    /// True while the dragged character hovers the slot.
    /// </summary>
    public bool _IsCharacterOver
    {
        get { return _isCharacterOver; }
    }

    public Vector3 _CharacterPos
    {
        get { return transform.position; }
    }

    public E_CharacterPose _CharacterPose
    {
        get { return _characterPose; }
    }

    public E_CharacterDirection _CharacterDirection
    {
        get { return _characterDirection; }
    }

    public Vector3 _CharacterScale
    {
        get { return _characterScale; }
    }

    public Color _CharacterTint
    {
        get { return _characterTint; }
    }

    public int _ContentDisplayLayer
    {
        get { return _contentDisplayLayer; }
    }

    public Transform _DleTargetOverride
    {
        get { return _dleTargetOverride; }
    }

    public CampSlotEvent _OnCharacterIn
    {
        get
        {
            if (_onCharacterIn == null)
            {
                _onCharacterIn = new CampSlotEvent();
            }
            return _onCharacterIn;
        }
    }

    public CampSlotEvent _OnCharacterOut
    {
        get
        {
            if (_onCharacterOut == null)
            {
                _onCharacterOut = new CampSlotEvent();
            }
            return _onCharacterOut;
        }
    }

    #endregion

    #region Enabling

    /// <summary>
    /// A disabled slot cannot be picked as a drop target (its collider is off).
    /// </summary>
    public void Enable(bool enable)
    {
        _isEnabled = enable;

        Collider2D collider2D = GetComponent<Collider2D>();
        if (collider2D != null)
        {
            collider2D.enabled = enable;
        }

        if (!enable)
        {
            SetCharacterOver(false);
        }
    }

    #endregion

    #region Input (NGUI messages)

    public void OnHover(bool isOver)
    {
        SetCharacterOver(isOver);
    }

    public void OnDragOver()
    {
        SetCharacterOver(true);
    }

    public void OnDragOut()
    {
        SetCharacterOver(false);
    }

    /// <summary>
    /// Clicking the slot while a character is carried without the mouse (simulated drag) drops it
    /// here: ending the drag picks the object under the pointer as target.
    /// </summary>
    public void OnClick()
    {
        CampEntitiesSlotsManager slotsManager = TPSingleton<CampEntitiesSlotsManager>.Get(true);
        if (slotsManager == null || !slotsManager._SlotPickingMode || !_isEnabled)
        {
            return;
        }

        CharacterEntity carried = slotsManager._SlotPickingCharacter;
        if (carried.SimulateDrag)
        {
            SetCharacterOver(false);
            carried.SimulateDrag = false;
        }
    }

    #endregion

    #region Internal

    protected void SetCharacterOver(bool isOver)
    {
        CampEntitiesSlotsManager slotsManager = TPSingleton<CampEntitiesSlotsManager>.Get(true);
        bool picking = slotsManager != null && slotsManager._SlotPickingMode;

        isOver = isOver && picking && _isEnabled;
        if (_isCharacterOver == isOver)
        {
            return;
        }

        _isCharacterOver = isOver;

        if (_extendedDebug.Logs)
        {
            TPDebug.Log(string.Format("Slot {0}: dragged character {1}", _id, isOver ? "over" : "out"), this);
        }

        if (_ownerEntity != null && picking)
        {
            _ownerEntity.RefreshHudInfoOnDraggedChar(this);
        }
    }

    protected void OnSlotPickingModeChanged(bool picking)
    {
        if (!picking)
        {
            _isCharacterOver = false;
        }
    }

    /// <summary>
    /// The owner entity follows the skills, states and traits of the characters working in it.
    /// </summary>
    protected void ListenToCharacter(CharacterEntity character, bool listen)
    {
        if (character == null || _ownerEntity == null)
        {
            return;
        }

        if (listen)
        {
            character._OnSkillValueChanged.AddListener(_ownerEntity.OnAssignedCharacterSkillChange);
            character._OnStateValueChanged.AddListener(_ownerEntity.OnAssignedCharacterStateChange);
            character.TraitAdded += _ownerEntity.OnAssignedCharacterTraitsChange;
            character.TraitRemoved += _ownerEntity.OnAssignedCharacterTraitsChange;
        }
        else
        {
            character._OnSkillValueChanged.RemoveListener(_ownerEntity.OnAssignedCharacterSkillChange);
            character._OnStateValueChanged.RemoveListener(_ownerEntity.OnAssignedCharacterStateChange);
            character.TraitAdded -= _ownerEntity.OnAssignedCharacterTraitsChange;
            character.TraitRemoved -= _ownerEntity.OnAssignedCharacterTraitsChange;
        }
    }

    #endregion
}

using System;
using UnityEngine;

/// <summary>
/// HUD shown above a camp entity while characters are assigned to it: the name of its current
/// action, the skill that action uses, the ammo it needs, and one slot HUD per slot of the entity
/// (a slot HUD shows the character in the entity's slot of the same name, such as the medical
/// tent's Medic and Patient slots; without one, in the slot at its place in the list). The entity
/// finds it by name under the camp HUD root and sets itself as its Target (CampEntity.InitHud).
/// </summary>
public class AutoRefreshingHud_CampEntity : AutoRefreshingHud
{
    #region Inspector

    [SerializeField]
    protected UILabel _actionNameLbl;
    [SerializeField]
    protected UILabel _associatedSkillLbl;
    [SerializeField]
    protected UISprite _associatedSkillBgSprt;
    [SerializeField]
    protected UILabel _ammoLbl;
    [SerializeField]
    protected Color _notEnoughAmmoColor = Color.red;
    [SerializeField, Tooltip("One HUD per slot of the entity, each named after its slot (else in the entity's slots order).")]
    protected AutoRefreshingHud_CampEntitySlot[] _slotsHuds;

    [Serializable]
    public class AutoRefreshingHud_CampEntityDebug
    {
    }
    public AutoRefreshingHud_CampEntityDebug AutoRefreshingHud_CampEntityDebugData;

    #endregion

    #region Properties

    protected CampEntity _targetAsCampEntity
    {
        get { return _target as CampEntity; }
    }

    /// <summary>
    /// Setting a camp entity binds the HUD to its events (characters in and out, skill and state
    /// changes of the assigned characters, requests for a complete refresh) and refreshes it.
    /// </summary>
    public override Entity Target
    {
        get
        {
            return base.Target;
        }
        set
        {
            if (_targetAsCampEntity != null)
            {
                BindToTarget(false);
            }
            base.Target = value;
            if (_targetAsCampEntity != null)
            {
                BindToTarget(true);
                RefreshEverything();
            }
        }
    }

    #endregion

    #region Unity methods

    protected override void Awake()
    {
        base.Awake();
        InitSlotHuds();
    }

    protected override void Start()
    {
        base.Start();
        if (_targetAsCampEntity != null)
        {
            RefreshEverything();
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if (_targetAsCampEntity != null)
        {
            RefreshEverything();
        }
    }

    #endregion

    #region Init

    /// <summary>
    /// Drops the missing slot HUDs from the list.
    /// </summary>
    protected void InitSlotHuds()
    {
        if (_slotsHuds == null)
        {
            _slotsHuds = new AutoRefreshingHud_CampEntitySlot[0];
            return;
        }
        _slotsHuds = Array.FindAll(_slotsHuds, slotHud => slotHud != null);
    }

    protected void BindToTarget(bool bind)
    {
        CampEntity entity = _targetAsCampEntity;
        if (bind)
        {
            entity._OnCharacterIn.AddListener(OnCharacterInOrOut);
            entity._OnCharacterOut.AddListener(OnCharacterInOrOut);
            entity._OnAssignedCharacterSkillChange.AddListener(RefreshContentSkill);
            entity._OnAssignedCharacterStateChange.AddListener(RefreshSlotsStatesImpact);
            entity._OnShouldRefreshMyHudCompletely.AddListener(RefreshEverything);
        }
        else
        {
            entity._OnCharacterIn.RemoveListener(OnCharacterInOrOut);
            entity._OnCharacterOut.RemoveListener(OnCharacterInOrOut);
            entity._OnAssignedCharacterSkillChange.RemoveListener(RefreshContentSkill);
            entity._OnAssignedCharacterStateChange.RemoveListener(RefreshSlotsStatesImpact);
            entity._OnShouldRefreshMyHudCompletely.RemoveListener(RefreshEverything);
        }
    }

    #endregion

    #region Refresh

    public override void RefreshEverything()
    {
        base.RefreshEverything();
    }

    public override void RefreshContent()
    {
        RefreshContentName();
        RefreshContentSkill();
        RefreshContentAmmo();
        RefreshSlotsARHs();
    }

    /// <summary>
    /// The name of the entity's current action, with its power.
    /// </summary>
    public void RefreshContentName()
    {
        if (_actionNameLbl == null)
        {
            return;
        }

        CampEntity entity = _targetAsCampEntity;
        if (entity == null || entity._Action == null)
        {
            _actionNameLbl.text = string.Empty;
            return;
        }

        string powerText = entity._HasAssignedCharacters ? entity._ActionPowerAsString : null;
        _actionNameLbl.text = string.IsNullOrEmpty(powerText) ? entity._ActionName : string.Format("{0}\n{1}", entity._ActionName, powerText);
    }

    /// <summary>
    /// The skill the entity's action uses: its name and its category colour, also given to the
    /// slot HUDs.
    /// </summary>
    protected virtual void RefreshContentSkill()
    {
        CampEntity entity = _targetAsCampEntity;
        DataSkill skill = entity != null && entity._Action != null ? entity._Action._AssociatedSkill : null;

        if (_associatedSkillLbl != null)
        {
            _associatedSkillLbl.text = skill != null ? string.Format("({0})", skill._Name) : string.Empty;
        }
        if (_associatedSkillBgSprt != null)
        {
            _associatedSkillBgSprt.gameObject.SetActive(skill != null);
            if (skill != null)
            {
                _associatedSkillBgSprt.color = skill._Category._Color;
            }
        }

        for (int i = 0; i < _slotsHuds.Length; i++)
        {
            _slotsHuds[i].AssociatedSkill = skill;
        }
    }

    /// <summary>
    /// The quantity of ammo the action needs for the assigned characters, in the "not enough"
    /// colour when the stocks fall short; hidden when the action needs none.
    /// </summary>
    public void RefreshContentAmmo()
    {
        if (_ammoLbl == null)
        {
            return;
        }

        CampEntity entity = _targetAsCampEntity;
        float needed = entity != null && entity._Action != null ? entity._ActionAmmoNeededQuantity : 0f;
        _ammoLbl.gameObject.SetActive(needed > 0f);
        if (needed <= 0f)
        {
            return;
        }

        string text = string.Format("{0} {1}", needed, entity._ActionAmmoName);
        _ammoLbl.text = entity._ActionHasEnoughAmmo ? text : TPHelpers.NguiFormattedColoredStringDisplay(text, _notEnoughAmmoColor);
    }

    /// <summary>
    /// Gives each slot HUD under this HUD (those of the list and any other, such as the medical
    /// tent's medic) the character of its slot of the entity.
    /// </summary>
    protected void RefreshSlotsARHs()
    {
        AutoRefreshingHud_CampEntitySlot[] slotHuds = GetComponentsInChildren<AutoRefreshingHud_CampEntitySlot>(true);
        for (int i = 0; i < slotHuds.Length; i++)
        {
            CampEntitySlot slot = GetSlotOf(slotHuds[i]);
            slotHuds[i].TargetCharacter = slot != null ? slot.AssignedCharacter : null;
        }
    }

    /// <summary>
    /// The entity's slot a slot HUD shows: the one of its name, else the one at its place in the
    /// list; null if none.
    /// </summary>
    protected CampEntitySlot GetSlotOf(AutoRefreshingHud_CampEntitySlot slotHud)
    {
        CampEntity entity = _targetAsCampEntity;
        if (entity == null || entity._Slots == null)
        {
            return null;
        }

        CampEntitySlot slot = entity._Slots.Find(s => s != null && s.name == slotHud.name);
        int index = Array.IndexOf(_slotsHuds, slotHud);
        if (slot == null && index >= 0 && index < entity._Slots.Count)
        {
            slot = entity._Slots[index];
        }
        return slot;
    }

    protected void RefreshSlotsStatesImpact()
    {
        for (int i = 0; i < _slotsHuds.Length; i++)
        {
            _slotsHuds[i].RefreshContentStatesImpact();
        }
    }

    /// <summary>
    /// Something changed on the entity (its condition, attrition...): the whole HUD is redrawn.
    /// </summary>
    public void RefreshOnChange()
    {
        if (_targetAsCampEntity != null)
        {
            RefreshEverything();
        }
    }

    /// <summary>
    /// A character is dragged over the entity: the HUD of the hovered slot previews it (the slot
    /// holds the dragged character while it is over it) with the action's name and ammo for it.
    /// </summary>
    public void RefreshHudInfoOnDraggedChar(CampEntitySlot slot)
    {
        CampEntity entity = _targetAsCampEntity;
        if (entity == null || entity._Slots == null || slot == null)
        {
            return;
        }

        AutoRefreshingHud_CampEntitySlot[] slotHuds = GetComponentsInChildren<AutoRefreshingHud_CampEntitySlot>(true);
        for (int i = 0; i < slotHuds.Length; i++)
        {
            if (GetSlotOf(slotHuds[i]) == slot)
            {
                slotHuds[i].TargetCharacter = slot.AssignedCharacter;
            }
        }

        RefreshContentName();
        RefreshContentAmmo();
    }

    /// <summary>
    /// Shows or hides every slot HUD, whatever its character.
    /// </summary>
    public void ForceHUDSlotsActivation(bool active)
    {
        for (int i = 0; i < _slotsHuds.Length; i++)
        {
            _slotsHuds[i].gameObject.SetActive(active);
        }
    }

    protected void OnCharacterInOrOut(CampEntitySlot slot)
    {
        RefreshEverything();
    }

    #endregion

    #region TPBehavior

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    #endregion
}

using System;
using UnityEngine;

/// <summary>
/// HUD of one slot of a camp entity: the character in the slot, its state gauges (marked with the
/// impact the entity's action has on each state) and its level in the skill the action uses. The
/// camp entity's HUD (AutoRefreshingHud_CampEntity) gives it its character and skill.
/// </summary>
public class AutoRefreshingHud_CampEntitySlot : AutoRefreshingHud
{
    #region Inspector

    [SerializeField]
    protected UILabel _characterNameLbl;
    [SerializeField]
    protected CharacterPortrait _characterPortrait;
    [SerializeField]
    protected CharacterSkillDisplay _skillDisplay;
    [SerializeField]
    protected CharacterStateGauge[] _stateDisplays;

    [Serializable]
    public class AutoRefreshingHud_CampEntitySlotDebug
    {
    }
    public AutoRefreshingHud_CampEntitySlotDebug AutoRefreshingHud_CampEntitySlotDebugData;

    #endregion

    #region Fields

    protected CharacterEntity _targetCharacter;
    protected DataSkill _associatedSkill;

    #endregion

    #region Properties

    /// <summary>
    /// The character shown (null for an empty slot). Setting it binds the gauges and the skill
    /// display to it and refreshes the HUD.
    /// </summary>
    public virtual CharacterEntity TargetCharacter
    {
        get
        {
            return _targetCharacter;
        }
        set
        {
            _targetCharacter = value;
            Target = value;
            RefreshEverything();
        }
    }

    /// <summary>
    /// The skill the camp entity's action uses, shown for the slot's character.
    /// </summary>
    public DataSkill AssociatedSkill
    {
        set
        {
            _associatedSkill = value;
            if (_skillDisplay != null)
            {
                _skillDisplay.AssociatedSkill = value;
            }
        }
    }

    /// <summary>
    /// The camp entity whose HUD holds this slot HUD, if any.
    /// </summary>
    protected CampEntity _OwnerCampEntity
    {
        get
        {
            AutoRefreshingHud_CampEntity ownerHud = GetComponentInParent<AutoRefreshingHud_CampEntity>();
            return ownerHud != null ? ownerHud.Target as CampEntity : null;
        }
    }

    #endregion

    #region Unity methods

    protected override void OnEnable()
    {
        base.OnEnable();

        if (_targetCharacter != null)
        {
            RefreshEverything();
        }
    }

    #endregion

    #region Refresh

    public override void RefreshContent()
    {
        if (_characterNameLbl != null)
        {
            _characterNameLbl.text = _targetCharacter != null ? _targetCharacter._Name : string.Empty;
        }

        // An empty slot (its character gone, or dead) shows no portrait.
        if (_characterPortrait != null)
        {
            _characterPortrait.gameObject.SetActive(_targetCharacter != null);
            _characterPortrait.SetContent(_targetCharacter);
        }

        if (_skillDisplay != null)
        {
            // The skill display's portrait likewise goes with the character.
            _skillDisplay.gameObject.SetActive(_targetCharacter != null);
            _skillDisplay.TargetCharacter = _targetCharacter;
            if (_associatedSkill != null)
            {
                _skillDisplay.AssociatedSkill = _associatedSkill;
            }
        }

        if (_stateDisplays != null)
        {
            for (int i = 0; i < _stateDisplays.Length; i++)
            {
                if (_stateDisplays[i] != null)
                {
                    _stateDisplays[i].TargetCharacter = _targetCharacter;
                }
            }
        }

        RefreshContentStatesImpact();
    }

    /// <summary>
    /// Marks each state gauge with the impact the owner entity's action has on that state.
    /// </summary>
    public virtual void RefreshContentStatesImpact()
    {
        if (_stateDisplays == null)
        {
            return;
        }

        CampEntity owner = _OwnerCampEntity;
        CampEntityAction action = owner != null ? owner._Action : null;
        for (int i = 0; i < _stateDisplays.Length; i++)
        {
            if (_stateDisplays[i] == null)
            {
                continue;
            }
            _stateDisplays[i].Impact = action != null ? action.GetImpactOnState(_stateDisplays[i].StateId) : E_StateImpact.None;
        }
    }

    #endregion

    #region TPBehavior

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    #endregion
}

/*
 * Base class for actions placed on a child object of an Entity. Awake loads the condition list and
 * takes the owner from the parent. The UI calls GoToNextStep, which either opens the actor choice
 * popup or goes straight to PrepareAndExecute with an empty list. PrepareAndExecute clears the
 * dynamic effects log, then calls Execute. Subclasses override Execute to apply their effect and
 * then call base.Execute, which counts down limited uses and removes actions. Localized name,
 * description and tooltip keys are built from the owner's name and Index.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class CAction : TPBehavior
{

    #region Protected Members Variables - To promote the use of CActionEffect and its methods instead
    [Tooltip("This is NOT used anywhere! Think of it as a comment.")]
    public string Name = null;

    [Header("Data displayed in ActorChoice popup")]
    [Tooltip("The list of skills related to this action")]
    public DataSkill[] RelatedDataSkills = null;
    [Tooltip("The list of states related to this action")]
    public string[] RelatedStates = null;

    [Tooltip("If true, the owner entity will be destroyed when this action is the last one remaining.\n" +
        "\n" +
        "This is mainly used for the 'Inspect' action, which shouldn't prevent the Entity from being killed when no other action is left.")]
    public bool IfLastOneDestroyEntity = false;

    [Tooltip("Executing this action will remove any remaining ones (and most likely Kill the owner entity as well).\n" +
        "\n" +
        " Example: Cutting down a tree.")]
    public bool RemoveAllCActionsOnUse = false;

    [SerializeField]
    [Tooltip("Id of the condition list required for the CAction to be usable")]
    protected string _conditionListID = null;

    [SerializeField]
    [Tooltip("When the conditions are not met:\n" +
        "If false, the button will be visible but disabled.\n" +
        "If true, the button will be hidden")]
    protected bool _hideIfUnavailable = false;

    [Header("Display")]
    [Tooltip("Specify an icon spritename for this action.\nLeave empty to use the default one")]
    public string IconSpriteName = null;

    [SerializeField]
    [Tooltip("Specify a spritename to overlay over the BG+Icon, to alter the visual look of this specific action's button .\nLeave empty to have none")]
    protected string _overlaySpriteName = null;

    [SerializeField]
    [Tooltip("Specify a color to override the usual label color.\nLeave empty to use the default one")]
    protected DataColor _labelColorOverride = null;

    protected DataConditionList _conditionList = null;

    [Header("Execution options")]
    [Tooltip("-1 = unlimited")]
    public int NbUses = -1;
    [SerializeField]
    [Tooltip("Player will have to choose WHO will execute the action")]
    protected bool _ShowActorChoicePopup = true;
    #endregion

    #region Init
    protected override void Awake()
    {
        // Looked up once here. A null result means the action has no conditions, and
        // AreConditionsMet then returns true.
        _conditionList = DataLookup.GetConditionList(_conditionListID);

        TPFlagsHelper.SetToZero<CachedComponents>(ref _cacheMask);

        base.Awake();

        // Reset to -1 here. The localization keys use whatever value is set later through the
        // public setter.
        Index = -1;

        // Execute and the name, description and tooltip accessors all read _OwnerEntity, so they
        // rely on a parent Entity being found here.
        if (transform.parent != null)
        {
            _OwnerEntity = transform.parent.GetComponent<Entity>();
        }

    }
    #endregion

    public virtual void PrepareAndExecute(List<CharacterEntity> actors)
    {
        EffectsLog.Get().FlushDynamicLog();
        Execute(actors);
    }

    public virtual void Execute(List<CharacterEntity> actors)
    {
        // Only positive counts are limited; -1 and 0 skip counting. For example, NbUses 2 becomes
        // 1 and is saved to the room data. The next use reaches 0 and removes the action instead
        // of saving.
        if (NbUses > 0)
        {
            NbUses--;
            if (NbUses == 0)
            {
                _OwnerEntity.RemoveCAction(this);
            }
            else
            {
                _OwnerEntity._OwnerRoom._SavedData.UpdateEntityCActionNbUses(this, NbUses);
            }
        }

        if (RemoveAllCActionsOnUse)
        {
            _OwnerEntity.RemoveAllCActions();
        }
    }

    public virtual bool AreConditionsMet()
    {
        return _conditionList != null ? _conditionList.AreConditionsMet() : true;
    }

    public virtual void GoToNextStep()
    {
        if (_ShowActorChoicePopup)
        {
            Logic.Get().PopupsRef.ActionActorsChoicePopup.Display(this);
        }
        else
        {
            PrepareAndExecute(new List<CharacterEntity>());
        }
    }

    /// <summary>
    /// All characters share keys under "Character", while other owners use their object name,
    /// giving for example "Entity_Tree_CAction_Name_0".
    /// </summary>
    public virtual string _Name => Localization.Get(string.Format("{0}{1}{2}{3}", "Entity_", (_OwnerEntity as CharacterEntity) == null ? _OwnerEntity.name : "Character", "_CAction_Name_", Index));
    public string _Description
    {
        get
        {
            // Unlike _Name, this key always uses the owner's object name, even for characters. It
            // returns empty when the key does not exist.
            string key = string.Format("{0}{1}{2}{3}", "Entity_", _OwnerEntity.name, "_CAction_Desc_", Index);
            return Localization.Exists(key) ? Localization.Get(key) : string.Empty;
        }
    }

    public string _Tooltip
    {
        get
        {
            string key = string.Format("{0}{1}{2}{3}", "Entity_", _OwnerEntity.name, "_CAction_Tooltip_", Index);
            return Localization.Exists(key) ? Localization.Get(key) : string.Empty;
        }
    }
    public Entity _OwnerEntity { get; protected set; } = null;
    public int Index { get; set; } = 0;
    public bool _HideIfUnavailable => _hideIfUnavailable;
    public virtual string _OverlaySpriteName => _overlaySpriteName;
    public virtual DataColor _LabelColorOverride => _labelColorOverride;

    public virtual string GetConditionTooltipText()
    {
        return _HasConditions ? _conditionList.GetTooltipText() : null;
    }
    /// <summary>
    /// True only when a list is loaded and holds at least one condition. GetConditionTooltipText
    /// returns null otherwise.
    /// </summary>
    public virtual bool _HasConditions => _conditionList != null && _conditionList._ConditionsCount > 0;
}

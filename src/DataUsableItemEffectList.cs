using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An ordered list of DataUsableItemEffect, run together on the same targets. Callers reach an
/// effect by its index in the list (the expected item, the ammo, the hunger effect...). When a camp
/// entity is associated with the list, its condition and attrition are handed to every effect
/// before the list runs or estimates its results.
/// </summary>
public abstract class DataUsableItemEffectList
{
    #region Fields

    protected readonly List<DataUsableItemEffect> _effects;
    protected CampEntity _associatedCampEntity;

    #endregion

    #region Constructors

    /// <summary>
    /// Null entries are dropped, so indices count the kept effects only.
    /// </summary>
    protected DataUsableItemEffectList(params DataUsableItemEffect[] effects)
    {
        _effects = new List<DataUsableItemEffect>();
        if (effects == null)
        {
            return;
        }

        for (int i = 0; i < effects.Length; i++)
        {
            if (effects[i] != null)
            {
                _effects.Add(effects[i]);
            }
        }
    }

    #endregion

    #region Properties

    /// <summary>
    /// The camp entity whose condition and attrition weigh on the effects of this list. An entity
    /// that doesn't use one of those systems counts as being at its maximum for it.
    /// </summary>
    public CampEntity AssociatedCampEntity
    {
        get { return _associatedCampEntity; }
        set { _associatedCampEntity = value; }
    }

    #endregion

    #region Execute

    /// <summary>
    /// Runs the effects on the targets (null when there are no actors). Returns true when they all
    /// report success.
    /// </summary>
    public bool Execute(List<CharacterEntity> targets = null)
    {
        RefreshCampEntityValues();
        return OnExecute(targets);
    }

    protected abstract bool OnExecute(List<CharacterEntity> targets);

    #endregion

    #region Estimates

    /// <summary>
    /// The range the effect at listElemIndex would give, with the actors of the associated camp
    /// entity (none without an entity).
    /// </summary>
    public Vector2 GetEstimatedResults(int listElemIndex = 0)
    {
        List<CharacterEntity> targets = _associatedCampEntity != null ? _associatedCampEntity._AssignedCharacters : null;
        return GetEstimatedResults(targets, listElemIndex);
    }

    /// <summary>
    /// The range the effect at listElemIndex would give to these targets;
    /// TPHelpers.__VECTOR2_ERROR for an index outside the list.
    /// </summary>
    public Vector2 GetEstimatedResults(List<CharacterEntity> targets, int listElemIndex = 0)
    {
        DataUsableItemEffect effect = GetEffect(listElemIndex);
        if (effect == null)
        {
            return TPHelpers.__VECTOR2_ERROR;
        }

        RefreshCampEntityValues();
        return effect.GetEstimatedResults(targets);
    }

    /// <summary>
    /// The power (in percent) of the effect at listElemIndex for these targets; 0 for an index
    /// outside the list.
    /// </summary>
    public int GetActionPower(List<CharacterEntity> targets, int listElemIndex = 0)
    {
        DataUsableItemEffect effect = GetEffect(listElemIndex);
        if (effect == null)
        {
            return 0;
        }

        RefreshCampEntityValues();
        return effect.GetActionPower(targets);
    }

    #endregion

    #region Camp entity

    public void UpdateEffectsCondition(float condition)
    {
        for (int i = 0; i < _effects.Count; i++)
        {
            _effects[i].UpdateCampEntityCondition(condition);
        }
    }

    public void UpdateEffectsAttrition(float attrition)
    {
        for (int i = 0; i < _effects.Count; i++)
        {
            _effects[i].UpdateCampEntityAttrition(attrition);
        }
    }

    /// <summary>
    /// Hands the associated entity's current condition and attrition to the effects.
    /// </summary>
    protected void RefreshCampEntityValues()
    {
        if (_associatedCampEntity == null)
        {
            return;
        }

        UpdateEffectsCondition(_associatedCampEntity.UsesConditionSystem ? _associatedCampEntity.Condition : CampEntity.__MAX_CONDITION);
        UpdateEffectsAttrition(_associatedCampEntity.UsesAttritionSystem ? _associatedCampEntity.Attrition : CampEntity.__MAX_ATTRITION);
    }

    #endregion

    #region Content

    /// <summary>
    /// The id of what the effect at listElemIndex gives or changes (an item, a water type, a
    /// state...); null for an index outside the list.
    /// </summary>
    public string GetEffectContentId(int listElemIndex)
    {
        DataUsableItemEffect effect = GetEffect(listElemIndex);
        return effect == null ? null : effect.GetEffectContentId();
    }

    public string GetEffectContentName(int listElemIndex)
    {
        DataUsableItemEffect effect = GetEffect(listElemIndex);
        return effect == null ? null : effect.GetEffectContentName();
    }

    /// <summary>
    /// The ids of the states the effects change, each once. An effect that wraps other effects
    /// gives its ids as one string "@,id1,id2...", which is split here.
    /// </summary>
    public List<string> GetAssociatedModifiedStatesIds()
    {
        List<string> ids = new List<string>();
        for (int i = 0; i < _effects.Count; i++)
        {
            AddParsedIds(ids, _effects[i].GetAssociatedModifiedStateId());
        }
        return ids;
    }

    /// <summary>
    /// The ids of the skills the effects use, each once, parsed as the states ids are.
    /// </summary>
    public List<string> GetAssociatedModifiedSkillsIds()
    {
        List<string> ids = new List<string>();
        for (int i = 0; i < _effects.Count; i++)
        {
            AddParsedIds(ids, _effects[i].GetAssociatedModifiedSkillId());
        }
        return ids;
    }

    /// <summary>
    /// The trait types the effects act on, each once. Effects give a type as its number or its
    /// name.
    /// </summary>
    public List<E_TraitType> GetAffectedTraitsTypes()
    {
        List<E_TraitType> types = new List<E_TraitType>();
        for (int i = 0; i < _effects.Count; i++)
        {
            string typeId = _effects[i].GetAffectedTraitType();
            if (string.IsNullOrEmpty(typeId))
            {
                continue;
            }

            E_TraitType type;
            try
            {
                type = (E_TraitType)Enum.Parse(typeof(E_TraitType), typeId);
            }
            catch (ArgumentException)
            {
                TPDebug.LogError(string.Format("GetAffectedTraitsTypes() => unknown trait type \"{0}\"; skipped.", typeId));
                continue;
            }

            if (!types.Contains(type))
            {
                types.Add(type);
            }
        }
        return types;
    }

    private static void AddParsedIds(List<string> ids, string rawIds)
    {
        if (string.IsNullOrEmpty(rawIds))
        {
            return;
        }

        string[] parts = rawIds.Split(',');
        // A leading "@" marks a list of ids rather than a single one.
        int start = parts[0].Trim() == DataUsableItemEffect.__STRING_TO_PARSE_FLAG ? 1 : 0;
        for (int i = start; i < parts.Length; i++)
        {
            string id = parts[i].Trim();
            if (!string.IsNullOrEmpty(id) && !ids.Contains(id))
            {
                ids.Add(id);
            }
        }
    }

    #endregion

    #region Helpers

    /// <summary>
    /// The effect at listElemIndex, or null. A negative index is the callers' "none" and is not
    /// reported.
    /// </summary>
    protected DataUsableItemEffect GetEffect(int listElemIndex)
    {
        if (listElemIndex < 0)
        {
            return null;
        }
        if (listElemIndex >= _effects.Count)
        {
            TPDebug.LogError(string.Format("DataUsableItemEffectList: no effect at index {0} (the list holds {1}).", listElemIndex, _effects.Count));
            return null;
        }
        return _effects[listElemIndex];
    }

    #endregion
}

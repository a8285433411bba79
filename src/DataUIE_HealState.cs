/*
 * Item effect that heals one named state on patients using the medic's value. Targets hold the
 * medic first, then the patients. The bonus type leans towards negative values. The estimate uses
 * only the first target and rounds each bound. The healed state id serves as both the content id
 * and the modified-state id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_HealState : DataUsableItemEffect
{
    protected readonly string _stateToHealId;

    public DataUIE_HealState( string stateToHealId, Vector2 valueRange,
                                    string skillMultiplierId, string skillCheckId,
                                    bool invertedSkillCheck = false, bool addXpToSkill = true, string targetType = null,
                                    bool addlnjuryIfInjured = false, bool useCampEntityCondition = false)
    : base (valueRange, skillMultiplierId, skillCheckId, invertedSkillCheck, addXpToSkill, targetType, addlnjuryIfInjured, useCampEntityCondition)
    {
        // Healing moves the state value downwards, which matches the negative-leaning bonus type.
        _bonusType = E_BonusType.TowardsNegative;
        _stateToHealId = stateToHealId;
    }

    /// <summary>
    /// Short form with no skill multiplier or skill check, XP enabled, no target type and no camp
    /// condition.
    /// </summary>
    public DataUIE_HealState( string stateToHealId, Vector2 valueRange)
    : this( stateToHealId, valueRange, null, null, false, true, null, false, false)
    {
    }

    protected override bool OnExecute( List<CharacterEntity> targets)
    {
        // For this effect, targets needs to have at least 2 targets : [0] = the medic and ] 1..> = the patients
        if ( targets == null || targets.Count < 2 || targets[ 0] == null)
            return false;

        // GetValue is called once per patient, each time with a list holding only the medic, so
        // the medic's bonus applies and not the patient's.
        for ( int i = 1; i < targets.Count; ++i)
        {
            if ( targets[ i] != null)
                CActionEffect.AddToCharacterState( targets[ i], _stateToHealId, GetValue( new List< CharacterEntity>() { targets[ 0]}), false);
        }


        return true;
    }

    public override Vector2 GetEstimatedResults( List<CharacterEntity> targets)
    {
        // Without a first target there is no medic to estimate from, so the shared error vector is
        // returned.
        if ( targets == null || targets.Count < 1 || targets[ 0] == null)
            return TPHelpers.__VECTOR2_ERROR;

        // Forcefully update the targets to only one, cause #lazy
        targets = new List<CharacterEntity>( 1) { targets[ 0]};

        // Each bound gets its own multiplier call, inverted when that bound is positive; for
        // example, a bound of -10 with a multiplier of 1.3 gives -13 before rounding.
        Vector2 rangeBonus = new Vector2( _modifiedValueRange.x * GetTotalBonusMultiplier( targets, false, _modifiedValueRange.x > 0)
                                        , _modifiedValueRange.y * GetTotalBonusMultiplier( targets, false, _modifiedValueRange.y > 0));  // force inverting if value in that bound is positive, since higher absolute values are better in there, in these cases
        rangeBonus.x = Mathf.Round( rangeBonus.x);
        rangeBonus.y = Mathf.Round( rangeBonus.y);
        return rangeBonus;
    }

    public override string GetAssociatedModifiedStateId()
    {
        return _stateToHealId;
    }
    public override string GetEffectContentId()
    {
        return _stateToHealId;
    }
    public override string GetEffectContentName()
    {
        // The display name comes from DataLookup using the same state id.
        return DataLookup.GetStateName( _stateToHealId);
    }
}

/*
 * Item effect that heals a random trait of one type on each living target. The heal amount is a
 * random roll in the range plus a skill-based offset, rather than a value scaled by a multiplier.
 * When the medical tent is the camp entity acting now, the first target is treated as the medic:
 * it is not healed, and its bonus is used for everyone else. Otherwise each target uses its own
 * bonus. The skill multiplier always looks at the first character of the list it receives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_HealTrait : DataUsableItemEffect
{
    protected E_TraitType _traitType;

    public DataUIE_HealTrait( E_TraitType type) : base( Vector2.zero)
    {
        _traitType = type;
        // The value math for this effect lives in GetValueWithBonusCustom and
        // GetCustomBonusMultiplier below.
        _bonusType = E_BonusType.Custom;
    }

    /// <summary>
    /// The offset is normalised through EnsureVectorIsMinMax, then added to the raw _valueRange. It
    /// returns this so the call can be chained after the constructor.
    /// </summary>
    public DataUIE_HealTrait SetDifficultyDecreaseOffset( Vector2 rangeOffset)
    {
        rangeOffset = TPHelpers.EnsureVectorIsMinMax( rangeOffset);
        _valueRange += rangeOffset;
        return this;
    }

    protected override bool OnExecute( List<CharacterEntity> targets)
    {
        CampEntity medicalTeant = TPSingleton<Logic>.Get( false).GetCampEntity( "MedicalTent");
        // The medic mode needs the tent to exist and to be the entity acting now; otherwise each
        // target heals using its own bonus.
        bool applyBonusFromHim = medicalTeant != null && TPSingleton<DayManager>.Get( false)._CurrentlyActingCampEntity == medicalTeant;

        float healAmount = 0;
        TPDebug.Log( "------ Executing HealTrait DataUIE -----");
        foreach ( CharacterEntity target in targets)
        {
            TPDebug.Log( string.Format( "-- for {0}", target == null ? null : target._Name));
            if ( target == null || target._IsDead)
                continue;
            if ( applyBonusFromHim)
            {
                // The medic is found by reference equality with the first target and is never
                // healed in this mode.
                if ( target == targets[ 0])
                {
                    TPDebug.Log( "Don't heal the medic... Skipping!");
                    continue;
                }
                // The value is rolled again for each patient, but always from the medic alone.
                healAmount = GetValue( new List<CharacterEntity>() { targets[ 0]});
                TPDebug.Log( string.Format( "Using the medic's bonus ({0})", healAmount));
            }
            else
            {
                healAmount = GetValue( new List<CharacterEntity>() { target});
                TPDebug.Log( string.Format( "Using own bonus ({0})", healAmount));
            }
            CActionEffect.HealRandomTrait( target, _traitType, healAmount);
        }
        
        return true;
    }

    protected override float GetValueWithBonusCustom( List<CharacterEntity> targets, bool addXpToSkill = true)
    {
        // The offset is added, not multiplied; for example, a roll of 3 in (2,4) plus an offset of
        // 1.5 gives 4.5.
        return RandomManager.Random( _modifiedValueRange.x, _modifiedValueRange.y) + GetCustomBonusMultiplier( targets, addXpToSkill, false);
    }

    protected override float GetSkillMultiplier( List<CharacterEntity> characters, bool addXpToSkill = true)
    {
        List<CharacterEntity> tmp = new List< CharacterEntity>();
        // This reads characters[0], so the list must not be empty; GetCustomBonusMultiplier only
        // calls it with a non-empty list.
        tmp.Add( characters[ 0]);  // Remove everyone but the medic
        return base.GetSkillMultiplier( tmp, addXpToSkill);
    }

    protected float GetCustomBonusMultiplier( List<CharacterEntity> targets, bool addXpToSkill, bool invertComputation)
    {
        // Starts from 1 and adds, or subtracts when inverted, the skill multiplier, then adds the
        // flagged multiplier. If enabled, it is scaled by the camp entity condition, then clamped
        // to __ACTIONBONUS_CLAMP.
        float totalBonus = 1.0f;
        if ( targets != null && targets.Count > 0)
        {
            float skillMultiplier = GetSkillMultiplier( targets, addXpToSkill);
            if ( invertComputation)
                totalBonus -= skillMultiplier;
            else
                totalBonus += skillMultiplier;
        }
        totalBonus += GetFlaggedMultiplier();

        if ( _useCampEntityCondition)
            totalBonus *= TPSingleton<Logic>.Get( false)._DataCampEntityCondition.GetMultForConditionValue( _campEntityCondition);

        totalBonus = Mathf.Clamp( totalBonus, DataLookup.__ACTIONBONUS_CLAMP.x, DataLookup.__ACTIONBONUS_CLAMP.y);

        // The clamped multiplier is remapped with 0.33 and 1.66 as source bounds and
        // __HEALTRAIT_SKILLBONUS_OFFSET_RANGE as target bounds; callers add the result to the
        // rolled value.
        totalBonus = totalBonus.Remap( 0.33f, 1.66f, DataLookup.__HEALTRAIT_SKILLBONUS_OFFSET_RANGE.x,DataLookup.__HEALTRAIT_SKILLBONUS_OFFSET_RANGE.y);

        return totalBonus;
    }

    public override Vector2 GetEstimatedResults( List<CharacterEntity> targets)
    {
        // One offset, computed without XP, is added to both bounds, and each bound is then
        // rounded.
        float lowestTierBonus = GetCustomBonusMultiplier( targets, false, false);
        Vector2 rangeBonus = new Vector2( _modifiedValueRange.x + lowestTierBonus, _modifiedValueRange.y + lowestTierBonus);
        rangeBonus.x = Mathf.Round( rangeBonus.x);
        rangeBonus.y = Mathf.Round( rangeBonus.y);
        return rangeBonus;
    }

    public override int GetActionPower( List<CharacterEntity> targets)
    {
        // The action power is the same offset, rounded to the nearest whole number.
        return Mathf.RoundToInt( GetCustomBonusMultiplier( targets, false, false));
    }

    public override string GetAffectedTraitType()
    {
        // Returns the enum's numeric value as text, such as "3", not its name.
        return ( (int)_traitType).ToString();
    }
    public override string GetEffectContentId()
    {
        // Returns null when the type is None.
        if ( _traitType != E_TraitType.None)
            return _traitType.ToString();
        return null;
    }
    public override string GetEffectContentName()
    {
        if ( _traitType != E_TraitType.None)
            return _traitType.ToString();
        return null;
    }
}

/*
 * Defines the abstract base for an item effect whose number is drawn at random from a value range
 * and scaled by a bonus multiplier. A constructor and chainable Set/Add methods, each returning
 * the same instance, configure it. Execute may replace the given targets with ones parsed from
 * _targetType, runs an optional skill check on each target, and passes the result to the
 * subclass's OnExecute. Subclasses call GetValue, which draws from the flag-offset range and
 * multiplies by GetTotalBonusMultiplier; that multiplier combines actor count, skill and opinion,
 * active flag multipliers and camp entity attrition and condition, then clamps. Crit objects keep
 * their last test result, which GetCritType and TryExecuteCrit read to change Depression.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class DataUsableItemEffect
{
    /// <summary>
    /// x and y are handed as the two bounds to RandomManager.Random; flagged offsets are added to
    /// both on each read of _modifiedValueRange.
    /// </summary>
    protected Vector2 _valueRange ;
    /// <summary> =="" if flat resuslt (no skill influence) </summary>
    protected string _skillMultiplierId ;

    /// <summary>
    /// When true, the bonus helpers call GetSkillMultiplier with xp on, which grants standard xp in
    /// _skillMultiplierId to every non-null character scored.
    /// </summary>
    protected bool _addXpToSkill ; // Should add xp to skill on execution ? ("true" by default)
    protected bool _addInjuryIfInjured ;

    /// <summary> ==""/null if no skill check needed</summary>
    protected string _skillCheckId ;
    /// <summary>
    /// Execute applies the effect to targets whose SkillCheck result differs from this value, so
    /// true selects the targets that fail the check.
    /// </summary>
    protected bool _invertedSkillCheck ;

    /// <summary>
    /// GetOverridingTargets reads this as comma-separated ids: "All" as the first id takes every
    /// character, "CurrentActor" means the dialogue popup's current actor, and any other id is
    /// looked up by name.
    /// </summary>
    protected string _targetType ; // null if the effect is applied just once , "All" put effect on everyone in the list etc
        
    /// <summary>
    /// Stays null until the first AddFlaggedMultiplier; the values of all entries whose flag
    /// matches are summed and added to the bonus multiplier.
    /// </summary>
    protected List<FlaggedMultiplier> _flaggedMultipliers; // used to add a multiplier if the flag specified is up

    /// <summary>
    /// Stays null until the first AddFlaggedValueRangeOffset; matching offsets are summed and added
    /// to _valueRange.
    /// </summary>
    protected List<FlaggedValueRangeOffset> _flaggedValueRangeOffsets; // used to offset the valueRange if the flag specified is up

    protected bool _useCampEntityCondition; // should this effect's value be influenced by the condition of the camp entity ?
    protected bool _useCampEntityAttrition; // should this effect's value be influenced by the attrition of the camp entity ?

    /// <summary>
    /// SetCrit stores a Crit only when this is true; it defaults to false and nothing in the base
    /// class sets it.
    /// </summary>
    protected bool _supportCrit;
    
    /// <summary>
    /// Slot 0 holds the good crit and slot 1 the bad one, as SetCrit assigns them; both stay null
    /// until set.
    /// </summary>
    protected Crit[] _crits = new Crit[2]; // Hardcoded as 2 for Good and Bad crits

    /// <summary>
    /// Chooses the GetValue helper: None applies no multiplier, Standard multiplies directly,
    /// TowardsPositive and TowardsNegative invert the bonus depending on the sign of the drawn
    /// value, and Custom defers to GetValueWithBonusCustom.
    /// </summary>
    protected enum E_BonusType
    {
        None                = 0, 
        Standard            = 1, 
        TowardsPositive     = 2, 
        TowardsNegative     = 3, 
        Custom              = 4
    }
    /// <summary>
    /// Subclass constructors can replace this, as DataUIE_AddToState and DataUIE_AddToSkill do.
    /// </summary>
    protected E_BonusType _bonusType = E_BonusType.Standard;
    /// <summary>
    /// GetTotalBonusMultiplier reads these two fields only when the matching _useCampEntity flag is
    /// set; the Update methods below refresh them.
    /// </summary>
    protected float _campEntityCondition = 1; // influences the value if _useCampEntityCondition is true
    protected float _campEntityAttrition = 1; // influences the value if _useCampEntityAttrition is true

    public const string __STRING_TO_PARSE_FLAG = "@";
        
    /// <summary>
    /// Contructor
    /// </summary>
    /// <param name="valueRange">This is the magic valueRange that will be assigned to the variables named xxx_valueRange</param>
    /// <param name="skillMultiplierID">The Action Bonus of this character/those characters for that SkillID will be added to the ActionMultiplier</param>
    /// <param name="addXpToSkill">only used if there is a "skillMultiplier"</param>
    public DataUsableItemEffect(Vector2 valueRange, 
        string skillMultiplierId, string skillCheckId, bool invertedSkillCheck = false, bool addXpToSkill = true, 
        string targetType = null, bool addlnjuryIfInjured = false, bool useCampEntityCondition = false)
    {
        // Each argument is stored as given; _useCampEntityAttrition is not a parameter and stays
        // false until SetUseCampEntityAttrition is called.
        _valueRange = valueRange;
        TPHelpers.EnsureVectorIsMinMax(_valueRange);

        _skillMultiplierId = skillMultiplierId;

        _skillCheckId = skillCheckId;
        _invertedSkillCheck = invertedSkillCheck;

        _addXpToSkill = addXpToSkill;

        _addInjuryIfInjured = addlnjuryIfInjured;

        _targetType = targetType;

        _useCampEntityCondition = useCampEntityCondition;
    }

    /// <summary>
    /// No skill multiplier, no skill check, xp on and no target override.
    /// </summary>
    public DataUsableItemEffect(Vector2 valueRange):this(valueRange, null, null)
    {}

    public DataUsableItemEffect SetSkillMultiplier(string skillId)
    {
        _skillMultiplierId = skillId;
        return this;
    }

    public DataUsableItemEffect SetUseCampEntityCondition(bool value = true)
    {
        _useCampEntityCondition = value;
        return this;
    }

    public DataUsableItemEffect SetUseCampEntityAttrition(bool value = true)
    {
        _useCampEntityAttrition = value;
        return this;
    }

    /// <summary>
    /// The argument is inverted: the default call turns xp off, and passing false turns it back on.
    /// </summary>
    public DataUsableItemEffect SetDontAddXpToSkill(bool forceValue = true)
    {
        _addXpToSkill = !forceValue;
        return this;
    }

    /// <summary>
    /// GetOverridingTargets recognises "All" only as the first comma-separated id.
    /// </summary>
    public DataUsableItemEffect SetTargetIsEverybody()
    {
        _targetType = "All";
        return this;
    }

    public DataUsableItemEffect SetTargets(string targets)
    {
        _targetType = targets;
        return this;
    }

    public DataUsableItemEffect SetSkillCheck(string skillId, bool invertedSkillCheck = false)
    {
        _skillCheckId = skillId;
        _invertedSkillCheck = invertedSkillCheck;
        return this;
    }

    /// <summary>
    /// forceValue becomes flagNeedsToBeTrue, so passing false makes the multiplier count while the
    /// flag is down.
    /// </summary>
    public DataUsableItemEffect AddFlaggedMultiplier(string flagId, float multiplier, bool forceValue = true)
    {
        if (_flaggedMultipliers == null)
        {
            _flaggedMultipliers = new List<FlaggedMultiplier>();
        }
        _flaggedMultipliers.Add(new FlaggedMultiplier(flagId, multiplier, forceValue));
        return this;
    }

    public DataUsableItemEffect AddFlaggedValueRangeOffset(string flagId, Vector2 offset, bool forceValue = true)
    {
        if (_flaggedValueRangeOffsets == null)
        {
            _flaggedValueRangeOffsets = new List<FlaggedValueRangeOffset>();
        }
        _flaggedValueRangeOffsets.Add(new FlaggedValueRangeOffset(flagId, offset, forceValue));
        return this;
    }

    /// <summary>
    /// Shifts both bounds by the same amount, e.g. an offset of 2 turns (5,10) into (7,12) while
    /// the flag matches.
    /// </summary>
    public DataUsableItemEffect AddFlaggedValueRangeOffset(string flagId, float offset, bool forceValue = true)
    {
        return AddFlaggedValueRangeOffset(flagId, new Vector2(offset, offset), forceValue);
    }

    /// <summary>
    /// Replaces any crit already in the chosen slot; without crit support it only logs an error and
    /// still returns this, so chaining continues.
    /// </summary>
    public DataUsableItemEffect SetCrit(bool good, bool critIsHighestValue)
    {
        if (_supportCrit)
        {
            _crits[good ? 0 : 1] = new Crit { _critIsHighestValues = critIsHighestValue };
        }
        else
        {
            TPDebug.LogError("This effect doesn't support  crit !", null);
        }
        return this;
    }

    #region Execute

    /// <summary>
    /// Without a skill check the whole list goes to OnExecute once. With one, targets must be
    /// non-null; each non-null target is tested and handled alone, and the first OnExecute
    /// returning false stops the loop, so targets already processed keep the effect.
    /// </summary>
    public virtual bool Execute(List<CharacterEntity> targets = null) 
    {
        List<CharacterEntity> altTargets = GetOverridingTargets();
        if (altTargets != null) { targets = altTargets;}

        if(string.IsNullOrEmpty(_skillCheckId)) // I don't need a skillCheck
        {
            return OnExecute(targets);
        }
        else // I need a skillCheck, test for each target and execute effect on targets with success
        {
            for (int i = 0; i < targets.Count; i++) 
            {
                if (targets[i] && (targets[i].SkillCheck(_skillCheckId) != _invertedSkillCheck))
                {
                    // A one-element list makes OnExecute and the GetValue inside it score this
                    // target alone.
                    if (!OnExecute(new List<CharacterEntity>(new [] {targets[i]}))) { return false; }
                }
            }
        }
        return true;
    }
    protected abstract bool OnExecute(List<CharacterEntity> targets) ;

    /// <summary>
    /// Reads the crit state left by an earlier Crit test. A bad crit adds at most enough Depression
    /// to reach 99, e.g. Depression 95 and an offset of 10 give min(10, 4) = 4. A good crit adds
    /// its offset without a cap. Without a crit nothing happens.
    /// </summary>
    protected void TryExecuteCrit(List<CharacterEntity> targets)
    {
        switch (GetCritType())
        {
            case E_CritType.Bad:
                for (int i = 0; i < targets.Count; i++) 
                {
                    if (targets[i]) 
                    {
                        CActionEffect.AddToCharacterState(targets[i], "Depression", Mathf.Min(DataLookup.__EFFECTS_CRIT_BAD_DEPRESSION_OFFSET, 99 - targets[i].GetStateValueFromId("Depression")), true);
                    }
                }
                break;
            case E_CritType.Good:
                for (int i = 0; i < targets.Count; i++) 
                {
                    if (targets[i])
                    {
                        CActionEffect.AddToCharacterState(targets[i], "Depression", DataLookup.__EFFECTS_CRIT_GOOD_DEPRESSION_OFFSET, true);
                    }
                }
                break;
        }
    }

    #endregion Execute

    #region Targets

    /// <summary>
    /// Returns null to keep the caller's targets when _targetType is empty, or when "CurrentActor"
    /// is the first and only id. "All" as the first id returns the manager's _Characters list as
    /// given. Otherwise ids resolve in order, duplicates and unknown ids are dropped, and a list
    /// where nothing resolved is still returned, so the effect reaches no one.
    /// </summary>
    private List<CharacterEntity> GetOverridingTargets()
    {
        if (string.IsNullOrEmpty(_targetType)) { return null; }

        List<CharacterEntity> overridingTargets = new List<CharacterEntity>();
        string[] targetIds = _targetType.Trim(' ').Split(',');
        if (targetIds == null || targetIds.Length == 0) { return null; }

        if (targetIds[0] == "All")
        {
            overridingTargets = CharactersManager.Get()._Characters;
        }
        else
        {
            if (targetIds[0] == "CurrentActor" && targetIds.Length < 2) { return null; }

            for (int i = 0; i < targetIds.Length; i++)
            {
                // Each id is trimmed, so "Bob, Ann" parses like "Bob,Ann".
                string targetId = targetIds[i].Trim(' ');
                if (targetId == "CurrentActor")
                {
                    CharacterEntity actor = Logic.Get().PopupsRef.DialoguePopup._CurrentActor;
                    if (!overridingTargets.Contains(actor))
                    {
                        overridingTargets.Add(actor);
                    }
                }
                else
                {
                    CharacterEntity chara = CharactersManager.Get().GetCharacter(targetId, true);
                    if (chara && !overridingTargets.Contains(chara))
                    {
                        overridingTargets.Add(chara);
                    }
                }
            }
        }

        return overridingTargets;
    }

    #endregion Targets

    #region Compute

    /// <summary>
    /// Computed again on every read, so flags are checked each time, e.g. (0,10) with an active
    /// offset of (2,2) gives (2,12).
    /// </summary>
    protected Vector2 _modifiedValueRange => _valueRange + GetFlaggedValueRangeOffset();

    /// <summary>
    /// Entries whose flag does not match return Vector2's default, which adds nothing.
    /// </summary>
    protected Vector2 GetFlaggedValueRangeOffset()
    {
        if (_flaggedValueRangeOffsets == null) 
        {
            return Vector2.zero;
        }

        Vector2 offset = Vector2.zero;

        _flaggedValueRangeOffsets.ForEach((FlaggedValueRangeOffset fv) => { offset += fv._Modifier; });

        return offset;
    }

    #region Value


    /// <summary>
    /// Any bonus type outside the listed values falls through to the no-bonus draw.
    /// </summary>
    protected virtual float GetValue(List<CharacterEntity> targets)
    {
        switch (_bonusType)
        {
            default:
            case E_BonusType.None               : return GetValueWithNoBonus(targets);
            case E_BonusType.Standard           : return GetValueWithBonusStandard(targets, _addXpToSkill);
            case E_BonusType.TowardsPositive    : return GetValueWithBonusTowardsPositive(targets, _addXpToSkill);
            case E_BonusType.TowardsNegative    : return GetValueWithBonusTowardsNegative(targets, _addXpToSkill);
            case E_BonusType.Custom             : return GetValueWithBonusCustom(targets, _addXpToSkill);
        }
    }
    protected float GetValueWithNoBonus(List<CharacterEntity> targets)
    {
        return RandomManager.Random(_modifiedValueRange.x, _modifiedValueRange.y, false);
    }
    protected float GetValueWithBonusStandard(List<CharacterEntity> targets, bool addXpToSkill = true)
    {
        return GetValueWithNoBonus(targets) * GetTotalBonusMultiplier(targets, addXpToSkill, false);
    }
    /// <summary>
    /// For a negative draw the inverted multiplier gets smaller as skill and opinion grow, e.g.
    /// with one actor and a summed bonus of 0.5, -10 becomes -5 while +10 becomes 15; both move
    /// upward.
    /// </summary>
    protected float GetValueWithBonusTowardsPositive(List<CharacterEntity> targets, bool addXpToSkill = true)
    {
        float val = GetValueWithNoBonus(targets);

        val *= GetTotalBonusMultiplier(targets, addXpToSkill, val < 0); // If the value is negative, invert the multiplier process

        return val;
    }
    /// <summary>
    /// The mirror case: with one actor and a summed bonus of 0.5, +10 becomes 5 and -10 becomes
    /// -15.
    /// </summary>
    protected float GetValueWithBonusTowardsNegative(List<CharacterEntity> targets, bool addXpToSkill = true)
    {
        float val = GetValueWithNoBonus(targets);

        val *= GetTotalBonusMultiplier(targets, addXpToSkill, val > 0); // If the value is positive, invert the multiplier process

        return val;
    }
    /// <summary>
    /// Returns -1 unless a subclass overrides it.
    /// </summary>
    protected virtual float GetValueWithBonusCustom(List<CharacterEntity> targets, bool addXpToSkill = true)
    {
        return -1;
    }

    #endregion Value

    #region Multiplier

    /// <summary> Careful - Cumulative (with each start with 0 as a base) </summary>
    protected virtual float GetSkillMultiplier(List<CharacterEntity> characters, bool addXpToSkill = true)
    {
        // The result is the sum of the modifiers of every non-null character. The xp side effect
        // runs on every call, which is why estimates and action power pass false.
        if (string.IsNullOrEmpty(_skillMultiplierId) || characters == null || characters.Count == 0) { return 0; }

        float skillMult = 0;

        for (int i = 0; i < characters.Count; i++) 
        {
            if (characters[i]) 
            {
                skillMult += characters[i].GetSkillActionModifier(_skillMultiplierId);

                if (addXpToSkill) 
                {
                    characters[i].SkillGainStandardXp(_skillMultiplierId);
                }
            }
        }

        return skillMult;
    }

    protected virtual float GetOpinionMultiplier(List<CharacterEntity> characters)
    {
        return CharacterEntity.GetDefaultOpinionMultiplier(characters);
    }

    /// <summary>
    /// Gives 0.7n + 0.3 for n characters: 1 gives 1, 2 give 1.7, 3 give 2.4; null gives 0.
    /// </summary>
    protected virtual float GetNbActorsBonusMultiplier(List<CharacterEntity> characters)
    {
        if (characters == null) { return 0; }

        return (characters.Count) - 0.3f * (characters.Count - 1);
    }

    protected float GetFlaggedMultiplier()
    {
        if (_flaggedMultipliers == null) 
        {
            return 0;
        }

        float mult = 0;

        _flaggedMultipliers.ForEach((FlaggedMultiplier fm) => { mult += fm._Modifier; });

        return mult;
    }

    /// <summary>
    /// Starts at a neutral 1 and uses the actor-count base only for a non-empty list. Skill plus
    /// opinion is then added, or subtracted when inverted; flag multipliers are added; attrition
    /// and condition multiply the total; and the result is clamped. E.g. 2 actors with skill 0.2
    /// and opinion 0.1 give 1.7 + 0.3 = 2.0, or 1.4 inverted.
    /// </summary>
    protected float GetTotalBonusMultiplier(List<CharacterEntity> characters, bool addXpToSkill = false, bool invertComputation = false)
    {
        float bonusMult = 1; // Used because minMultiplier = 0 and because percentages substract

        if (characters != null && characters.Count > 0)
        {
            bonusMult = GetNbActorsBonusMultiplier(characters);

            float summedMult = GetSkillMultiplier(characters, addXpToSkill) + GetOpinionMultiplier(characters);

            if (invertComputation)
            {
                bonusMult -= summedMult;
            }
            else
            {
                bonusMult += summedMult;
            }
        }

        bonusMult += GetFlaggedMultiplier();

        // CampEntity attrition
        if (_useCampEntityAttrition)
        {
            float attritionMult;
            if (invertComputation) 
            { 
                attritionMult = Logic.Get()._DataCampEntityCondition.GetInvertedMultForAttritionValue(_campEntityAttrition); 
            }
            else 
            { 
                attritionMult = Logic.Get()._DataCampEntityCondition.GetMultForAttritionValue(_campEntityAttrition); 
            }

            bonusMult *= attritionMult;
        }

        // CampEntity condition
        if (_useCampEntityCondition)
        {
            float conditionMult;
            if (invertComputation) { conditionMult = Logic.Get()._DataCampEntityCondition.GetInvertedMultForConditionValue(_campEntityCondition); }
            else { conditionMult = Logic.Get()._DataCampEntityCondition.GetMultForConditionValue(_campEntityCondition); }

            bonusMult *= conditionMult;
        }

        bonusMult = Mathf.Clamp(bonusMult, DataLookup.__ACTIONBONUS_CLAMP.x, DataLookup.__ACTIONBONUS_CLAMP.y);
        return bonusMult;
    }

    #endregion Multiplier

    #endregion Compute

    #region PreComputed

    /// <summary>
    /// With the flag off, 100 is stored instead of the given value; GetTotalBonusMultiplier does
    /// not read the field in that case.
    /// </summary>
    public virtual void UpdateCampEntityCondition(float condition)
    {
        _campEntityCondition = _useCampEntityCondition? condition : 100;
    }

    public virtual void UpdateCampEntityAttrition(float attrition)
    {
        _campEntityAttrition = _useCampEntityAttrition? attrition : 100;
    }

    /// <summary>
    /// The base returns zero; subclasses supply the range they can show before executing.
    /// </summary>
    public virtual Vector2 GetEstimatedResults(List<CharacterEntity> targets = null)
    {
        return Vector2.zero;
    }

    /// <summary>
    /// The multiplier as a rounded percentage without xp, e.g. 1.7 gives 170.
    /// </summary>
    public virtual int GetActionPower(List<CharacterEntity> targets)
    {
        return Mathf.RoundToInt(GetTotalBonusMultiplier(targets, false, false) * 100);
    }

    #endregion PreComputed


    #region Content

    /// <summary>
    /// These content getters return null here; subclasses override them to expose the id or name
    /// they affect.
    /// </summary>
    public virtual string GetEffectContentId()
    {
        return null;
    }

    public virtual string GetEffectContentName()
    {
        return null;
    }

    public virtual string GetAssociatedModifiedStateId()
    {
        return null;
    }

    public virtual string GetAssociatedModifiedSkillId()
    {
        return null;
    }

    public virtual string GetAffectedTraitType()
    {
        return null;
    }

    #endregion Content

    #region Critical

    /// <summary>
    /// When neither slot is set or critting, this returns E_CritType's zero value.
    /// </summary>
    protected E_CritType GetCritType()
    {
        // The bad crit (index 1) is tested before the good one (index 0), so if both report
        // critting, this returns Bad.
        return _crits[1] != null && _crits[1]._IsCritting ? E_CritType.Bad : 
            _crits[0] != null && _crits[0]._IsCritting ? E_CritType.Good : 0;
    }

    /// <summary>
    /// Keeps the crit's direction and the result of its last test, which lasts until the next Test
    /// or TestDiscreet call.
    /// </summary>
    protected class Crit
    {
        public bool _critIsHighestValues; // true => high = good ; false = high = bad
        public bool _IsCritting { get; protected set; }

        /// <summary>For Relative ranges, [0;1]</summary>
        public bool Test(float value)
        {
            // In high mode 0.97 crits and 0.9 does not; in low mode only values at or below 0.05
            // crit.
            bool isCritting = _critIsHighestValues? value >= 0.95f : value <= 0.05f;
            _IsCritting = isCritting;
            return isCritting;
        }

        public bool TestDiscreet(int valueInRange, int rangeSize)
        {
            // The threshold t comes from a table keyed by rangeSize: high mode crits when
            // valueInRange >= rangeSize - t, low mode when valueInRange < t, e.g. with size 10 and
            // t 1, only 9 crits high and 0 low.
            bool isCritting = _critIsHighestValues? valueInRange >= rangeSize - DataLookup.__EFFECTS_CRIT_DISCREET_THRESHOLDS.GetValue(rangeSize) : valueInRange < DataLookup.__EFFECTS_CRIT_DISCREET_THRESHOLDS.GetValue(rangeSize);
            _IsCritting = isCritting;
            return isCritting;
        }
    }

    #endregion Critical

    #region Flag Mechanism

    /// <summary>
    /// The modifier is computed on each read, looking the flag up in GameFlags each time. It is the
    /// stored value only when the flag exists and equals _flagNeedsToBeTrue, and default(T)
    /// otherwise, so a missing flag disables it even when false was required.
    /// </summary>
    public class FlaggedModifier<T>
    {
        public FlaggedModifier(string flagId, T modifier, bool flagNeedsToBeTrue)
        {
            _flagId = flagId;
            _modifier = modifier;
            _flagNeedsToBeTrue = flagNeedsToBeTrue;
        }

        private readonly string _flagId;
        private readonly T _modifier;
        private readonly bool _flagNeedsToBeTrue;
        public T _Modifier
        {
            get
            {
                GameFlag flag = GameFlags.Get()
                                .GetFlag(_flagId);
                return flag != null && flag.value == _flagNeedsToBeTrue ? _modifier : default;
            }
        }
    }

    /// <summary>
    /// This class and FlaggedMultiplier only fix T, giving the two flagged lists distinct element
    /// types.
    /// </summary>
    public class FlaggedValueRangeOffset : FlaggedModifier<Vector2>
    {
        public FlaggedValueRangeOffset(string flagId, Vector2 offset, bool flagNeedsToBeTrue) : base(flagId, offset,
            flagNeedsToBeTrue)
        {
        }
    }

    public class FlaggedMultiplier : FlaggedModifier<float>
    {
        public FlaggedMultiplier(string flagId, float multiplier, bool flagNeedsToBeTrue) : base(flagId, multiplier,
            flagNeedsToBeTrue)
        {
        }
    }

    #endregion
}

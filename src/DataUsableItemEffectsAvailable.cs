/*
 * Provides DataUIE, a static factory with one method per effect kind; each method wraps a
 * constructor so effects can be declared as calls, and some overloads turn a single number into a
 * zero-width range. The file also holds effects that add a named character, kill a named character
 * and kill a random unprotected one. All three ignore the targets they receive and work through
 * CharactersManager. It also holds effects that change a character state or skill; they draw a
 * separate value for each non-null target and differ in their bonus direction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each factory returns the concrete type, so setters declared on that subclass stay reachable; the
/// base setters return DataUsableItemEffect.
/// </summary>
public static class DataUIE
{
    public static DataUIE_AddCharacter AddCharacter(string characterID)
    {
        return new DataUIE_AddCharacter(characterID);
    }
    public static DataUIE_RemoveCharacter RemoveCharacter(string characterID, string cause)
    {
        return new DataUIE_RemoveCharacter(characterID, cause);
    }
    public static DataUIE_RemoveRandomCharacter RemoveRandomCharacter(string cause, params string[] protectedCharactersIDs)
    {
        return new DataUIE_RemoveRandomCharacter(cause, protectedCharactersIDs);
    }

    public static DataUIE_AddToState AddToState(string stateId, Vector2 valueRange)
    {
        return new DataUIE_AddToState(stateId, valueRange);
    }

    public static DataUIE_AddToSkill AddToSkill(string skillId, Vector2 valueRange)
    {
        return new DataUIE_AddToSkill(skillId, valueRange);
    }

    public static DataUIE_AddToExploration AddToExploration(Vector2 valueRange)
    {
        return new DataUIE_AddToExploration(valueRange);
    }

    /// <summary>
    /// AddToCrafting and AddToForging differ only in the craft target type: Flag for crafting, Item
    /// for forging.
    /// </summary>
    public static DataUIE_AddToCrafting AddToCrafting(Vector2 valueRange)
    {
        return new DataUIE_AddToCrafting(valueRange, E_CraftTargetType.Flag);
    }
    public static DataUIE_AddToCrafting AddToForging(Vector2 valueRange)
    {
        return new DataUIE_AddToCrafting(valueRange, E_CraftTargetType.Item);
    }

    public static DataUIE_GiveItem GiveItem(string itemId, Vector2 valueRange)
    {
        return new DataUIE_GiveItem(itemId, valueRange);
    }
    /// <summary>
    /// A whole count becomes a zero-width range, e.g. 3 gives (3,3).
    /// </summary>
    public static DataUIE_GiveItem GiveItem(string itemId, int value = 1)
    {
        return new DataUIE_GiveItem(itemId, new Vector2(value, value));
    }

    public static DataUIE_GiveItemCampEntityActionAmmo GiveAmmoItem(string itemId, Vector2 valueRange)
    {
        return new DataUIE_GiveItemCampEntityActionAmmo(itemId, valueRange);
    }

    public static DataUIE_GiveWater GiveWater(E_WaterType waterType, Vector2 valueRange)
    {
        return new DataUIE_GiveWater(waterType, valueRange);
    }
    /// <summary>
    /// Without a range, one unit of water is taken: the cost of an action, which flagged offsets
    /// can reduce.
    /// </summary>
    public static DataUIE_GiveWater GiveWater(E_WaterType waterType)
    {
        return new DataUIE_GiveWater(waterType, new Vector2(-1f, -1f));
    }
    public static DataUIE_GiveWaterCampEntityActionAmmo GiveAmmoWater(E_WaterType waterType, Vector2 valueRange)
    {
        return new DataUIE_GiveWaterCampEntityActionAmmo(waterType, valueRange);
    }

    public static DataUIE_AddToFireIntensity AddToFireIntensity(Vector2 valueRange, bool forceValue = false)
    {
        return new DataUIE_AddToFireIntensity(valueRange, forceValue);
    }

    public static DataUIE_TransformItems TransformItems(List<string> sourceItemIds, string targetItemId, Vector2 valueRange)
    {
        return new DataUIE_TransformItems(sourceItemIds, targetItemId, valueRange);
    }

    public static DataUIE_HealState HealState(string stateToHealId, Vector2 valueRange)
    {
        return new DataUIE_HealState(stateToHealId, valueRange);
    }

    public static DataUIE_KillEntityInCurrentRoom KillEntityInCurrentRoom(string entityId)
    {
        return new DataUIE_KillEntityInCurrentRoom(entityId);
    }
    
    public static DataUIE_ExecuteList ExecuteList(string listId)
    {
        return new DataUIE_ExecuteList(listId);
    }
    public static DataUIE_ExecuteList ExecuteList(DataUsableItemEffectList list)
    {
        return new DataUIE_ExecuteList(list);
    }

    public static DataUIE_SkillCheck ExecuteListOnSkillCheck(string skillToCheckId, DataUsableItemEffectList effectsOnSuccess, DataUsableItemEffectList effectsOnFail)
    {
        return new DataUIE_SkillCheck(skillToCheckId, effectsOnSuccess, effectsOnFail);
    }
    /// <summary>
    /// This overload leaves useCampEntityCondition false; the list ids are handed on without being
    /// loaded here.
    /// </summary>
    public static DataUIE_SkillCheck ExecuteListOnSkillCheck(string skillToCheckId, string effectsOnSuccessListId, string effectsOnFailListId)
    {
        return new DataUIE_SkillCheck(skillToCheckId, effectsOnSuccessListId, effectsOnFailListId);
    }


    public static DataUIE_ExecuteListsOnFlagsValues ExecuteListsOnFlagsValues(params DataUIE_ExecuteListsOnFlagsValues.FlaggedDataUIEList[] flaggedLists)
    {
        return new DataUIE_ExecuteListsOnFlagsValues(flaggedLists);
    }

    public static DataUIE_ExecuteListsOnCondition ExecuteListsOnCondition(params DataUIE_ExecuteListsOnCondition.ConditionalDataUIEList[] conditionalLists)
    {
        return new DataUIE_ExecuteListsOnCondition(conditionalLists);
    }


    public static DataUIE_SetFlag SetFlag(string flagId, bool forceValue = false)
    {
        return new DataUIE_SetFlag(flagId, forceValue);
    }

    public static DataUIE_StartDialogue StartDialogue(string dialTitle)
    {
        return new DataUIE_StartDialogue(dialTitle);
    }

    /// <summary>
    /// The range comes before the camp entity id, the same order the constructor expects.
    /// </summary>
    public static DataUIE_AddToCondition AddToConditionCampEntity(Vector2 rangeAmount, string campEntityId)
    {
        return new DataUIE_AddToCondition(rangeAmount, campEntityId);
    }

    public static DataUIE_RegisterBattle RegisterBattle(string battleID)
    {
        return new DataUIE_RegisterBattle(battleID);
    }

    public static DataUIE_AddToOpinionUnilateral AddToOpinionUnilateral(Vector2 valueRange)
    {
        return new DataUIE_AddToOpinionUnilateral(valueRange);
    }
    public static DataUIE_AddToOpinion AddToOpinion(Vector2 valueRange)
    {
        return new DataUIE_AddToOpinion(valueRange);
    }

    /// <summary>
    /// Both trait factories build DataUIE_AddTrait and differ only in the leading bool: false for
    /// AddTraits, true for RemoveTraits.
    /// </summary>
    public static DataUIE_AddTrait AddTraits(params string[] traits)
    {
        return new DataUIE_AddTrait(false, traits);
    }
    public static DataUIE_AddTrait RemoveTraits(params string[] traits)
    {
        return new DataUIE_AddTrait(true, traits);
    }

    /// <summary>
    /// The arguments pass unchanged to DataUIE_ExecuteEffectWithChanceToFail.
    /// </summary>
    public static DataUIE_ExecuteEffectWithChanceToFail ExecuteEffectWithSuccessChance(float successChance, DataUsableItemEffect effect, bool independentlyForEachTarget = false)
    {
        return new DataUIE_ExecuteEffectWithChanceToFail(successChance, effect, independentlyForEachTarget);
    }

    public static DataUIE_HealTrait HealRandomTrait(E_TraitType type)
    {
        return new DataUIE_HealTrait(type);
    }

    public static DataUIE_TendToGarden TendToGarden()
    {
        return new DataUIE_TendToGarden();
    }

    /// <summary>
    /// The parcel number comes first here, but the constructor takes the range first, so the
    /// factory swaps them.
    /// </summary>
    public static DataUIE_HumidifyParcel HumidifyParcel(int parcelNumber, Vector2 humidityRange)
    {
        return new DataUIE_HumidifyParcel(humidityRange, parcelNumber);
    }

    public static DataUIE_CareForTheSheeps CareForTheSheeps()
    {
        return new DataUIE_CareForTheSheeps();
    }

    public static DataUIE_NextTribute NextTribute()
    {
        return new DataUIE_NextTribute();
    }

    public static DataUIE_DiscoverCharacterName DiscoverCharacterName()
    {
        return new DataUIE_DiscoverCharacterName();
    }
    
    public static DataUIE_AddToAnimosity AddToAnimosity(Vector2 valueRange)
    {
        return new DataUIE_AddToAnimosity(valueRange);
    }
    
    public static DataUIE_AddToDogAffection AddToDogAffection(Vector2 valueRange)
    {
        return new DataUIE_AddToDogAffection(valueRange);
    }
    /// <summary>
    /// This overload and the float AddToDogEnergy overload turn the value into a zero-width range.
    /// </summary>
    public static DataUIE_AddToDogAffection AddToDogAffection(float value)
    {
        return new DataUIE_AddToDogAffection(new Vector2(value, value));
    }
    
    public static DataUIE_AddToDogEnergy AddToDogEnergy(Vector2 valueRange)
    {
        return new DataUIE_AddToDogEnergy(valueRange);
    }
    public static DataUIE_AddToDogEnergy AddToDogEnergy(float value)
    {
        return new DataUIE_AddToDogEnergy(new Vector2(value, value));
    }

    public static DataUIE_GiveTribute GiveTribute(float ratio)
    {
        return new DataUIE_GiveTribute(ratio);
    }
}


#region Event Driven (Story/SkillChecks/Random) : Characters

/// <summary>
/// Uses a zero range because no value is drawn; the targets argument is ignored.
/// </summary>
public class DataUIE_AddCharacter : DataUsableItemEffect
{
    private readonly string _characterToAddID;
    public DataUIE_AddCharacter(string characterToAddID) : base(new Vector2(0, 0))
    {
        _characterToAddID = characterToAddID;
    }

    protected override bool OnExecute(List<CharacterEntity> targets)
    {
        var charactersManager = CharactersManager.Get();
        // Returning false lets a skill-check Execute stop before later targets.
        if (!charactersManager._CanAddNewCharacter)
        {
            Debug.Log("Cannot add character (max capacity reached)");
            // Camp at max capacity
            return false;
        }

        // Looking the id up with false finds a character already in the camp; adding again is
        // refused.
        if (charactersManager.GetCharacter(_characterToAddID, false))
        {
            Debug.Log("Cannot add character (character already recruted)");
            return false;
        }

        charactersManager.AddCharacter(_characterToAddID, register: true);
        return true;
    }
}

/// <summary>
/// Parameters : id of the character to remove
/// </summary>
public class DataUIE_RemoveCharacter : DataUsableItemEffect
{
    private readonly string _characterToRemoveID;
    readonly string _cause;
    public DataUIE_RemoveCharacter(string characterToRemoveID, string cause) : base(new Vector2(0, 0))
    {
        _characterToRemoveID = characterToRemoveID;
        _cause = cause;
    }

    /// <summary>
    /// Kills the character found by id, then runs the death finalisation as a coroutine on
    /// CharactersManager, so that step finishes after this call returns.
    /// </summary>
    protected override bool OnExecute(List<CharacterEntity> targets)
    {
        CharacterEntity chara = CharactersManager.Get().GetCharacter(_characterToRemoveID, true);
        if (!chara)
        {
            Debug.Log("Cannot find character to remove");
            return false;
        }

        chara.Kill(_cause);
        CharactersManager.Get().StartCoroutine(CharactersManager.Get().TryFinalizeCharacterDeath(chara));

        return true;
    }
}

/// <summary>
/// Parameters : ids of the characters who should not die
/// </summary>
public class DataUIE_RemoveRandomCharacter : DataUsableItemEffect
{
    /// <summary>
    /// Entries are matched against each character's object name, not another id field.
    /// </summary>
    private readonly List<string> _protectedCharactersIDs;
    readonly string _cause;
    public DataUIE_RemoveRandomCharacter(string cause, params string[] protectedCharactersIDs) : base(new Vector2(0, 0))
    {
        _protectedCharactersIDs = new List<string>(protectedCharactersIDs);
        _cause = cause;
    }

    protected override bool OnExecute(List<CharacterEntity> targets)
    {
        List<CharacterEntity> availableCharacters = new List<CharacterEntity>();

        // A character is a candidate only when it is non-null, alive and has a name not in the
        // protected list.
        for (int i = 0; i < CharactersManager.Get()._Characters.Count; i++)
        {
            CharacterEntity chara = CharactersManager.Get()._Characters[i];
            if (chara)
            {
                if (!chara._IsDead && _protectedCharactersIDs.FindIndex(x => x == chara.name) < 0)
                {
                    availableCharacters.Add(chara);
                }
            }
        }

        if (availableCharacters.Count > 0)
        {
            // The death is finalised the same way as in DataUIE_RemoveCharacter.
            CharacterEntity chara = availableCharacters.RandomElement();
            chara.Kill(_cause);
            CharactersManager.Get().StartCoroutine(CharactersManager.Get().TryFinalizeCharacterDeath(chara));

            return true;
        }
        else
        {
            // False when every character is dead, protected or null.
            Debug.Log("No character to remove");
            return false;
        }
    }
}
#endregion Event Driven (Story/SkillChecks/Random)

#region Event Driven (Story/SkillChecks/Random) : Characters - Status - States/Skills

/// <summary>
///     Parameters : id of the state affected
/// </summary>
public class DataUIE_AddToState : DataUsableItemEffect
{
    /// <summary> Id of the state want to modify from the onwers status </summary>
    protected readonly string _stateId;
    /// <summary>
    /// Forwards every base setting and then fixes the bonus type, so a higher skill or opinion
    /// lowers positive draws and deepens negative ones.
    /// </summary>
    public DataUIE_AddToState(string stateId, Vector2 valueRange, string skillMultiplierId, string skillCheckId, 
        bool invertedSkillCheck = false, bool addXpToSkill = true, 
        string targetType = null, bool addlnjuryIfInjured = false, bool useCampEntityCondition = false)
        : base(valueRange, skillMultiplierId, skillCheckId, invertedSkillCheck, addXpToSkill,
              targetType, addlnjuryIfInjured, useCampEntityCondition)
    {
        _stateId = stateId;
        _bonusType = E_BonusType.TowardsNegative;
    }
    public DataUIE_AddToState(string stateId, Vector2 valueRange):this(stateId, valueRange, null, null)
    {}

    /// <summary>
    /// Fails only for a null list. Each non-null target gets its own draw, scored on a one-element
    /// list, so the actor-count base is always 1 there.
    /// </summary>
    protected override bool OnExecute(List<CharacterEntity> targets)
    {
        if (targets == null) 
        { 
            return false; 
        }

        for (int i = 0; i < targets.Count; i++) 
        {
            if (targets[i])
            {
                CActionEffect.AddToCharacterState(targets[i], _stateId, GetValue(new List<CharacterEntity>(new []{targets[i]})), false);
            }
        }

        return true;
    }

    /// <summary>
    /// Scales each bound the way TowardsNegative would, inverting when the bound is positive,
    /// without granting xp. It scores the whole list, so several targets raise the actor-count base
    /// that OnExecute never uses. E.g. one actor, a summed bonus of 0.5 and range (-4,6) give
    /// (-6,3).
    /// </summary>
    public override Vector2 GetEstimatedResults(List<CharacterEntity> targets)
    {
        Vector2 res = new Vector2(_modifiedValueRange.x * GetTotalBonusMultiplier(targets, addXpToSkill:false, invertComputation:_modifiedValueRange.x > 0), 
            _modifiedValueRange.y * GetTotalBonusMultiplier(targets, addXpToSkill:false, invertComputation:_modifiedValueRange.y > 0));
        
        res.x = Mathf.Round(res.x);
        res.y = Mathf.Round(res.y);

        return res;
    }

    public override string GetAssociatedModifiedStateId()
    {
        return _stateId;
    }

    /// <summary>
    /// The content id is the state id itself; the name is looked up in DataLookup.
    /// </summary>
    public override string GetEffectContentId()
    {
        return _stateId;
    }
    public override string GetEffectContentName()
    {
        return DataLookup.GetStateName(_stateId);
    }
}

/// <summary>
///     Parameters : id of the skill affected
/// </summary>
public class DataUIE_AddToSkill : DataUsableItemEffect
{
    private readonly string _skillId;
    /// <summary>
    /// useCampEntityCondition is not forwarded, so it stays false unless set later; the bonus type
    /// makes a higher skill raise positive draws and soften negative ones.
    /// </summary>
    public DataUIE_AddToSkill(string skillId, Vector2 valueRange, string skillMultiplierId, string skillCheckId, bool invertedSkillCheck = false, bool addXpToSkill = true, 
        string targetType = null, bool addlnjuryIfInjured = false)
        : base(valueRange, skillMultiplierId, skillCheckId, invertedSkillCheck, addXpToSkill, 
              targetType, addlnjuryIfInjured)
    {
        _skillId = skillId;
        _bonusType = E_BonusType.TowardsPositive;
    }
    public DataUIE_AddToSkill(string skillId, Vector2 valueRange):this(skillId, valueRange, null, null)
    {}
    /// <summary>
    /// Works like DataUIE_AddToState's OnExecute: null fails, and each non-null target is scored
    /// alone. GetEstimatedResults is not overridden, so estimates stay zero.
    /// </summary>
    protected override bool OnExecute(List<CharacterEntity> targets)
    {
        if (targets == null) 
        { 
            return false; 
        }

        for (int i = 0; i < targets.Count; i++) 
        {
            if (targets[i])
            {
                CActionEffect.AddToCharacterSkill(targets[i], _skillId, GetValue(new List<CharacterEntity>(new []{targets[i]})));
            }
        }

        return true;
    }

    public override string GetAssociatedModifiedSkillId()
    {
        return _skillId;
    }
}

#endregion

/*
 * Defines the contract for choosing level-up trait offers for a character: tracking used traits,
 * generating a selection and replacing one offered trait.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class DataCharacterLevelUpTraits : ScriptableObject
{
    public abstract List<string> LevelUpTraitsSelection { get; set; }
    
    public abstract void SetUsedLevelUpTraits(List<string> traitsIDs);

    public abstract void UseLevelUpTrait(string traitID);

    public abstract List<string> GenerateLevelUpTraitsSelection(CharacterEntity character);

    public abstract List<string> RegenerateLevelUpTraitInSelection(string traitID, CharacterEntity character);
}

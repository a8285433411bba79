/*
 * Maps string ids to prebuilt lists of usable-item effects, so other code can fetch a whole batch
 * of effects by name. The static constructor builds each list once and adds it under its id to a
 * local dictionary. It then stores that dictionary in a private read-only field. GetEffectsList is
 * the only reader and returns null for an unknown id. The entries cover battle registration and
 * character removal, starting resources for quick start and new games, nightly state and camp
 * changes, and per-weather night effects that include chance-based traits and water.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds no instance state. All of its data sits in one dictionary that the static constructor
/// fills before the first access to any member.
/// </summary>
public static class DataMiscEffects
{
	#region Utils
  /// <summary>
  /// Keys use the default string comparer, so lookups are ordinal and case-sensitive:
  /// "QuickstartEffects" and "REGISTER_BATTLE" must be matched exactly. Readonly only stops the
  /// field being reassigned. The dictionary is still mutable, but it is private and is only read
  /// through GetEffectsList.
  /// </summary>
  private readonly static Dictionary<string, DataUsableItemEffectList> _effectsLists;
  /// <summary>
  /// Returns the stored list object itself, so every call with the same id hands back the same
  /// instance. Any change a caller makes to it is seen by all later lookups of that id.
  /// </summary>
  public static DataUsableItemEffectList GetEffectsList(string listId)
	{  
  	// A missing id gives null rather than an exception, so callers must check the result. A null
  	// listId still throws ArgumentNullException from Dictionary.TryGetValue.
  	if(!_effectsLists.TryGetValue(listId, out DataUsableItemEffectList list))    return null;
    return list;  	
  }
  #endregion

  #region GEN  
  /// <summary>
  /// The runtime runs this once, before the first use of the class. Dictionary.Add throws on a
  /// repeated key, and any exception thrown here makes every later access to the class fail with
  /// TypeInitializationException. Because of that, each id added below must stay unique.
  /// </summary>
  static DataMiscEffects()
  {
    // Filled locally and only stored in the field at the end, so the field is assigned once and
    // never holds a half-built table.
    var __effectsLists = new Dictionary<string, DataUsableItemEffectList>();

    // Same factory as the UNREGISTER_BATTLE entry, but it passes the string "TEST" where that
    // entry passes null.
    __effectsLists.Add("REGISTER_BATTLE", //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.RegisterBattle("TEST") //sRIdx=None bId=REGISTER_BATTLE
      })
    );
    // Pairs the same RegisterBattle("TEST") effect with a RemoveCharacter effect. The list
    // therefore holds two effects, in that order.
    __effectsLists.Add("REGISTER_BATTLE_AND_DIE", //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.RegisterBattle("TEST"), //sRIdx=None bId=REGISTER_BATTLE_AND_DIE
        //sRIdx = None
        DataUIE.RemoveCharacter("Eirik", "Thirst") //sRIdx=None bId=REGISTER_BATTLE_AND_DIE
      })
    );
    // The only difference from REGISTER_BATTLE is the null argument to RegisterBattle.
    __effectsLists.Add("UNREGISTER_BATTLE", //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.RegisterBattle(null) //sRIdx=None bId=UNREGISTER_BATTLE
      })
    );
    // Holds a single RemoveCharacter effect, with a character name and the reason string "Kicked".
    __effectsLists.Add("KICK", //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.RemoveCharacter("Moira", "Kicked") //sRIdx=None bId=KICK
      })
    );
    // 100000f * Vector2.one evaluates to (100000, 100000). SetTargets returns the effect, so the
    // configured effect is what lands in the array.
    __effectsLists.Add("DIE", //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.AddToState("Sickness", 100000f * Vector2.one) //sRIdx=None bId=DIE
        .SetTargets("Eirik")
      })
    );
    // Holds two effects. The Sickness amount here is 10000f * Vector2.one = (10000, 10000), ten
    // times smaller than in the DIE entry.
    __effectsLists.Add("DIE_KICK", //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.RemoveCharacter("Eirik", "Kicked"), //sRIdx=None bId=DIE_KICK
        //sRIdx = None
        DataUIE.AddToState("Sickness", 10000f * Vector2.one) //sRIdx=None bId=DIE_KICK
        .SetTargets("Moira")
      })
    );
    // Holds one effect. DiscoverCharacterName takes no argument, so the character it applies to is
    // given only through SetTargets.
    __effectsLists.Add("DISCOVER_NAME", //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.DiscoverCharacterName() //sRIdx=None bId=DISCOVER_NAME
        .SetTargets("Knut")
      })
    );
    // Seven effects in all: five GiveItem calls and two GiveWater calls, one per water type. Both
    // components of every Vector2 are equal, e.g. Wood gets (15, 15) and Tinder gets (1, 1).
    __effectsLists.Add("QuickstartEffects", //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.GiveItem("Bones", new Vector2(3, 3)), //sRIdx=None bId=QuickstartEffects
        //sRIdx = None
        DataUIE.GiveItem("Wood", new Vector2(15, 15)), //sRIdx=None bId=QuickstartEffects
        //sRIdx = None
        DataUIE.GiveItem("Rope", new Vector2(5, 5)), //sRIdx=None bId=QuickstartEffects
        //sRIdx = None
        DataUIE.GiveItem("Stone", new Vector2(2, 2)), //sRIdx=None bId=QuickstartEffects
        //sRIdx = None
        DataUIE.GiveItem("Tinder", new Vector2(1, 1)), //sRIdx=None bId=QuickstartEffects
        //sRIdx = None
        DataUIE.GiveWater(E_WaterType.NonPotableWater, new Vector2(2, 2)), //sRIdx=None bId=QuickstartEffects
        //sRIdx = None
        DataUIE.GiveWater(E_WaterType.PotableWater, new Vector2(2, 2)) //sRIdx=None bId=QuickstartEffects
      })
    );
    // Eight effects in total. Two flags are set to true, and three camp entities get the same
    // AddToConditionCampEntity values as in the endless entry below. The last three are AddToState
    // calls with (0, 20) for Depression, Fatigue and Sickness, each targeted with the string
    // "All".
    __effectsLists.Add("NewGameEffects_Story", //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.SetFlag("QUEST_GENERAL-STEP-1", true), //sRIdx=None bId=NewGameEffects_Story
        //sRIdx = None
        DataUIE.SetFlag("QUEST_GENERAL-CAMP-1", true), //sRIdx=None bId=NewGameEffects_Story
        //sRIdx = None
        DataUIE.AddToConditionCampEntity(new Vector2(-30, -50), "Shelter"), //sRIdx=None bId=NewGameEffects_Story
        //sRIdx = None
        DataUIE.AddToConditionCampEntity(new Vector2(-30, -50), "Workshop"), //sRIdx=None bId=NewGameEffects_Story
        //sRIdx = None
        DataUIE.AddToConditionCampEntity(new Vector2(-10, -30), "WaterSupplies"), //sRIdx=None bId=NewGameEffects_Story
        //sRIdx = None
        DataUIE.AddToState("Depression", new Vector2(0, 20)) //sRIdx=None bId=NewGameEffects_Story
        .SetTargets("All"),
        //sRIdx = None
        DataUIE.AddToState("Fatigue", new Vector2(0, 20)) //sRIdx=None bId=NewGameEffects_Story
        .SetTargets("All"),
        //sRIdx = None
        DataUIE.AddToState("Sickness", new Vector2(0, 20)) //sRIdx=None bId=NewGameEffects_Story
        .SetTargets("All")
      })
    );
    // Shares its first three camp-entity effects, with the same values, with the story entry, but
    // sets no flags and changes no states. GiveItem receives the plain number 6 where other
    // GiveItem calls pass a Vector2.
    __effectsLists.Add("NewGameEffects_Endless", //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.AddToConditionCampEntity(new Vector2(-30, -50), "Shelter"), //sRIdx=None bId=NewGameEffects_Endless
        //sRIdx = None
        DataUIE.AddToConditionCampEntity(new Vector2(-30, -50), "Workshop"), //sRIdx=None bId=NewGameEffects_Endless
        //sRIdx = None
        DataUIE.AddToConditionCampEntity(new Vector2(-10, -30), "WaterSupplies"), //sRIdx=None bId=NewGameEffects_Endless
        //sRIdx = None
        DataUIE.NextTribute(), //sRIdx=None bId=NewGameEffects_Endless
        //sRIdx = None
        DataUIE.GiveItem("Orichalcum Bead", 6) //sRIdx=None bId=NewGameEffects_Endless
      })
    );
    // Unlike the Night_Fatigue and Night_Depression entries, this AddToState call has no
    // SetTargets, no camp-entity condition and no flagged modifiers.
    __effectsLists.Add("Night_Hunger_Effects", //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.AddToState("Hunger", new Vector2(15, 20)) //sRIdx=None bId=Night_Hunger_Effects
      })
    );
    // The base Fatigue value is (-10, -20). SetUseCampEntityCondition and the two
    // AddFlaggedValueRangeOffset calls each return the same effect, so the whole chain stays one
    // array element. Both flags add the offset (-2, -5).
    __effectsLists.Add("Night_Fatigue_Effects", //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.AddToState("Fatigue", new Vector2(-10, -20)) //sRIdx=None bId=Night_Fatigue_Effects
        .SetUseCampEntityCondition(true)
        //sRIdx = None
        .AddFlaggedValueRangeOffset("CAMP_ENTITY_Shelter_Pillows1", new Vector2(-2, -5), true)
        //sRIdx = None
        .AddFlaggedValueRangeOffset("CAMP_ENTITY_Shelter_Pillows2", new Vector2(-2, -5), true)
      })
    );
    // The base value is Vector2.zero, (0, 0). Any non-zero numbers in this effect come from the
    // two flagged offsets of (-5, 0).
    __effectsLists.Add("Night_Depression_Effects", //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.AddToState("Depression", Vector2.zero) //sRIdx=None bId=Night_Depression_Effects
        .SetUseCampEntityCondition(true)
        //sRIdx = None
        .AddFlaggedValueRangeOffset("CAMP_ENTITY_Shelter_ReligiousIdol1", new Vector2(-5, 0), true)
        //sRIdx = None
        .AddFlaggedValueRangeOffset("CAMP_ENTITY_Shelter_ReligiousIdol2", new Vector2(-5, 0), true)
      })
    );
    // The base value is (-30, -20), with two flagged offsets of (5, 5) keyed on cooking-pot
    // camp-entity flags. The false argument matches every other AddToFireIntensity call in this
    // table.
    __effectsLists.Add("Night_DecreaseFire", //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.AddToFireIntensity(new Vector2(-30, -20), false) //sRIdx=None bId=Night_DecreaseFire
        //sRIdx = None
        .AddFlaggedValueRangeOffset("CAMP_ENTITY_CookingPot_CookingPot2", new Vector2(5, 5), true)
        //sRIdx = None
        .AddFlaggedValueRangeOffset("CAMP_ENTITY_CookingPot_CookingPot3", new Vector2(5, 5), true)
      })
    );
    // The first of the two effects is adjusted by flagged value offsets of (1, 1). The second is
    // adjusted by flagged multipliers of 0.15 and 0.1 and also enables the camp-entity condition.
    // The two kinds of adjustment are never mixed on one effect here.
    __effectsLists.Add("Night_DogEvolution", //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.AddToDogAffection(new Vector2(-10, -5)) //sRIdx=None bId=Night_DogEvolution
        //sRIdx = None
        .AddFlaggedValueRangeOffset("CAMP_ENTITY_Dog_DevotedCompanion", new Vector2(1, 1), true)
        //sRIdx = None
        .AddFlaggedValueRangeOffset("CAMP_ENTITY_Dog_DevotedCompanion2", new Vector2(1, 1), true),
        //sRIdx = None
        DataUIE.AddToDogEnergy(new Vector2(15, 20)) //sRIdx=None bId=Night_DogEvolution
        .SetUseCampEntityCondition(true)
        //sRIdx = None
        .AddFlaggedMultiplier("CAMP_ENTITY_Dog_RestorativeSleep", 0.15f, true)
        //sRIdx = None
        .AddFlaggedMultiplier("CAMP_ENTITY_Dog_RestorativeSleep2", 0.1f, true)
      })
    );
    // Shares its flagged multiplier of -0.5 with Weather_Night_Depression_Effects_Rain, both keyed
    // on the ReinforcedShelter1 flag.
    __effectsLists.Add("Weather_Night_Fatigue_Effects_Rain", //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.AddToState("Fatigue", new Vector2(0, 10)) //sRIdx=None bId=Weather_Night_Fatigue_Effects_Rain
        //sRIdx = None
        .AddFlaggedMultiplier("CAMP_ENTITY_Shelter_ReinforcedShelter1", -0.5f, true)
      })
    );
    // The drought fatigue entry has no flagged modifier, unlike its rain and storm counterparts.
    __effectsLists.Add("Weather_Night_Fatigue_Effects_Drought", //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.AddToState("Fatigue", new Vector2(5, 5)) //sRIdx=None bId=Weather_Night_Fatigue_Effects_Drought
      })
    );
    // Same shape as the rain entry, but the base value is (7, 15) and the -0.5 multiplier is keyed
    // on the ReinforcedShelter2 flag instead.
    __effectsLists.Add("Weather_Night_Fatigue_Effects_Storm", //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.AddToState("Fatigue", new Vector2(7, 15)) //sRIdx=None bId=Weather_Night_Fatigue_Effects_Storm
        //sRIdx = None
        .AddFlaggedMultiplier("CAMP_ENTITY_Shelter_ReinforcedShelter2", -0.5f, true)
      })
    );
    // The base value is (2, 12). Its multiplier and flag match those of the rain fatigue entry.
    __effectsLists.Add("Weather_Night_Depression_Effects_Rain", //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.AddToState("Depression", new Vector2(2, 12)) //sRIdx=None bId=Weather_Night_Depression_Effects_Rain
        //sRIdx = None
        .AddFlaggedMultiplier("CAMP_ENTITY_Shelter_ReinforcedShelter1", -0.5f, true)
      })
    );
    // Like the drought fatigue entry, this one takes no flagged modifier.
    __effectsLists.Add("Weather_Night_Depression_Effects_Drought", //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.AddToState("Depression", new Vector2(7, 9)) //sRIdx=None bId=Weather_Night_Depression_Effects_Drought
      })
    );
    // Uses the same (7, 15) base and ReinforcedShelter2 multiplier as the storm fatigue entry.
    __effectsLists.Add("Weather_Night_Depression_Effects_Storm", //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.AddToState("Depression", new Vector2(7, 15)) //sRIdx=None bId=Weather_Night_Depression_Effects_Storm
        //sRIdx = None
        .AddFlaggedMultiplier("CAMP_ENTITY_Shelter_ReinforcedShelter2", -0.5f, true)
      })
    );
    // The base value is (-15, -5), with two flagged offsets of (0, 5) keyed on cooking-pot shelter
    // flags.
    __effectsLists.Add("Weather_Night_DecreaseFire_Rain", //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.AddToFireIntensity(new Vector2(-15, -5), false) //sRIdx=None bId=Weather_Night_DecreaseFire_Rain
        //sRIdx = None
        .AddFlaggedValueRangeOffset("CAMP_ENTITY_CookingPot_Shelter1", new Vector2(0, 5), true)
        //sRIdx = None
        .AddFlaggedValueRangeOffset("CAMP_ENTITY_CookingPot_Shelter2", new Vector2(0, 5), true)
      })
    );
    // Passes (5, 5), the only positive base value among the fire-intensity entries, and has no
    // flagged offsets.
    __effectsLists.Add("Weather_Night_DecreaseFire_Drought", //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.AddToFireIntensity(new Vector2(5, 5), false) //sRIdx=None bId=Weather_Night_DecreaseFire_Drought
      })
    );
    // Uses the same two flags as the rain fire entry, but with offsets of (5, 5) on a base of
    // (-25, -15).
    __effectsLists.Add("Weather_Night_DecreaseFire_Storm", //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.AddToFireIntensity(new Vector2(-25, -15), false) //sRIdx=None bId=Weather_Night_DecreaseFire_Storm
        //sRIdx = None
        .AddFlaggedValueRangeOffset("CAMP_ENTITY_CookingPot_Shelter1", new Vector2(5, 5), true)
        //sRIdx = None
        .AddFlaggedValueRangeOffset("CAMP_ENTITY_CookingPot_Shelter2", new Vector2(5, 5), true)
      })
    );
    // The key is built from the enum's name, so E_Weather.Sun.ToString() yields
    // "Weather_Night_Disease_Sun". Each of the ten effects wraps one AddTraits call in
    // ExecuteEffectWithSuccessChance with a base chance, then ties that chance to
    // DiseaseChanceMultiplier. Three traits have chance 0.005 and seven have 0.001, so the base
    // chances sum to 3 × 0.005 + 7 × 0.001 = 0.022.
    __effectsLists.Add("Weather_Night_Disease_" + E_Weather.Sun.ToString(), //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.ExecuteEffectWithSuccessChance(0.005f, //mainChance
          DataUIE.AddTraits("Coughing"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.005f, //mainChance
          DataUIE.AddTraits("Sore Throat"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.001f, //mainChance
          DataUIE.AddTraits("Nausea"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.001f, //mainChance
          DataUIE.AddTraits("Rash"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.001f, //mainChance
          DataUIE.AddTraits("Vomiting"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.001f, //mainChance
          DataUIE.AddTraits("Fever"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.001f, //mainChance
          DataUIE.AddTraits("Diarrhea"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.005f, //mainChance
          DataUIE.AddTraits("Headache"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.001f, //mainChance
          DataUIE.AddTraits("Insanity"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.001f, //mainChance
          DataUIE.AddTraits("Chronic Disease"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier)
      })
    );
    // Eight traits: four at 0.02, one at 0.01 and three at 0.001. The base chances therefore sum
    // to 0.08 + 0.01 + 0.003 = 0.093. Only Sun, Rain, Drought and Storm get a disease key, so any
    // other weather name finds no entry and the lookup returns null.
    __effectsLists.Add("Weather_Night_Disease_" + E_Weather.Rain.ToString(), //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.ExecuteEffectWithSuccessChance(0.02f, //mainChance
          DataUIE.AddTraits("Coughing"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.02f, //mainChance
          DataUIE.AddTraits("Sore Throat"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.02f, //mainChance
          DataUIE.AddTraits("Sneezing"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.001f, //mainChance
          DataUIE.AddTraits("Fever"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.02f, //mainChance
          DataUIE.AddTraits("Depressed"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.01f, //mainChance
          DataUIE.AddTraits("Headache"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.001f, //mainChance
          DataUIE.AddTraits("Insanity"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.001f, //mainChance
          DataUIE.AddTraits("Chronic Disease"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier)
      })
    );
    // Eight traits: one at 0.03, five at 0.01 and two at 0.001. The sum is 0.03 + 0.05 + 0.002 =
    // 0.082.
    __effectsLists.Add("Weather_Night_Disease_" + E_Weather.Drought.ToString(), //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.ExecuteEffectWithSuccessChance(0.01f, //mainChance
          DataUIE.AddTraits("Rash"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.03f, //mainChance
          DataUIE.AddTraits("Sweating"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.01f, //mainChance
          DataUIE.AddTraits("Fever"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.01f, //mainChance
          DataUIE.AddTraits("Dysentery"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.01f, //mainChance
          DataUIE.AddTraits("Insomnia"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.01f, //mainChance
          DataUIE.AddTraits("Headache"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.001f, //mainChance
          DataUIE.AddTraits("Insanity"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.001f, //mainChance
          DataUIE.AddTraits("Chronic Disease"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier)
      })
    );
    // Eight traits: three at 0.03, two at 0.01 and three at 0.001. That sums to 0.113, the highest
    // of the four weather disease lists.
    __effectsLists.Add("Weather_Night_Disease_" + E_Weather.Storm.ToString(), //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.ExecuteEffectWithSuccessChance(0.03f, //mainChance
          DataUIE.AddTraits("Coughing"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.01f, //mainChance
          DataUIE.AddTraits("Sore Throat"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.03f, //mainChance
          DataUIE.AddTraits("Sneezing"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.01f, //mainChance
          DataUIE.AddTraits("Fever"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.03f, //mainChance
          DataUIE.AddTraits("Depressed"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.001f, //mainChance
          DataUIE.AddTraits("Insanity"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.001f, //mainChance
          DataUIE.AddTraits("Paranoia"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier), //sRIdx=None bId=Weather_Night_Disease
        //sRIdx = None
        DataUIE.ExecuteEffectWithSuccessChance(0.001f, //mainChance
          DataUIE.AddTraits("Chronic Disease"), false)
        .SetSuccessChanceDifficultyModifierID(E_DifficultyModifierID.DiseaseChanceMultiplier)
      })
    );
    // Holds one GiveWater effect per water type, each with (3, 6).
    __effectsLists.Add("Weather_RainGivesWater", //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.GiveWater(E_WaterType.NonPotableWater, new Vector2(3, 6)), //sRIdx=None bId=Weather_RainGivesWater
        //sRIdx = None
        DataUIE.GiveWater(E_WaterType.PotableWater, new Vector2(3, 6)) //sRIdx=None bId=Weather_RainGivesWater
      })
    );
    // Same two water types as the rain entry, with every component doubled to (6, 12).
    __effectsLists.Add("Weather_StormGivesWater", //bId
      new DataUIEList_And(new DataUsableItemEffect[]
      { //uiEIdx = 0
        DataUIE.GiveWater(E_WaterType.NonPotableWater, new Vector2(6, 12)), //sRIdx=None bId=Weather_StormGivesWater
        //sRIdx = None
        DataUIE.GiveWater(E_WaterType.PotableWater, new Vector2(6, 12)) //sRIdx=None bId=Weather_StormGivesWater
      })
    );
    // Reached only if every Add above succeeded. The static constructor is the one place a static
    // readonly field can be assigned.
    _effectsLists = __effectsLists;
  }
  #endregion
}

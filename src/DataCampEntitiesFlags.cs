/*
 * Keeps one static dictionary that maps camp entity and upgrade names to GameFlag objects. The
 * objects are created once with the class and shared by every caller. GetFlag looks up one name
 * and DoForEachFlag walks them all, and both hand out the stored instances. A change made through
 * one caller's flag is therefore seen by every other reader. The keys come from the initializer
 * alone, and no method here adds or removes any.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Holds one GameFlag per camp entity and camp upgrade ("CAMP_ENTITY_" names): set when the entity
/// is built or the upgrade crafted (crafting recipes name them as their output), read by the camp
/// entities, their flagged elements and the effects that depend on an upgrade.
/// The set of keys is fixed; only the state held inside each GameFlag changes. Every flag starts
/// cleared (the default settings of a GameFlag), but the shipwreck's first scavenge: each of its
/// scavenges passes the flag on to the next one, so the first is there from the start; and the
/// entities the camp starts with (Shelter, Workshop, Exploration, WaterSupplies), built already.
/// </summary>
public static class DataCampEntitiesFlags
{
    /// <summary>
    /// The shared GameFlag stored under name, or null when the key is not registered (keys are
    /// case-sensitive).
    /// </summary>
    public static GameFlag GetFlag(string name)
    {
        GameFlag value;
        // A null name makes TryGetValue throw, as Dictionary does. A name that is not a key
        // returns null, so callers must check the result before reading it.
        if (!_flags.TryGetValue(name, out value))
        {
            return null;
        }
        return value;
    }

    /// <summary>
    /// Calls action once for every registered key with its shared GameFlag, in no set order.
    /// </summary>
    public static void DoForEachFlag(Action<string, GameFlag> action)
    {
        // The lambda only forwards each pair. action gets the stored GameFlag itself, so any state
        // it changes is the shared state.
        TPHelpers.ForEach<string, GameFlag>(_flags,
            (flagKey, flagValue) =>
            {
                // The key and the instance are passed on unchanged.
                action(flagKey, flagValue);
            });
    }

    /// <summary>
    /// The camp entities and upgrades the code names (recipes, effects, conditions, achievements).
    /// </summary>
    private static readonly Dictionary<string, GameFlag> _flags = new Dictionary<string, GameFlag>
    {
        { "CAMP_ENTITY_ACTION_ShipWreckScavenge1", new GameFlag(true) },
        { "CAMP_ENTITY_ACTION_ShipWreckScavenge10", new GameFlag(false) },
        { "CAMP_ENTITY_ACTION_ShipWreckScavenge2", new GameFlag(false) },
        { "CAMP_ENTITY_ACTION_ShipWreckScavenge3", new GameFlag(false) },
        { "CAMP_ENTITY_ACTION_ShipWreckScavenge4", new GameFlag(false) },
        { "CAMP_ENTITY_ACTION_ShipWreckScavenge5", new GameFlag(false) },
        { "CAMP_ENTITY_ACTION_ShipWreckScavenge6", new GameFlag(false) },
        { "CAMP_ENTITY_ACTION_ShipWreckScavenge7", new GameFlag(false) },
        { "CAMP_ENTITY_ACTION_ShipWreckScavenge8", new GameFlag(false) },
        { "CAMP_ENTITY_ACTION_ShipWreckScavenge9", new GameFlag(false) },
        { "CAMP_ENTITY_ACTION_ShipWreckScavengeEmpty", new GameFlag(false) },
        { "CAMP_ENTITY_CookingPot", new GameFlag(false) },
        { "CAMP_ENTITY_CookingPot_CookingPot2", new GameFlag(false) },
        { "CAMP_ENTITY_CookingPot_CookingPot3", new GameFlag(false) },
        { "CAMP_ENTITY_CookingPot_CookingTools1", new GameFlag(false) },
        { "CAMP_ENTITY_CookingPot_CookingTools2", new GameFlag(false) },
        { "CAMP_ENTITY_CookingPot_Filtering1", new GameFlag(false) },
        { "CAMP_ENTITY_CookingPot_Filtering2", new GameFlag(false) },
        { "CAMP_ENTITY_CookingPot_FireConservation1", new GameFlag(false) },
        { "CAMP_ENTITY_CookingPot_FireConservation2", new GameFlag(false) },
        { "CAMP_ENTITY_CookingPot_IronCookingPot1", new GameFlag(false) },
        { "CAMP_ENTITY_CookingPot_IronCookingPot2", new GameFlag(false) },
        { "CAMP_ENTITY_CookingPot_Shelter1", new GameFlag(false) },
        { "CAMP_ENTITY_CookingPot_Shelter2", new GameFlag(false) },
        { "CAMP_ENTITY_Crops", new GameFlag(false) },
        { "CAMP_ENTITY_Crops_BetterTools1", new GameFlag(false) },
        { "CAMP_ENTITY_Crops_BetterTools2", new GameFlag(false) },
        { "CAMP_ENTITY_Crops_Crops2", new GameFlag(false) },
        { "CAMP_ENTITY_Crops_Crops3", new GameFlag(false) },
        { "CAMP_ENTITY_Crops_Fertilizer1", new GameFlag(false) },
        { "CAMP_ENTITY_Crops_Fertilizer2", new GameFlag(false) },
        { "CAMP_ENTITY_Crops_WateringCan1", new GameFlag(false) },
        { "CAMP_ENTITY_Crops_WateringCan2", new GameFlag(false) },
        { "CAMP_ENTITY_Dog", new GameFlag(false) },
        { "CAMP_ENTITY_Dog_DevotedCompanion", new GameFlag(false) },
        { "CAMP_ENTITY_Dog_DevotedCompanion2", new GameFlag(false) },
        { "CAMP_ENTITY_Dog_GoodBoy", new GameFlag(false) },
        { "CAMP_ENTITY_Dog_GoodBoy2", new GameFlag(false) },
        { "CAMP_ENTITY_Dog_RestorativeSleep", new GameFlag(false) },
        { "CAMP_ENTITY_Dog_RestorativeSleep2", new GameFlag(false) },
        { "CAMP_ENTITY_Exploration", new GameFlag(true) },
        { "CAMP_ENTITY_Exploration_CamoCapes", new GameFlag(false) },
        { "CAMP_ENTITY_Exploration_Exploration2", new GameFlag(false) },
        { "CAMP_ENTITY_Exploration_Exploration3", new GameFlag(false) },
        { "CAMP_ENTITY_Exploration_HuntMode", new GameFlag(false) },
        { "CAMP_ENTITY_Exploration_Maps1", new GameFlag(false) },
        { "CAMP_ENTITY_Exploration_Maps2", new GameFlag(false) },
        { "CAMP_ENTITY_Exploration_StealthMode", new GameFlag(false) },
        { "CAMP_ENTITY_Exploration_SturdyShoes", new GameFlag(false) },
        { "CAMP_ENTITY_Exploration_WalkingStick", new GameFlag(false) },
        { "CAMP_ENTITY_Exploration_WaterBottles", new GameFlag(false) },
        { "CAMP_ENTITY_Fishing", new GameFlag(false) },
        { "CAMP_ENTITY_Fishing_Baits", new GameFlag(false) },
        { "CAMP_ENTITY_Fishing_Fishing2", new GameFlag(false) },
        { "CAMP_ENTITY_Fishing_Fishing3", new GameFlag(false) },
        { "CAMP_ENTITY_Fishing_Lures", new GameFlag(false) },
        { "CAMP_ENTITY_Forge", new GameFlag(false) },
        { "CAMP_ENTITY_Forge_Forge2", new GameFlag(false) },
        { "CAMP_ENTITY_Forge_Forge3", new GameFlag(false) },
        { "CAMP_ENTITY_Forge_StoneForge", new GameFlag(false) },
        { "CAMP_ENTITY_FruitsHarvesting", new GameFlag(false) },
        { "CAMP_ENTITY_FruitsHarvesting_FruitsHarvesting2", new GameFlag(false) },
        { "CAMP_ENTITY_FruitsHarvesting_FruitsHarvesting3", new GameFlag(false) },
        { "CAMP_ENTITY_FruitsHarvesting_GoodShoes", new GameFlag(false) },
        { "CAMP_ENTITY_FruitsHarvesting_JuiceFilter", new GameFlag(false) },
        { "CAMP_ENTITY_Herbalist", new GameFlag(false) },
        { "CAMP_ENTITY_Herbalist_GeneralWisdom", new GameFlag(false) },
        { "CAMP_ENTITY_Herbalist_HealingWisdom", new GameFlag(false) },
        { "CAMP_ENTITY_Herbalist_HempWisdom", new GameFlag(false) },
        { "CAMP_ENTITY_Herbalist_Herbalist2", new GameFlag(false) },
        { "CAMP_ENTITY_Herbalist_Herbalist3", new GameFlag(false) },
        { "CAMP_ENTITY_Herbalist_SeedsWisdom", new GameFlag(false) },
        { "CAMP_ENTITY_Hunting", new GameFlag(false) },
        { "CAMP_ENTITY_Hunting_ArrowHeads", new GameFlag(false) },
        { "CAMP_ENTITY_Hunting_Butchering", new GameFlag(false) },
        { "CAMP_ENTITY_Hunting_CamoClothes", new GameFlag(false) },
        { "CAMP_ENTITY_Hunting_DeadlyTraps1", new GameFlag(false) },
        { "CAMP_ENTITY_Hunting_DeadlyTraps2", new GameFlag(false) },
        { "CAMP_ENTITY_Hunting_Hunting2", new GameFlag(false) },
        { "CAMP_ENTITY_Hunting_RunningBoots", new GameFlag(false) },
        { "CAMP_ENTITY_Hunting_Skinning", new GameFlag(false) },
        { "CAMP_ENTITY_Hunting_SturdyTraps1", new GameFlag(false) },
        { "CAMP_ENTITY_Hunting_SturdyTraps2", new GameFlag(false) },
        { "CAMP_ENTITY_MeatDryer", new GameFlag(false) },
        { "CAMP_ENTITY_MeatDryer_DryingDevice", new GameFlag(false) },
        { "CAMP_ENTITY_MeatDryer_FruitDryer1", new GameFlag(false) },
        { "CAMP_ENTITY_MeatDryer_FruitDryer2", new GameFlag(false) },
        { "CAMP_ENTITY_MeatDryer_MeatDryer2", new GameFlag(false) },
        { "CAMP_ENTITY_MeatDryer_MeatDryer3", new GameFlag(false) },
        { "CAMP_ENTITY_MeatDryer_SaltWisdom", new GameFlag(false) },
        { "CAMP_ENTITY_MeatDryer_Shelter1", new GameFlag(false) },
        { "CAMP_ENTITY_MeatDryer_Shelter2", new GameFlag(false) },
        { "CAMP_ENTITY_MeatDryer_Traps1", new GameFlag(false) },
        { "CAMP_ENTITY_MeatDryer_Traps2", new GameFlag(false) },
        { "CAMP_ENTITY_MedicalTent", new GameFlag(false) },
        { "CAMP_ENTITY_MedicalTent_BandagesWisdom", new GameFlag(false) },
        { "CAMP_ENTITY_MedicalTent_BeerPotions", new GameFlag(false) },
        { "CAMP_ENTITY_MedicalTent_MedicalTent2", new GameFlag(false) },
        { "CAMP_ENTITY_MedicalTent_MedicalTent3", new GameFlag(false) },
        { "CAMP_ENTITY_MedicalTent_PotionsWisdom", new GameFlag(false) },
        { "CAMP_ENTITY_MedicalTent_Poultices", new GameFlag(false) },
        { "CAMP_ENTITY_Pens", new GameFlag(false) },
        { "CAMP_ENTITY_Pens_BreedingWisdom", new GameFlag(false) },
        { "CAMP_ENTITY_Pens_ButcheringTools", new GameFlag(false) },
        { "CAMP_ENTITY_Pens_CheeseWisdom", new GameFlag(false) },
        { "CAMP_ENTITY_Pens_GoodTools", new GameFlag(false) },
        { "CAMP_ENTITY_Pens_MilkingTools", new GameFlag(false) },
        { "CAMP_ENTITY_Pens_Pens2", new GameFlag(false) },
        { "CAMP_ENTITY_Pens_Pens3", new GameFlag(false) },
        { "CAMP_ENTITY_Pens_Pens4", new GameFlag(false) },
        { "CAMP_ENTITY_Pens_Remedies1", new GameFlag(false) },
        { "CAMP_ENTITY_Pens_Remedies2", new GameFlag(false) },
        { "CAMP_ENTITY_Pens_ShearingTools", new GameFlag(false) },
        { "CAMP_ENTITY_Quarry", new GameFlag(false) },
        { "CAMP_ENTITY_Quarry_GeneralWisdom", new GameFlag(false) },
        { "CAMP_ENTITY_Quarry_IronWisdom", new GameFlag(false) },
        { "CAMP_ENTITY_Quarry_Quarry2", new GameFlag(false) },
        { "CAMP_ENTITY_Quarry_Quarry3", new GameFlag(false) },
        { "CAMP_ENTITY_Quarry_StoneWisdom", new GameFlag(false) },
        { "CAMP_ENTITY_RestArea", new GameFlag(false) },
        { "CAMP_ENTITY_RestArea_Comfort1", new GameFlag(false) },
        { "CAMP_ENTITY_RestArea_Comfort2", new GameFlag(false) },
        { "CAMP_ENTITY_RestArea_RestArea2", new GameFlag(false) },
        { "CAMP_ENTITY_RestArea_RestArea3", new GameFlag(false) },
        { "CAMP_ENTITY_Sawmill", new GameFlag(false) },
        { "CAMP_ENTITY_Sawmill_Axe1", new GameFlag(false) },
        { "CAMP_ENTITY_Sawmill_Axe2", new GameFlag(false) },
        { "CAMP_ENTITY_Sawmill_Sawmill2", new GameFlag(false) },
        { "CAMP_ENTITY_Sawmill_Sawmill3", new GameFlag(false) },
        { "CAMP_ENTITY_Shelter", new GameFlag(true) },
        { "CAMP_ENTITY_Shelter_MoreRoomSpace", new GameFlag(false) },
        { "CAMP_ENTITY_Shelter_Pillows1", new GameFlag(false) },
        { "CAMP_ENTITY_Shelter_Pillows2", new GameFlag(false) },
        { "CAMP_ENTITY_Shelter_ReinforcedShelter1", new GameFlag(false) },
        { "CAMP_ENTITY_Shelter_ReinforcedShelter2", new GameFlag(false) },
        { "CAMP_ENTITY_Shelter_ReligiousIdol1", new GameFlag(false) },
        { "CAMP_ENTITY_Shelter_ReligiousIdol2", new GameFlag(false) },
        { "CAMP_ENTITY_Shelter_Shelter2", new GameFlag(false) },
        { "CAMP_ENTITY_Shelter_Shelter3", new GameFlag(false) },
        { "CAMP_ENTITY_Tavern", new GameFlag(false) },
        { "CAMP_ENTITY_Tavern_Brewery1", new GameFlag(false) },
        { "CAMP_ENTITY_Tavern_Brewery2", new GameFlag(false) },
        { "CAMP_ENTITY_Tavern_Fermentation", new GameFlag(false) },
        { "CAMP_ENTITY_Tavern_Filtering", new GameFlag(false) },
        { "CAMP_ENTITY_Tavern_Music", new GameFlag(false) },
        { "CAMP_ENTITY_Tavern_Seats", new GameFlag(false) },
        { "CAMP_ENTITY_Tavern_Tavern2", new GameFlag(false) },
        { "CAMP_ENTITY_Tavern_Tavern3", new GameFlag(false) },
        { "CAMP_ENTITY_WaterSupplies", new GameFlag(true) },
        { "CAMP_ENTITY_WaterSupplies_Boiling1", new GameFlag(false) },
        { "CAMP_ENTITY_WaterSupplies_Boiling2", new GameFlag(false) },
        { "CAMP_ENTITY_WaterSupplies_Buckets1", new GameFlag(false) },
        { "CAMP_ENTITY_WaterSupplies_Buckets2", new GameFlag(false) },
        { "CAMP_ENTITY_WaterSupplies_MoreNonPotable1", new GameFlag(false) },
        { "CAMP_ENTITY_WaterSupplies_MoreNonPotable2", new GameFlag(false) },
        { "CAMP_ENTITY_WaterSupplies_MoreNonPotable3", new GameFlag(false) },
        { "CAMP_ENTITY_WaterSupplies_MorePotable1", new GameFlag(false) },
        { "CAMP_ENTITY_WaterSupplies_MorePotable2", new GameFlag(false) },
        { "CAMP_ENTITY_WaterSupplies_MorePotable3", new GameFlag(false) },
        { "CAMP_ENTITY_Workshop", new GameFlag(true) },
        { "CAMP_ENTITY_Workshop_BetterTools", new GameFlag(false) },
        { "CAMP_ENTITY_Workshop_Materials1", new GameFlag(false) },
        { "CAMP_ENTITY_Workshop_Materials2", new GameFlag(false) },
        { "CAMP_ENTITY_Workshop_Study1", new GameFlag(false) },
        { "CAMP_ENTITY_Workshop_Study2", new GameFlag(false) },
        { "CAMP_ENTITY_Workshop_Workshop2", new GameFlag(false) },
        { "CAMP_ENTITY_Workshop_Workshop3", new GameFlag(false) },
    };
}

/*
 * Keeps one static table of camp crafting recipes, keyed by recipe id strings, and answers every
 * query about them from that table. The type initializer builds the table the first time the class
 * is touched. Init then overwrites each entry's CurrentCraftValue from a supplied map.
 * GetCraftingRecipe and GetRecipeName go from an id to a recipe, FindCraftingRecipeID goes back
 * from a recipe object to its id, and GetCraftedRecipesCount tallies the entries that report being
 * crafted. The recipe objects are shared and mutable, so a change made through any returned
 * reference shows up in every later lookup, count and debug pass.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Being static, the class holds exactly one recipe table per application domain and no instance
/// state, so every method reads or mutates the same DataCraftingRecipe objects. The table is built
/// in a static field initializer. Any exception thrown while building it, such as the
/// ArgumentException a duplicate key raises in the collection initializer, therefore surfaces as a
/// TypeInitializationException on the first use of any member. Every later use of the class then
/// fails the same way, so one bad table line breaks all crafting lookups at once rather than a
/// single recipe.
/// </summary>
public static class DataCraftingRecipes
{
    /// <summary>
    /// Passed as the first constructor argument of Recipe_Sawmill, the only entry whose first
    /// argument comes from a named constant; every other entry writes that string inline. As a
    /// public const, its value is substituted into referencing code at compile time. Changing it
    /// here without rebuilding the code that references it would leave the two sides holding
    /// different strings. Its value is the plain word Sawmill, while the other entries' first
    /// arguments concatenate area and upgrade, for example SawmillSawmill2 for the next Sawmill
    /// entry.
    /// </summary>
    public const string __RECIPE_SAWMILL_LOCID = "Sawmill";

    /// <summary>
    /// Each key has the form Recipe_Area or Recipe_Area_Upgrade, and the value's second argument
    /// repeats the key's suffix behind a CAMP_ENTITY_ prefix. The third argument is a
    /// DataInventoryEntry array of item name and number, or null. The fourth lists other entries'
    /// CAMP_ENTITY_ strings, or is null, as for Recipe_Forge. Example: Recipe_Shelter_Shelter3
    /// gives Wood 20 and Rope 5, then CAMP_ENTITY_Workshop_Study2 and CAMP_ENTITY_Shelter_Shelter2,
    /// the second arguments of Recipe_Workshop_Study2 and Recipe_Shelter_Shelter2, then 150. These
    /// cross-references are plain strings, so a misspelt id still compiles. readonly only stops
    /// reassigning the field; the dictionary and its recipes stay mutable.
    /// </summary>
    private static readonly Dictionary<string, DataCraftingRecipe> _craftingRecipes = new Dictionary<string, DataCraftingRecipe>()
    {
        { "Recipe_Shelter", new DataCraftingRecipe("Shelter", "CAMP_ENTITY_Shelter", null, null, 50, "UI_EntityPortrait_Small_Shelter", E_CraftTargetType.Flag, 1, true) },
        { "Recipe_Shelter_Shelter2", new DataCraftingRecipe("ShelterShelter2", "CAMP_ENTITY_Shelter_Shelter2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 20) } , new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Shelter" } , 100, "UI_Icon_Craft_Shelter_Shelter_01", E_CraftTargetType.Flag, 1, true) },
        { "Recipe_Shelter_Shelter3", new DataCraftingRecipe("ShelterShelter3", "CAMP_ENTITY_Shelter_Shelter3", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 20), new DataInventoryEntry("Rope", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Shelter_Shelter2" }, 150, "UI_Icon_Craft_Shelter_Shelter_02", E_CraftTargetType.Flag, 1, true) },
        { "Recipe_Shelter_MoreRoomSpace", new DataCraftingRecipe("ShelterMoreRoomSpace", "CAMP_ENTITY_Shelter_MoreRoomSpace", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 20), new DataInventoryEntry("Rope", 5), new DataInventoryEntry("Fabric", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Shelter_Shelter3" }, 150, "UI_Icon_Craft_Shelter_Shelter_03", E_CraftTargetType.Flag, 1, true) },
        { "Recipe_Shelter_ReligiousIdol1", new DataCraftingRecipe("ShelterReligiousIdol1", "CAMP_ENTITY_Shelter_ReligiousIdol1", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Fire Crystal", 1) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Shelter" }, 75, "UI_Icon_Craft_Shelter_ReligiousIdol_01") },
        { "Recipe_Shelter_ReligiousIdol2", new DataCraftingRecipe("ShelterReligiousIdol2", "CAMP_ENTITY_Shelter_ReligiousIdol2", new DataInventoryEntry[] { new DataInventoryEntry("Stone", 10), new DataInventoryEntry("Fire Crystal", 1) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Shelter_ReligiousIdol1" }, 125, "UI_Icon_Craft_Shelter_ReligiousIdol_02") },
        { "Recipe_Shelter_Pillows1", new DataCraftingRecipe("ShelterPillows1", "CAMP_ENTITY_Shelter_Pillows1", new DataInventoryEntry[] { new DataInventoryEntry("Fabric", 10), new DataInventoryEntry("Pelts", 10) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Shelter" }, 75, "UI_Icon_Craft_Shelter_Pillows_01") },
        { "Recipe_Shelter_Pillows2", new DataCraftingRecipe("ShelterPillows2", "CAMP_ENTITY_Shelter_Pillows2", new DataInventoryEntry[] { new DataInventoryEntry("Fabric", 10), new DataInventoryEntry("Pelts", 10) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Shelter_Pillows1" }, 125, "UI_Icon_Craft_Shelter_Pillows_02") },
        { "Recipe_Shelter_ReinforcedShelter1", new DataCraftingRecipe("ShelterReinforcedShelter1", "CAMP_ENTITY_Shelter_ReinforcedShelter1", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 20), new DataInventoryEntry("Rope", 5), new DataInventoryEntry("Pelts", 10) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Shelter" }, 100, "UI_Icon_Craft_Shelter_ReinforcedShelter_01") },
        { "Recipe_Shelter_ReinforcedShelter2", new DataCraftingRecipe("ShelterReinforcedShelter2", "CAMP_ENTITY_Shelter_ReinforcedShelter2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 20), new DataInventoryEntry("Rope", 5), new DataInventoryEntry("Pelts", 10) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Shelter_ReinforcedShelter1" }, 150, "UI_Icon_Craft_Shelter_ReinforcedShelter_02") },

        { "Recipe_CookingPot_CookingPot2", new DataCraftingRecipe("CookingPotCookingPot2", "CAMP_ENTITY_CookingPot_CookingPot2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Stone", 5), new DataInventoryEntry("Fire Crystal", 1) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Shelter" }, 75, "UI_Icon_Craft_Campfire_Campfire_02") },
        { "Recipe_CookingPot_CookingPot3", new DataCraftingRecipe("CookingPotCookingPot3", "CAMP_ENTITY_CookingPot_CookingPot3", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 15), new DataInventoryEntry("Stone", 5), new DataInventoryEntry("Fire Crystal", 1) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_CookingPot_CookingPot2" }, 125, "UI_Icon_Craft_Campfire_Campfire_03" ) },
        { "Recipe_CookingPot_FireConservation1", new DataCraftingRecipe("CookingPotFireConservation1", "CAMP_ENTITY_CookingPot_FireConservation1", new DataInventoryEntry[] { new DataInventoryEntry("Ancient Knowledge", 1), }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Shelter" }, 75, "UI_Icon_Craft_Campfire_FireConservationTechniques_01") },
        { "Recipe_CookingPot_FireConservation2", new DataCraftingRecipe("CookingPotFireConservation2", "CAMP_ENTITY_CookingPot_FireConservation2", new DataInventoryEntry[] { new DataInventoryEntry("Ancient Knowledge", 1), }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_CookingPot_FireConservation1" }, 125, "UI_Icon_Craft_Campfire_FireConservationTechniques_02") },

        { "Recipe_Exploration", new DataCraftingRecipe("Exploration", "CAMP_ENTITY_Exploration", null, null, 50, "UI_EntityPortrait_Small_Exploration") },
        { "Recipe_Exploration_Exploration2", new DataCraftingRecipe("ExplorationExploration2", "CAMP_ENTITY_Exploration_Exploration2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Rope", 10), new DataInventoryEntry("Fabric", 10) } , new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Exploration" }, 75, "UI_Icon_Craft_Exploration_Exploration_02") },
        { "Recipe_Exploration_Exploration3", new DataCraftingRecipe("ExplorationExploration3", "CAMP_ENTITY_Exploration_Exploration3", new DataInventoryEntry[] { new DataInventoryEntry("Rope", 20), new DataInventoryEntry("Fabric", 20) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Exploration_Exploration2" }, 125, "UI_Icon_Craft_Exploration_Exploration_03") },
        { "Recipe_Exploration_SturdyShoes", new DataCraftingRecipe("ExplorationSturdyShoes", "CAMP_ENTITY_Exploration_SturdyShoes", new DataInventoryEntry[] { new DataInventoryEntry("Pelts", 10), new DataInventoryEntry("Fabric", 10) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Exploration" }, 75, "UI_Icon_Craft_Exploration_WalkingBoots") },
        { "Recipe_Exploration_WaterBottles", new DataCraftingRecipe("ExplorationWaterBottles", "CAMP_ENTITY_Exploration_WaterBottles", new DataInventoryEntry[] { new DataInventoryEntry("Pelts", 10), new DataInventoryEntry("Bones", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Exploration_SturdyShoes" }, 125, "UI_Icon_Craft_Exploration_WaterBottles") },
        { "Recipe_Exploration_CamoCapes", new DataCraftingRecipe("ExplorationCamoCapes", "CAMP_ENTITY_Exploration_CamoCapes", new DataInventoryEntry[] { new DataInventoryEntry("Fabric", 20) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Exploration_SturdyShoes" }, 100, "UI_Icon_Craft_Exploration_CamouflageCloaks") },
        { "Recipe_Exploration_Maps1", new DataCraftingRecipe("ExplorationMaps1", "CAMP_ENTITY_Exploration_Maps1", new DataInventoryEntry[] { new DataInventoryEntry("Ancient Knowledge", 1) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Exploration" }, 100, "UI_Icon_Craft_Exploration_Cartographie_01") },
        { "Recipe_Exploration_Maps2", new DataCraftingRecipe("ExplorationMaps2", "CAMP_ENTITY_Exploration_Maps2", new DataInventoryEntry[] { new DataInventoryEntry("Ancient Knowledge", 1) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Exploration_Maps1" }, 150, "UI_Icon_Craft_Exploration_Cartographie_02") },
        { "Recipe_Exploration_WalkingStick", new DataCraftingRecipe("ExplorationWalkingStick", "CAMP_ENTITY_Exploration_WalkingStick", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Rope", 10)}, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Exploration_Maps1" }, 100, "UI_Icon_Craft_Exploration_WalkingSticks") },

        { "Recipe_Workshop", new DataCraftingRecipe("Workshop", "CAMP_ENTITY_Workshop", null, null, 50, "UI_EntityPortrait_Small_Workshop") },
        { "Recipe_Workshop_Workshop2", new DataCraftingRecipe("WorkshopWorkshop2", "CAMP_ENTITY_Workshop_Workshop2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 15), new DataInventoryEntry("Rope", 10) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Workshop" }, 100, "UI_Icon_Craft_Workshop_Workshop_02") },
        { "Recipe_Workshop_Workshop3", new DataCraftingRecipe("WorkshopWorkshop3", "CAMP_ENTITY_Workshop_Workshop3", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Stone", 5), new DataInventoryEntry("Iron", 3) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Workshop_Workshop2" }, 150, "UI_Icon_Craft_Workshop_Workshop_03") },
        { "Recipe_Workshop_BetterTools", new DataCraftingRecipe("WorkshopBetterTools", "CAMP_ENTITY_Workshop_BetterTools", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 5), new DataInventoryEntry("Stone", 5), new DataInventoryEntry("Iron", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Workshop" }, 75, "UI_Icon_Craft_Workshop_BetterTools_01") },
        { "Recipe_Workshop_Materials1", new DataCraftingRecipe("WorkshopMaterials1", "CAMP_ENTITY_Workshop_Materials1", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 20), new DataInventoryEntry("Rope", 10) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Workshop" }, 100, "UI_Icon_Craft_Workshop_SolidMaterials_01") },
        { "Recipe_Workshop_Materials2", new DataCraftingRecipe("WorkshopMaterials2", "CAMP_ENTITY_Workshop_Materials2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 20), new DataInventoryEntry("Rope", 10) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Workshop_Materials1" }, 150, "UI_Icon_Craft_Workshop_SolidMaterials_02") },
        { "Recipe_Workshop_Study1", new DataCraftingRecipe("WorkshopStudy1", "CAMP_ENTITY_Workshop_Study1", new DataInventoryEntry[] { new DataInventoryEntry("Ancient Knowledge", 1) }, new string[] { "CAMP_ENTITY_Workshop" }, 100, "UI_Icon_Craft_Workshop_DesignOffice_01") },
        { "Recipe_Workshop_Study2", new DataCraftingRecipe("WorkshopStudy2", "CAMP_ENTITY_Workshop_Study2", new DataInventoryEntry[] { new DataInventoryEntry("Ancient Knowledge", 1) }, new string[] { "CAMP_ENTITY_Workshop_Study1"        }, 100, "UI_Icon_Craft_Workshop_DesignOffice_02") },

        { "Recipe_WaterSupplies", new DataCraftingRecipe("WaterSupplies", "CAMP_ENTITY_WaterSupplies", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Iron", 1) }, null, 1, "UI_EntityPortrait_Small_WaterSupplies") },
        { "Recipe_WaterSupplies_Buckets1", new DataCraftingRecipe("WaterSuppliesBuckets1", "CAMP_ENTITY_WaterSupplies_Buckets1", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Rope", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_WaterSupplies" }, 75, "UI_Icon_Craft_WaterSupplies_Buckets_01") },
        { "Recipe_WaterSupplies_Buckets2", new DataCraftingRecipe("WaterSuppliesBuckets2", "CAMP_ENTITY_WaterSupplies_Buckets2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Iron", 3) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_WaterSupplies_Buckets1" }, 125, "UI_Icon_Craft_WaterSupplies_Buckets_02") },
        { "Recipe_WaterSupplies_Boiling1", new DataCraftingRecipe("WaterSuppliesBoiling1", "CAMP_ENTITY_WaterSupplies_Boiling1", new DataInventoryEntry[] { new DataInventoryEntry("Fire Crystal", 1) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_WaterSupplies" }, 100, "UI_Icon_Craft_WaterSupplies_BoilingDevice_01") },
        { "Recipe_WaterSupplies_Boiling2", new DataCraftingRecipe("WaterSuppliesBoiling2", "CAMP_ENTITY_WaterSupplies_Boiling2", new DataInventoryEntry[] { new DataInventoryEntry("Fire Crystal", 1) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_WaterSupplies_Boiling1" }, 150, "UI_Icon_Craft_WaterSupplies_BoilingDevice_02") },
        { "Recipe_WaterSupplies_MorePotable1", new DataCraftingRecipe("WaterSuppliesMorePotable1", "CAMP_ENTITY_WaterSupplies_MorePotable1", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 20) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_WaterSupplies" }, 75, "UI_Icon_Craft_WaterSupplies_PotableBarrels_01") },
        { "Recipe_WaterSupplies_MorePotable2", new DataCraftingRecipe("WaterSuppliesMorePotable2", "CAMP_ENTITY_WaterSupplies_MorePotable2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 20) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_WaterSupplies_MorePotable1" }, 125, "UI_Icon_Craft_WaterSupplies_PotableBarrels_02") },
        { "Recipe_WaterSupplies_MorePotable3", new DataCraftingRecipe("WaterSuppliesMorePotable3", "CAMP_ENTITY_WaterSupplies_MorePotable3", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 20) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_WaterSupplies_MorePotable2" }, 125, "UI_Icon_Craft_WaterSupplies_PotableBarrels_03") },
        { "Recipe_WaterSupplies_MoreNonPotable1", new DataCraftingRecipe("WaterSuppliesMoreNonPotable1", "CAMP_ENTITY_WaterSupplies_MoreNonPotable1", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 20) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_WaterSupplies" }, 75, "UI_Icon_Craft_WaterSupplies_NonPotableBarrels_01") },
        { "Recipe_WaterSupplies_MoreNonPotable2", new DataCraftingRecipe("WaterSuppliesMoreNonPotable2", "CAMP_ENTITY_WaterSupplies_MoreNonPotable2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 20) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_WaterSupplies_MoreNonPotable1" }, 125, "UI_Icon_Craft_WaterSupplies_NonPotableBarrels_02") },
        { "Recipe_WaterSupplies_MoreNonPotable3", new DataCraftingRecipe("WaterSuppliesMoreNonPotable3", "CAMP_ENTITY_WaterSupplies_MoreNonPotable3", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 20) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_WaterSupplies_MoreNonPotable2" }, 125, "UI_Icon_Craft_WaterSupplies_NonPotableBarrels_03") },

        { "Recipe_RestArea", new DataCraftingRecipe("RestArea", "CAMP_ENTITY_RestArea", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 5), new DataInventoryEntry("Fabric", 5) }, null, 50, "UI_EntityPortrait_Small_RestArea") },
        { "Recipe_RestArea_RestArea2", new DataCraftingRecipe("RestAreaRestArea2", "CAMP_ENTITY_RestArea_RestArea2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Fabric", 10) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_RestArea" }, 75, "UI_Icon_Craft_RestArea_RestArea_02") },
        { "Recipe_RestArea_RestArea3", new DataCraftingRecipe("RestAreaRestArea3", "CAMP_ENTITY_RestArea_RestArea3", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 15), new DataInventoryEntry("Fabric", 15) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_RestArea_RestArea2" }, 100, "UI_Icon_Craft_RestArea_RestArea_03") },
        { "Recipe_RestArea_Comfort1", new DataCraftingRecipe("RestAreaComfort1", "CAMP_ENTITY_RestArea_Comfort1", new DataInventoryEntry[] { new DataInventoryEntry("Pelts", 10), new DataInventoryEntry("Fabric", 10) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_RestArea" }, 75, "UI_Icon_Craft_RestArea_Comfort_01") },
        { "Recipe_RestArea_Comfort2", new DataCraftingRecipe("RestAreaComfort2", "CAMP_ENTITY_RestArea_Comfort2", new DataInventoryEntry[] { new DataInventoryEntry("Pelts", 10), new DataInventoryEntry("Fabric", 10) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_RestArea_Comfort1" }, 125, "UI_Icon_Craft_RestArea_Comfort_02") },

        { "Recipe_Tavern", new DataCraftingRecipe("Tavern", "CAMP_ENTITY_Tavern", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10) }, null, 75, "UI_EntityPortrait_Small_Tavern") },
        { "Recipe_Tavern_Tavern2", new DataCraftingRecipe("TavernTavern2", "CAMP_ENTITY_Tavern_Tavern2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 15) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Tavern" }, 100, "UI_Icon_Craft_Tavern_Tavern_02") },
        { "Recipe_Tavern_Tavern3", new DataCraftingRecipe("TavernTavern3", "CAMP_ENTITY_Tavern_Tavern3", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 20) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Tavern_Tavern2" }, 125, "UI_Icon_Craft_Tavern_Tavern_03") },
        { "Recipe_Tavern_Brewery1", new DataCraftingRecipe("TavernBrewery1", "CAMP_ENTITY_Tavern_Brewery1", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Stone", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Tavern" }, 75, "UI_Icon_Craft_Tavern_Brewery_01") },
        { "Recipe_Tavern_Brewery2", new DataCraftingRecipe("TavernBrewery2", "CAMP_ENTITY_Tavern_Brewery2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Stone", 5), new DataInventoryEntry("Fire Crystal", 1) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Tavern_Brewery1" }, 125, "UI_Icon_Craft_Tavern_Brewery_02") },
        { "Recipe_Tavern_Seats", new DataCraftingRecipe("TavernSeats", "CAMP_ENTITY_Tavern_Seats", new DataInventoryEntry[] { new DataInventoryEntry("Pelts", 15) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Tavern" }, 75, "UI_Icon_Craft_Tavern_ConfortableSeats") },
        { "Recipe_Tavern_Music", new DataCraftingRecipe("TavernMusic", "CAMP_ENTITY_Tavern_Music", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 5), new DataInventoryEntry("Rope", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Tavern_Seats" }, 125, "UI_Icon_Craft_Tavern_MusicInstruments") },
        { "Recipe_Tavern_Fermentation", new DataCraftingRecipe("TavernFermentation", "CAMP_ENTITY_Tavern_Fermentation", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 5), new DataInventoryEntry("Stone", 5), new DataInventoryEntry("Rope", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Tavern" }, 75, "UI_Icon_Craft_Tavern_FermentationTanks") },
        { "Recipe_Tavern_Filtering", new DataCraftingRecipe("TavernFiltering", "CAMP_ENTITY_Tavern_Filtering", new DataInventoryEntry[] { new DataInventoryEntry("Fabric", 15) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Tavern_Fermentation" }, 125, "UI_Icon_Craft_Tavern_FilteringDevice") },

        { "Recipe_CookingPot", new DataCraftingRecipe("CookingPot", "CAMP_ENTITY_CookingPot", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Stone", 5) }, null, 75, "UI_EntityPortrait_Small_CookingPot") },
        { "Recipe_CookingPot_Shelter1", new DataCraftingRecipe("CookingPotShelter1", "CAMP_ENTITY_CookingPot_Shelter1", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 5), new DataInventoryEntry("Fabric", 5), new DataInventoryEntry("Rope", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_CookingPot" }, 75, "UI_Icon_Craft_Campfire_Shelter_01") },
        { "Recipe_CookingPot_Shelter2", new DataCraftingRecipe("CookingPotShelter2", "CAMP_ENTITY_CookingPot_Shelter2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 5), new DataInventoryEntry("Fabric", 5), new DataInventoryEntry("Rope", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_CookingPot_Shelter1" }, 100, "UI_Icon_Craft_Campfire_Shelter_02") },
        { "Recipe_CookingPot_CookingTools1", new DataCraftingRecipe("CookingPotFireCookingTools1", "CAMP_ENTITY_CookingPot_CookingTools1", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 5), new DataInventoryEntry("Pelts", 5), new DataInventoryEntry("Stone", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_CookingPot" }, 75, "UI_Icon_Craft_Campfire_CookingTools_01") },
        { "Recipe_CookingPot_CookingTools2", new DataCraftingRecipe("CookingPotFireCookingTools2", "CAMP_ENTITY_CookingPot_CookingTools2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 5), new DataInventoryEntry("Pelts", 5), new DataInventoryEntry("Iron", 2) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_CookingPot_CookingTools1" }, 100, "UI_Icon_Craft_Campfire_CookingTools_02") },
        { "Recipe_CookingPot_IronCookingPot1", new DataCraftingRecipe("CookingPotIronCookingPot1", "CAMP_ENTITY_CookingPot_IronCookingPot1", new DataInventoryEntry[] { new DataInventoryEntry("Iron", 5), new DataInventoryEntry("Bones", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_CookingPot" }, 75, "UI_Icon_Craft_Campfire_IronCookingPot_01") },
        { "Recipe_CookingPot_IronCookingPot2", new DataCraftingRecipe("CookingPotIronCookingPot2", "CAMP_ENTITY_CookingPot_IronCookingPot2", new DataInventoryEntry[] { new DataInventoryEntry("Iron", 5), new DataInventoryEntry("Bones", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_CookingPot_IronCookingPot1" }, 100, "UI_Icon_Craft_Campfire_IronCookingPot_02") },
        { "Recipe_CookingPot_Filtering1", new DataCraftingRecipe("CookingPotFiltering1", "CAMP_ENTITY_CookingPot_Filtering1", new DataInventoryEntry[] { new DataInventoryEntry("Fabric", 10) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_CookingPot" }, 75, "UI_Icon_Craft_Campfire_FilteringDevice_01") },
        { "Recipe_CookingPot_Filtering2", new DataCraftingRecipe("CookingPotFiltering2", "CAMP_ENTITY_CookingPot_Filtering2", new DataInventoryEntry[] { new DataInventoryEntry("Fabric", 15) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_CookingPot_Filtering1" }, 100, "UI_Icon_Craft_Campfire_FilteringDevice_02") },

        { "Recipe_FruitsHarvesting", new DataCraftingRecipe("FruitsHarvesting", "CAMP_ENTITY_FruitsHarvesting", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 5), new DataInventoryEntry("Rope", 5) }, null, 50, "UI_EntityPortrait_Small_FruitsHarvesting") },
        { "Recipe_FruitsHarvesting_FruitsHarvesting2", new DataCraftingRecipe("FruitsHarvestingFruitsHarvesting2", "CAMP_ENTITY_FruitsHarvesting_FruitsHarvesting2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Rope", 10) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_FruitsHarvesting" }, 75, "UI_Icon_Craft_Fruits_FruitBasket_01") },
        { "Recipe_FruitsHarvesting_FruitsHarvesting3", new DataCraftingRecipe("FruitsHarvestingFruitsHarvesting3", "CAMP_ENTITY_FruitsHarvesting_FruitsHarvesting3", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Rope", 10) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_FruitsHarvesting_FruitsHarvesting2" }, 125, "UI_Icon_Craft_Fruits_FruitBasket_02") },
        { "Recipe_FruitsHarvesting_JuiceFilter", new DataCraftingRecipe("FruitsHarvestingJuiceFilter", "CAMP_ENTITY_FruitsHarvesting_JuiceFilter", new DataInventoryEntry[] { new DataInventoryEntry("Fabric", 10) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_FruitsHarvesting" }, 100, "UI_Icon_Craft_Fruits_JuiceFilter_01") },
        { "Recipe_FruitsHarvesting_GoodShoes", new DataCraftingRecipe("FruitsHarvestingGoodShoes", "CAMP_ENTITY_FruitsHarvesting_GoodShoes", new DataInventoryEntry[] { new DataInventoryEntry("Pelts", 10), new DataInventoryEntry("Rope", 10) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_FruitsHarvesting" }, 100, "UI_Icon_Craft_Fruits_GoodShoes_01") },

        { "Recipe_Sawmill", new DataCraftingRecipe(__RECIPE_SAWMILL_LOCID, "CAMP_ENTITY_Sawmill", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 5), new DataInventoryEntry("Rope", 5) }, null, 50, "UI_EntityPortrait_Small_Sawmill") },
        { "Recipe_Sawmill_Sawmill2", new DataCraftingRecipe("SawmillSawmill2", "CAMP_ENTITY_Sawmill_Sawmill2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Rope", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Sawmill" }, 75, "UI_Icon_Craft_Sawmill_Sawmill_01") },
        { "Recipe_Sawmill_Sawmill3", new DataCraftingRecipe("SawmillSawmill3", "CAMP_ENTITY_Sawmill_Sawmill3", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Pelts", 10), new DataInventoryEntry("Rope", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Sawmill_Sawmill2" }, 125, "UI_Icon_Craft_Sawmill_Sawmill_02") },
        { "Recipe_Sawmill_Axe1", new DataCraftingRecipe("SawmillAxe1", "CAMP_ENTITY_Sawmill_Axe1", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Iron", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Sawmill" }, 75, "UI_Icon_Craft_Sawmill_Axe_01") },
        { "Recipe_Sawmill_Axe2", new DataCraftingRecipe("SawmillAxe2", "CAMP_ENTITY_Sawmill_Axe2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Iron", 5), new DataInventoryEntry("Bones", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Sawmill_Axe1" }, 125, "UI_Icon_Craft_Sawmill_Axe_02") },

        { "Recipe_Herbalist", new DataCraftingRecipe("Herbalist", "CAMP_ENTITY_Herbalist", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 5), new DataInventoryEntry("Rope", 5), new DataInventoryEntry("Stone", 1) }, null, 50, "UI_EntityPortrait_Small_Herbalist") },
        { "Recipe_Herbalist_Herbalist2", new DataCraftingRecipe("HerbalistHerbalist2", "CAMP_ENTITY_Herbalist_Herbalist2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 5), new DataInventoryEntry("Rope", 5), new DataInventoryEntry("Stone", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Herbalist" }, 100, "UI_Icon_Craft_Herbalist_02") },
        { "Recipe_Herbalist_Herbalist3", new DataCraftingRecipe("HerbalistHerbalist3", "CAMP_ENTITY_Herbalist_Herbalist3", new DataInventoryEntry[] { new DataInventoryEntry("Pelts", 10), new DataInventoryEntry("Rope", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Herbalist_Herbalist2" }, 125, "UI_Icon_Craft_Herbalist_03") },
        { "Recipe_Herbalist_GeneralWisdom", new DataCraftingRecipe("HerbalistGeneralWisdom", "CAMP_ENTITY_Herbalist_GeneralWisdom", new DataInventoryEntry[] { new DataInventoryEntry("Ancient Knowledge", 1) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Herbalist" }, 100, "UI_Icon_Craft_Herbalist_GeneralKnowledge") },
        { "Recipe_Herbalist_HealingWisdom", new DataCraftingRecipe("HerbalistHealingWisdom", "CAMP_ENTITY_Herbalist_HealingWisdom", new DataInventoryEntry[] { new DataInventoryEntry("Ancient Knowledge", 1) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Herbalist" }, 100, "UI_Icon_Craft_Herbalist_CureKnowledge") },
        { "Recipe_Herbalist_HempWisdom", new DataCraftingRecipe("HerbalistHempWisdom", "CAMP_ENTITY_Herbalist_HempWisdom", new DataInventoryEntry[] { new DataInventoryEntry("Ancient Knowledge", 1) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Herbalist" }, 100, "UI_Icon_Craft_Herbalist_HempKnowledge") },
        { "Recipe_Herbalist_SeedsWisdom", new DataCraftingRecipe("HerbalistSeedsWisdom", "CAMP_ENTITY_Herbalist_SeedsWisdom", new DataInventoryEntry[] { new DataInventoryEntry("Ancient Knowledge", 1) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Herbalist" }, 100, "UI_Icon_Craft_Herbalist_SeedsKnowledge") },

        { "Recipe_MedicalTent", new DataCraftingRecipe("MedicalTent", "CAMP_ENTITY_MedicalTent", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Rope", 5), new DataInventoryEntry("Fabric", 10) }, null, 100, "UI_EntityPortrait_Small_MedicalTent") },
        { "Recipe_MedicalTent_MedicalTent2", new DataCraftingRecipe("MedicalTentMedicalTent2", "CAMP_ENTITY_MedicalTent_MedicalTent2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Rope", 10), new DataInventoryEntry("Fabric", 10) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_MedicalTent" }, 125, "UI_Icon_Craft_HealingTent_HealingTent_02") },
        { "Recipe_MedicalTent_MedicalTent3", new DataCraftingRecipe("MedicalTentMedicalTent3", "CAMP_ENTITY_MedicalTent_MedicalTent3", new DataInventoryEntry[] { new DataInventoryEntry("Celandine Potion", 2), new DataInventoryEntry("Yarrow Potion", 2) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_MedicalTent_MedicalTent2" }, 150, "UI_Icon_Craft_HealingTent_HealingTent_03") },
        { "Recipe_MedicalTent_Poultices", new DataCraftingRecipe("MedicalTentPoultices", "CAMP_ENTITY_MedicalTent_Poultices", new DataInventoryEntry[] { new DataInventoryEntry("Bandage", 5), new DataInventoryEntry("Healing Plants", 10) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_MedicalTent" }, 100, "UI_Icon_Craft_HealingTent_Poultices") },
        { "Recipe_MedicalTent_BandagesWisdom", new DataCraftingRecipe("MedicalTentBandagesWisdom", "CAMP_ENTITY_MedicalTent_BandagesWisdom", new DataInventoryEntry[] { new DataInventoryEntry("Ancient Knowledge", 1) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_MedicalTent_Poultices" }, 150, "UI_Icon_Craft_HealingTent_PoulticesKnowledge") },
        { "Recipe_MedicalTent_BeerPotions", new DataCraftingRecipe("MedicalTentBeerPotions", "CAMP_ENTITY_MedicalTent_BeerPotions", new DataInventoryEntry[] { new DataInventoryEntry("Beer", 10), new DataInventoryEntry("Cure Potion", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_MedicalTent" }, 75, "UI_Icon_Craft_HealingTent_BeerFlavoredPotions") },
        { "Recipe_MedicalTent_PotionsWisdom", new DataCraftingRecipe("MedicalTentPotionsWisdom", "CAMP_ENTITY_MedicalTent_PotionsWisdom", new DataInventoryEntry[] { new DataInventoryEntry("Ancient Knowledge", 1) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_MedicalTent_BeerPotions" }, 125, "UI_Icon_Craft_HealingTent_PotionsKnowledge") },

        { "Recipe_Fishing", new DataCraftingRecipe("Fishing", "CAMP_ENTITY_Fishing", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Rope", 10), new DataInventoryEntry("Stone", 1) }, null, 75, "UI_EntityPortrait_Small_Fishing") },
        { "Recipe_Fishing_Fishing2", new DataCraftingRecipe("FishingFishing2", "CAMP_ENTITY_Fishing_Fishing2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Rope", 10), new DataInventoryEntry("Stone", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Fishing" }, 100, "UI_Icon_Craft_Fishing_Fishing_02") },
        { "Recipe_Fishing_Fishing3", new DataCraftingRecipe("FishingFishing3", "CAMP_ENTITY_Fishing_Fishing3", new DataInventoryEntry[] { new DataInventoryEntry("Iron", 5), new DataInventoryEntry("Bones", 1) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Fishing_Fishing2" }, 125, "UI_Icon_Craft_Fishing_Fishing_03") },
        { "Recipe_Fishing_Baits", new DataCraftingRecipe("FishingBaits", "CAMP_ENTITY_Fishing_Baits", new DataInventoryEntry[] { new DataInventoryEntry("Seeds", 20) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Fishing" }, 75, "UI_Icon_Craft_Fishing_MixedBaits") },
        { "Recipe_Fishing_Lures", new DataCraftingRecipe("FishingLures", "CAMP_ENTITY_Fishing_Lures", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Pelts", 5), new DataInventoryEntry("Bones", 2) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Fishing_Baits" }, 125, "UI_Icon_Craft_Fishing_Lures") },

        { "Recipe_Hunting", new DataCraftingRecipe("Hunting", "CAMP_ENTITY_Hunting", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Rope", 10), new DataInventoryEntry("Stone", 1) }, null, 75, "UI_EntityPortrait_Small_Hunting") },
        { "Recipe_Hunting_Hunting2", new DataCraftingRecipe("HuntingHunting2", "CAMP_ENTITY_Hunting_Hunting2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Rope", 10), new DataInventoryEntry("Stone", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Hunting" }, 100, "UI_Icon_Craft_Hunting_Hunting_02") },
        { "Recipe_Hunting_ArrowHeads", new DataCraftingRecipe("HuntingArrowHeads", "CAMP_ENTITY_Hunting_ArrowHeads", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Iron", 5), new DataInventoryEntry("Bones", 1) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Hunting_Hunting2" }, 125, "UI_Icon_Craft_Hunting_SteelArowheads") },
        { "Recipe_Hunting_Butchering", new DataCraftingRecipe("HuntingButchering", "CAMP_ENTITY_Hunting_Butchering", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Stone", 5), new DataInventoryEntry("Iron", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Hunting" }, 100, "UI_Icon_Craft_Hunting_ButcheringTools") },
        { "Recipe_Hunting_Skinning", new DataCraftingRecipe("HuntingSkinning", "CAMP_ENTITY_Hunting_Skinning", new DataInventoryEntry[] { new DataInventoryEntry("Iron", 10), new DataInventoryEntry("Bones", 1) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Hunting_Butchering" }, 100, "UI_Icon_Craft_Hunting_SkinningTools") },
        { "Recipe_Hunting_CamoClothes", new DataCraftingRecipe("HuntingCamoClothes", "CAMP_ENTITY_Hunting_CamoClothes", new DataInventoryEntry[] { new DataInventoryEntry("Fabric", 15), new DataInventoryEntry("Pelts", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Hunting" }, 75, "UI_Icon_Craft_Hunting_CamouflageCloaks") },
        { "Recipe_Hunting_RunningBoots", new DataCraftingRecipe("HuntingRunningBoots", "CAMP_ENTITY_Hunting_RunningBoots", new DataInventoryEntry[] { new DataInventoryEntry("Pelts", 10), new DataInventoryEntry("Rope", 10) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Hunting" }, 75, "UI_Icon_Craft_Hunting_RunningBoots") },
        { "Recipe_Hunting_DeadlyTraps1", new DataCraftingRecipe("HuntingDeadlyTraps1", "CAMP_ENTITY_Hunting_DeadlyTraps1", new DataInventoryEntry[] { new DataInventoryEntry("Rope", 10), new DataInventoryEntry("Iron", 3) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Hunting" }, 75, "UI_Icon_Craft_Hunting_DeadlyTraps_01") },
        { "Recipe_Hunting_DeadlyTraps2", new DataCraftingRecipe("HuntingDeadlyTraps2", "CAMP_ENTITY_Hunting_DeadlyTraps2", new DataInventoryEntry[] { new DataInventoryEntry("Rope", 10), new DataInventoryEntry("Iron", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Hunting_DeadlyTraps1" }, 125, "UI_Icon_Craft_Hunting_DeadlyTraps_02") },
        { "Recipe_Hunting_SturdyTraps1", new DataCraftingRecipe("HuntingSturdyTraps1", "CAMP_ENTITY_Hunting_SturdyTraps1", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Rope", 10) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Hunting" }, 75, "UI_Icon_Craft_Hunting_SturdyTraps_01") },
        { "Recipe_Hunting_SturdyTraps2", new DataCraftingRecipe("HuntingSturdyTraps2", "CAMP_ENTITY_Hunting_SturdyTraps2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Rope", 10) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Hunting_SturdyTraps1" }, 125, "UI_Icon_Craft_Hunting_SturdyTraps_02") },

        { "Recipe_MeatDryer", new DataCraftingRecipe("MeatDryer", "CAMP_ENTITY_MeatDryer", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Rope", 10) }, null, 75, "UI_EntityPortrait_Small_MeatDryer") },
        { "Recipe_MeatDryer_MeatDryer2", new DataCraftingRecipe("MeatDryerMeatDryer2", "CAMP_ENTITY_MeatDryer_MeatDryer2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 5), new DataInventoryEntry("Rope", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_MeatDryer" }, 100, "UI_Icon_Craft_Dryer_MeatSlot_01") },
        { "Recipe_MeatDryer_MeatDryer3", new DataCraftingRecipe("MeatDryerMeatDryer3", "CAMP_ENTITY_MeatDryer_MeatDryer3", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 5), new DataInventoryEntry("Rope", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_MeatDryer_MeatDryer2" }, 125, "UI_Icon_Craft_Dryer_MeatSlot_02") },
        { "Recipe_MeatDryer_FruitDryer1", new DataCraftingRecipe("MeatDryerFruitDryer1", "CAMP_ENTITY_MeatDryer_FruitDryer1", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 5), new DataInventoryEntry("Rope", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_MeatDryer" }, 100, "UI_Icon_Craft_Dryer_FruitSlot_01") },
        { "Recipe_MeatDryer_FruitDryer2", new DataCraftingRecipe("MeatDryerFruitDryer2", "CAMP_ENTITY_MeatDryer_FruitDryer2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 5), new DataInventoryEntry("Rope", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_MeatDryer_FruitDryer1" }, 125, "UI_Icon_Craft_Dryer_FruitSlot_02") },
        { "Recipe_MeatDryer_SaltWisdom", new DataCraftingRecipe("MeatDryerSaltWisdom", "CAMP_ENTITY_MeatDryer_SaltWisdom", new DataInventoryEntry[] { new DataInventoryEntry("Ancient Knowledge", 1) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_MeatDryer" }, 100, "UI_Icon_Craft_Dryer_SaltingTechniques_01") },
        { "Recipe_MeatDryer_DryingDevice", new DataCraftingRecipe("MeatDryerDryingDevice", "CAMP_ENTITY_MeatDryer_DryingDevice", new DataInventoryEntry[] { new DataInventoryEntry("Fire Crystal", 1) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_MeatDryer_SaltWisdom" }, 125, "UI_Icon_Craft_Dryer_DryingDevice_01") },
        { "Recipe_MeatDryer_Shelter1", new DataCraftingRecipe("MeatDryerShelter1", "CAMP_ENTITY_MeatDryer_Shelter1", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 5), new DataInventoryEntry("Fabric", 5), new DataInventoryEntry("Rope", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_MeatDryer" }, 100, "UI_Icon_Craft_Dryer_Roof_01") },
        { "Recipe_MeatDryer_Shelter2", new DataCraftingRecipe("MeatDryerShelter2", "CAMP_ENTITY_MeatDryer_Shelter2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 5), new DataInventoryEntry("Fabric", 5), new DataInventoryEntry("Rope", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_MeatDryer_Shelter1" }, 125, "UI_Icon_Craft_Dryer_Roof_02") },
        { "Recipe_MeatDryer_Traps1", new DataCraftingRecipe("MeatDryerTraps1", "CAMP_ENTITY_MeatDryer_Traps1", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 5), new DataInventoryEntry("Rope", 5), new DataInventoryEntry("Iron", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_MeatDryer" }, 100, "UI_Icon_Craft_Dryer_Traps_01") },
        { "Recipe_MeatDryer_Traps2", new DataCraftingRecipe("MeatDryerTraps2", "CAMP_ENTITY_MeatDryer_Traps2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 5), new DataInventoryEntry("Rope", 5), new DataInventoryEntry("Iron", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_MeatDryer_Traps1" }, 125, "UI_Icon_Craft_Dryer_Traps_02") },

        { "Recipe_Forge", new DataCraftingRecipe("Forge", "CAMP_ENTITY_Forge", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Stone", 1) }, null, 100, "UI_EntityPortrait_Small_Forge") },
        { "Recipe_Forge_Forge2", new DataCraftingRecipe("ForgeForge2", "CAMP_ENTITY_Forge_Forge2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 15), new DataInventoryEntry("Iron", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Forge" }, 125, "UI_Icon_Craft_Forge_02") },
        { "Recipe_Forge_Forge3", new DataCraftingRecipe("ForgeForge3", "CAMP_ENTITY_Forge_Forge3", new DataInventoryEntry[] { new DataInventoryEntry("Fire Crystal", 1) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Forge_Forge2" }, 150, "UI_Icon_Craft_Forge_03") },
        { "Recipe_Forge_StoneForge", new DataCraftingRecipe("ForgeStoneForge", "CAMP_ENTITY_Forge_StoneForge", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Stone", 10) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Forge" }, 150, "UI_Icon_Craft_Forge_Anvil") },

        { "Recipe_Quarry", new DataCraftingRecipe("Quarry", "CAMP_ENTITY_Quarry", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Rope", 5) }, null, 50, "UI_EntityPortrait_Small_Quarry") },
        { "Recipe_Quarry_Quarry2", new DataCraftingRecipe("QuarryQuarry2", "CAMP_ENTITY_Quarry_Quarry2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Rope", 10), new DataInventoryEntry("Stone", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Quarry" }, 100, "UI_Icon_Craft_Mining_Mining_02") },
        { "Recipe_Quarry_Quarry3", new DataCraftingRecipe("QuarryQuarry3", "CAMP_ENTITY_Quarry_Quarry3", new DataInventoryEntry[] { new DataInventoryEntry("Iron", 5), new DataInventoryEntry("Bones", 1) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Quarry_Quarry2" }, 150, "UI_Icon_Craft_Mining_Mining_03") },
        { "Recipe_Quarry_StoneWisdom", new DataCraftingRecipe("QuarryStoneWisdom", "CAMP_ENTITY_Quarry_StoneWisdom", new DataInventoryEntry[] { new DataInventoryEntry("Iron", 5), new DataInventoryEntry("Ancient Knowledge", 1) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Quarry" }, 100, "UI_Icon_Craft_Mining_StoneKnowledge") },
        { "Recipe_Quarry_IronWisdom", new DataCraftingRecipe("QuarryIronWisdom", "CAMP_ENTITY_Quarry_IronWisdom", new DataInventoryEntry[] { new DataInventoryEntry("Iron", 5), new DataInventoryEntry("Ancient Knowledge", 1) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Quarry" }, 100, "UI_Icon_Craft_Mining_IronKnowledge") },
        { "Recipe_Quarry_GeneralWisdom", new DataCraftingRecipe("QuarryGeneralWisdom", "CAMP_ENTITY_Quarry_GeneralWisdom", new DataInventoryEntry[] { new DataInventoryEntry("Iron", 5), new DataInventoryEntry("Ancient Knowledge", 1) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Quarry" }, 100, "UI_Icon_Craft_Mining_GeneralKnowledge") },

        { "Recipe_Pens", new DataCraftingRecipe("Pens", "CAMP_ENTITY_Pens", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 30), new DataInventoryEntry("Rope", 20) }, null, 150, "UI_EntityPortrait_Small_Pens") },
        { "Recipe_Pens_Pens2", new DataCraftingRecipe("PensPens2", "CAMP_ENTITY_Pens_Pens2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Rope", 10) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Pens" }, 100, "UI_Icon_Craft_Enclosure_Enclosure_02") },
        { "Recipe_Pens_Pens3", new DataCraftingRecipe("PensPens3", "CAMP_ENTITY_Pens_Pens3", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Rope", 10) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Pens_Pens2" }, 100, "UI_Icon_Craft_Enclosure_Enclosure_03") },
        { "Recipe_Pens_Pens4", new DataCraftingRecipe("PensPens4", "CAMP_ENTITY_Pens_Pens4", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Rope", 10) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Pens_Pens3" }, 100, "UI_Icon_Craft_Enclosure_Enclosure_04") },
        { "Recipe_Pens_GoodTools", new DataCraftingRecipe("PensGoodTools", "CAMP_ENTITY_Pens_GoodTools", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Iron", 3) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Pens" }, 75, "UI_Icon_Craft_Enclosure_GoodTools") },
        { "Recipe_Pens_ShearingTools", new DataCraftingRecipe("PensShearingTools", "CAMP_ENTITY_Pens_ShearingTools", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Iron", 3) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Pens_GoodTools" }, 100, "UI_Icon_Craft_Enclosure_ShearingTools") },
        { "Recipe_Pens_MilkingTools", new DataCraftingRecipe("PensMilkingTools", "CAMP_ENTITY_Pens_MilkingTools", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Fabric", 10) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Pens_GoodTools" }, 100, "UI_Icon_Craft_Enclosure_MilkingTools") },
        { "Recipe_Pens_ButcheringTools", new DataCraftingRecipe("PensButcheringTools", "CAMP_ENTITY_Pens_ButcheringTools", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Iron", 3), new DataInventoryEntry("Stone", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Pens_GoodTools" }, 100, "UI_Icon_Craft_Enclosure_ButcheringTools") },
        { "Recipe_Pens_CheeseWisdom", new DataCraftingRecipe("PensCheeseWisdom", "CAMP_ENTITY_Pens_CheeseWisdom", new DataInventoryEntry[] { new DataInventoryEntry("Ancient Knowledge", 1) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Pens" }, 100, "UI_Icon_Craft_Enclosure_CheeseTechniques") },
        { "Recipe_Pens_BreedingWisdom", new DataCraftingRecipe("PensBreedingWisdom", "CAMP_ENTITY_Pens_BreedingWisdom", new DataInventoryEntry[] { new DataInventoryEntry("Ancient Knowledge", 1) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Pens_CheeseWisdom" }, 100, "UI_Icon_Craft_Enclosure_BreedingTechniques") },
        { "Recipe_Pens_Remedies1", new DataCraftingRecipe("PensRemedies1", "CAMP_ENTITY_Pens_Remedies1", new DataInventoryEntry[] { new DataInventoryEntry("Healing Plants", 5), new DataInventoryEntry("Hemp", 20) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Pens" }, 75, "UI_Icon_Craft_Enclosure_Remedies_01") },
        { "Recipe_Pens_Remedies2", new DataCraftingRecipe("PensRemedies2", "CAMP_ENTITY_Pens_Remedies2", new DataInventoryEntry[] { new DataInventoryEntry("Healing Plants", 5), new DataInventoryEntry("Hemp", 20) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Pens_Remedies1" }, 100, "UI_Icon_Craft_Enclosure_Remedies_02") },

        { "Recipe_Crops", new DataCraftingRecipe("Crops", "CAMP_ENTITY_Crops", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Rope", 10), new DataInventoryEntry("Stone", 10) }, null, 125, "UI_EntityPortrait_Small_Crops") },
        { "Recipe_Crops_Crops2", new DataCraftingRecipe("CropsCrops2", "CAMP_ENTITY_Crops_Crops2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 5), new DataInventoryEntry("Rope", 5), new DataInventoryEntry("Stone", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Crops" }, 100, "UI_Icon_Craft_Garden_Garden_02") },
        { "Recipe_Crops_Crops3", new DataCraftingRecipe("CropsCrops3", "CAMP_ENTITY_Crops_Crops3", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 5), new DataInventoryEntry("Rope", 5), new DataInventoryEntry("Stone", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Crops_Crops2" }, 100, "UI_Icon_Craft_Garden_Garden_03") },
        { "Recipe_Crops_BetterTools1", new DataCraftingRecipe("CropsBetterTools1", "CAMP_ENTITY_Crops_BetterTools1", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Iron", 3) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Crops" }, 75, "UI_Icon_Craft_Garden_BetterTools_01") },
        { "Recipe_Crops_BetterTools2", new DataCraftingRecipe("CropsBetterTools2", "CAMP_ENTITY_Crops_BetterTools2", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Iron", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Crops_BetterTools1" }, 125, "UI_Icon_Craft_Garden_BetterTools_02") },
        { "Recipe_Crops_Fertilizer1", new DataCraftingRecipe("CropsFertilizer1", "CAMP_ENTITY_Crops_Fertilizer1", new DataInventoryEntry[] { new DataInventoryEntry("Rotten Food", 20) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Crops" }, 75, "UI_Icon_Craft_Garden_Fertilizer_01") },
        { "Recipe_Crops_Fertilizer2", new DataCraftingRecipe("CropsFertilizer2", "CAMP_ENTITY_Crops_Fertilizer2", new DataInventoryEntry[] { new DataInventoryEntry("Rotten Food", 20), new DataInventoryEntry("Fire Crystal", 1) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Crops_Fertilizer1" }, 125, "UI_Icon_Craft_Garden_Fertilizer_02") },
        { "Recipe_Crops_WateringCan1", new DataCraftingRecipe("CropsWateringCan1", "CAMP_ENTITY_Crops_WateringCan1", new DataInventoryEntry[] { new DataInventoryEntry("Wood", 10), new DataInventoryEntry("Rope", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study1", "CAMP_ENTITY_Crops" }, 100, "UI_Icon_Craft_Garden_WateringCan_01") },
        { "Recipe_Crops_WateringCan2", new DataCraftingRecipe("CropsWateringCan2", "CAMP_ENTITY_Crops_WateringCan2", new DataInventoryEntry[] { new DataInventoryEntry("Iron", 5), new DataInventoryEntry("Rope", 5) }, new string[] { "CAMP_ENTITY_Workshop_Study2", "CAMP_ENTITY_Crops_WateringCan1" }, 125, "UI_Icon_Craft_Garden_WateringCan_02") }
    };


    // PUBLIC METHODS

    public static void Init(Dictionary<string, float> craftValues)
    {
        // Walks every recipe in the table rather than the incoming map, so each entry is assigned
        // exactly once and map keys that name no recipe are ignored. Entries missing from the map
        // are reset to 0 instead of being left alone, which makes Init a full reload: a second
        // call with a smaller map clears values set by the first. Example: with craftValues
        // holding only Recipe_Tavern mapped to 40, the Tavern entry gets 40 and every other entry
        // gets 0. craftValues must not be null, since ContainsKey is called on it for the first
        // entry.
        foreach (var recipe in _craftingRecipes)
        {
            // Keys are matched with whatever comparer craftValues was created with; a dictionary
            // built with the default string comparer matches ordinally and case-sensitively. With
            // that default, a saved key spelt recipe_tavern would miss Recipe_Tavern, and that
            // recipe would fall back to 0 below. A matching key is probed twice, first by
            // ContainsKey and then by the indexer, and both use the same key, so the indexer finds
            // the value the first probe saw. Values are copied exactly as given; no clamping or
            // validation of the float happens here, so negative or very large numbers are stored
            // as they are.
            if (craftValues.ContainsKey(recipe.Key))
                recipe.Value.CurrentCraftValue = craftValues[recipe.Key];
            else
                recipe.Value.CurrentCraftValue = 0f;
        }
    }

    /// <summary>
    /// Forward lookup from a recipe id such as Recipe_Forge to its shared DataCraftingRecipe
    /// object. A null id and an id not in the table both return null, so callers cannot tell those
    /// two cases apart and must null-check the result before using it. The returned object is the
    /// instance stored in the table, not a copy. Setting a field on it therefore changes what every
    /// later call to this method, GetRecipeName, GetCraftedRecipesCount and the debug pass see. The
    /// lookup is a single hash probe, so its cost does not grow with the number of recipes.
    /// </summary>
    public static DataCraftingRecipe GetCraftingRecipe(string recipeId)
    {
        // Starts as null so the variable is definitely assigned on the path where the null check
        // short-circuits and TryGetValue never runs. When TryGetValue does run, it overwrites this
        // with the found recipe or with null.
        DataCraftingRecipe result = null;

        // The null test must come first, because Dictionary.TryGetValue throws
        // ArgumentNullException for a null key; the && operator skips that call when recipeId is
        // null. An empty string gets no special treatment: it is looked up like any other id and,
        // having no entry, yields null. The table was created without a custom comparer, so
        // matching is ordinal and case-sensitive, and recipe_forge misses Recipe_Forge.
        // Surrounding whitespace is not trimmed either, so an id with a trailing space also
        // misses.
        if ((recipeId != null) && _craftingRecipes.TryGetValue(recipeId, out result))
            return result;
        else
            return null;
    }

    /// <summary>
    /// Reverse of GetCraftingRecipe: given a recipe object, it returns the key the object is stored
    /// under, or null when the object is not one of the table's values. The loop scans the entries
    /// in turn until the first match, so cost grows linearly with table size. An object obtained
    /// from GetCraftingRecipe always round-trips here to the id it was fetched with, since the
    /// table hands out its own instances.
    /// </summary>
    public static string FindCraftingRecipeID(DataCraftingRecipe recipe)
    {
        // Comparison uses ==, which means reference identity unless DataCraftingRecipe overloads
        // that operator. Under reference identity only the exact object stored in the table
        // matches; a separately constructed recipe with identical arguments does not. Each stored
        // value comes from its own new expression, so at most one key can match, and the first hit
        // returns immediately. A null argument never equals a stored value under reference
        // identity, so for null the loop runs through every entry and falls through to the final
        // return.
        foreach (KeyValuePair<string, DataCraftingRecipe> recipeEntry in _craftingRecipes)
        if (recipeEntry.Value == recipe)
            return recipeEntry.Key;

        // Reached when the loop finishes without a match: the argument is null, or it is an object
        // the table does not hold. Callers get null rather than an exception, so they must check
        // it before using the id as a key. Passing this null back into GetCraftingRecipe or
        // GetRecipeName is harmless, because both return null again for a null id.
        return null;
    }

    /// <summary>
    /// Resolves a recipe id straight to the recipe's _Name, returning null when the id is null or
    /// unknown; GetCraftingRecipe handles both of those cases. A non-null id that is found can
    /// still produce a null or empty result if the stored _Name is null or empty, since nothing
    /// here checks the field.
    /// </summary>
    public static string GetRecipeName(string recipeId)
    {
        // This first lookup only guards against a missing recipe; without it, the member access
        // below would throw NullReferenceException for an unknown or null id. Example:
        // GetRecipeName("Recipe_Unknown") stops here and returns null, while
        // GetRecipeName("Recipe_Forge") finds an entry and goes on to the next statement.
        if (GetCraftingRecipe(recipeId) == null)
            return null;
            
        // Looks the id up a second time instead of reusing the first result. Nothing in this class
        // adds or removes keys after the table is built, so both lookups find the same object, at
        // the cost of one extra hash probe per call. Only the _Name field is read, so the returned
        // string is whatever the recipe object holds at this moment.
        return GetCraftingRecipe(recipeId)._Name;
    }

    /// <summary>
    /// Counts how many recipes report _IsAlreadyCrafted, giving a value from 0 up to the number of
    /// table entries. The value is read from the shared recipe objects on every call and nothing is
    /// cached. The count therefore reflects every change made through any reference handed out by
    /// GetCraftingRecipe, including one made just before this call. Every entry is visited on each
    /// call, so cost is linear in table size however many recipes are crafted.
    /// </summary>
    public static int GetCraftedRecipesCount()
    {
        // Zero is returned unchanged when no entry reports being crafted. The count can never
        // exceed the number of entries, so the int cannot overflow.
        int result = 0;
        // Only the values are inspected; keys play no part in the count. Each crafted recipe adds
        // exactly one, whatever its item list, listed ids or fifth argument, so a starting entry
        // and an upgrade weigh the same. Example: if Recipe_Shelter, Recipe_Workshop and
        // Recipe_Workshop_Study1 report crafted and every other entry does not, the loop yields 3.
        foreach (KeyValuePair<string, DataCraftingRecipe> craftingRecipe in _craftingRecipes)
            if (craftingRecipe.Value._IsAlreadyCrafted)
                result++;

        // Only the total leaves this method; which recipes contributed is not reported.
        return result;
    }

    // PUBLIC DEBUG-ONLY METHODS

    public static void DBG_CraftAllRecipes()
    {
        // Writes a header line through TPDebug.Log before any flag changes, so anything logged
        // during the bulk update below appears after this marker. Nothing in this method checks
        // for a debug build, so calling it from any build applies the flag changes below.
        TPDebug.Log("_________Crafting All Recipes_________");
        // Sets the static switch on FlaggedElement to true before the loop and sets it back to
        // false only at the very end, after the visual refresh as well. Every SetFlag call and
        // every DebugShowMyEntityInstantly call below therefore runs with the switch on. What
        // FlaggedElement does with it is decided in that class. Because the member is static, the
        // setting applies to all FlaggedElement objects at once, not to a single instance.
        FlaggedElement.DBG_DisableFlagEventLogs = true;
        // Only recipes whose _Type equals E_CraftTargetType.Flag are applied; entries of any other
        // type are skipped without being touched. Recipe_Shelter, Recipe_Shelter_Shelter2,
        // Recipe_Shelter_Shelter3 and Recipe_Shelter_MoreRoomSpace pass E_CraftTargetType.Flag
        // explicitly in the table. The other entries use a shorter constructor call, so their
        // _Type is whatever that call assigns. For each applied recipe the flag named by its
        // _OutputId is set to true through CActionEffect.SetFlag. No check is made whether the
        // flag was already true, and _IsAlreadyCrafted is not touched here.
        foreach (KeyValuePair<string, DataCraftingRecipe> craftingRecipe in _craftingRecipes)
            if (craftingRecipe.Value._Type == E_CraftTargetType.Flag)
                CActionEffect.SetFlag(craftingRecipe.Value._OutputId, true);

        // FindObjectsOfType<T>() asks Unity for the active FlaggedElement components in the loaded
        // scenes and returns them as an array. Components on inactive objects are not returned, so
        // they are not refreshed by this method. The search runs once, after every flag has been
        // set, instead of once per recipe, which keeps this scene-wide search to a single pass. If
        // no component is found, the array is empty and the next step does nothing.
        FlaggedElement[] flaggedElements = UnityEngine.Object.FindObjectsOfType<FlaggedElement>();
        // Calls DebugShowMyEntityInstantly on each found component, in array order, only after the
        // loop has set every flag. None of these calls therefore happens while the flags are only
        // partly applied. The array is taken before any of these calls run, so components that
        // appear during them are not visited.
        Array.ForEach(flaggedElements, f => f.DebugShowMyEntityInstantly());
        // Sets the switch to false unconditionally rather than restoring a saved earlier value. If
        // it was already true before this method ran, it ends up false afterwards, and later flag
        // changes run with it off.
        FlaggedElement.DBG_DisableFlagEventLogs = false;
    }
}

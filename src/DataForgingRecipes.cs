/*
 * Holds a fixed, static table of forge recipes keyed by strings of the form "Recipe_" plus the
 * recipe's first constructor argument, and offers lookups over it. Init copies saved per-recipe
 * values into each recipe's CurrentCraftValue, so it should run before that field is read. The
 * recipe objects are single shared instances: every caller of GetForgingRecipe gets the same
 * object that Init writes to. FindForgingRecipeID reverses a lookup by object identity, and
 * GetRecipeName chains through GetForgingRecipe.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static, so the table and the CurrentCraftValue written into its recipes live for the whole
/// application domain and are shared by every user of this class.
/// </summary>
public static class DataForgingRecipes
{
    #region Raw Data
    /// <summary>
    /// Built once, on first use of the class; a duplicated key in this initializer makes Add throw,
    /// so the class fails to initialize and every member becomes unusable. The ingredient strings
    /// "Rope", "Fabric", "Leather Bottle" and the "... Powder" names equal the second argument of
    /// other entries in this table, so keep both sides identical when renaming either. Entries with
    /// a DataWaterEntry array call a constructor overload with one more argument than the others.
    /// </summary>
    private static readonly Dictionary<string, DataCraftingRecipe> _forgingRecipes = new Dictionary<string, DataCraftingRecipe>
    {
        {"Recipe_Rope1", new DataCraftingRecipe("Rope1","Rope", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Hemp", 15),
        }, null, 30f, "UI_Icon_Forge_Rope_x1", E_CraftTargetType.Item, 5)},
                   {"Recipe_Rope2", new DataCraftingRecipe("Rope2", "Rope" , new DataInventoryEntry[]
        {
              new DataInventoryEntry("Hemp", 30),
        }, null, 60f, "UI_Icon_Forge_Rope_x2", E_CraftTargetType.Item, 10)},
            {"Recipe_Rope5", new DataCraftingRecipe("Rope5", "Rope", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Hemp", 45),
        }, null, 90f, "UI_Icon_Forge_Rope_x5", E_CraftTargetType.Item, 15) },





                {"Recipe_Fabric1", new DataCraftingRecipe("Fabric1", "Fabric", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Wool", 10),
        }, null, 30f, "UI_Icon_Forge_Fabric_x1", E_CraftTargetType.Item, 5)},
                   {"Recipe_Fabric2", new DataCraftingRecipe("Fabric2", "Fabric", new DataInventoryEntry[]
        {
              new DataInventoryEntry("Wool", 20),
        }, null, 60f, "UI_Icon_Forge_Fabric_x2", E_CraftTargetType.Item, 10)},
            {"Recipe_Fabric5", new DataCraftingRecipe("Fabric5", "Fabric", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Wool", 30),
        }, null, 90f, "UI_Icon_Forge_Fabric_x5", E_CraftTargetType.Item, 15) },





                {"Recipe_Arrow5", new DataCraftingRecipe("Arrow5", "Arrows", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Wood", 3),
        }, null, 20f, "UI_Icon_Forge_Arrow_x5", E_CraftTargetType.Item, 5)},
                   {"Recipe_Arrow10", new DataCraftingRecipe("Arrow10", "Arrows", new DataInventoryEntry[]
        {
              new DataInventoryEntry("Wood", 6),
        }, null, 40f, "UI_Icon_Forge_Arrow_x10", E_CraftTargetType.Item, 10)},
            {"Recipe_Arrow15", new DataCraftingRecipe("Arrow15", "Arrows", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Wood", 9),
        }, null, 60f, "UI_Icon_Forge_Arrow_x15", E_CraftTargetType.Item, 15) },




                {"Recipe_Traps1", new DataCraftingRecipe("Traps1", "Traps", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Wood", 1),
            new DataInventoryEntry("Rope", 1),
            new DataInventoryEntry("Iron", 1)
        }, null, 30f, "UI_Icon_Forge_Traps_x1", E_CraftTargetType.Item, 1)},
                   {"Recipe_Traps2", new DataCraftingRecipe("Traps2", "Traps", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Wood", 2),
            new DataInventoryEntry("Rope", 2),
            new DataInventoryEntry("Iron", 2)
        }, null, 60f, "UI_Icon_Forge_Traps_x2", E_CraftTargetType.Item, 2)},
            {"Recipe_Traps5", new DataCraftingRecipe("Traps5", "Traps", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Wood", 5),
            new DataInventoryEntry("Rope", 5),
            new DataInventoryEntry("Iron", 5)
        }, null, 150f, "UI_Icon_Forge_Traps_x5", E_CraftTargetType.Item, 5) },





                {"Recipe_WoodenWeapon", new DataCraftingRecipe("WoodenWeapon", "Wooden Weapon", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Wood", 3),
            new DataInventoryEntry("Bones", 1),
        }, null, 50f, "UI_Icon_Forge_Whetstone_Wood", E_CraftTargetType.Item, 1)},
                   {"Recipe_StoneWeapon", new DataCraftingRecipe("StoneWeapon", "Stone Weapon", new DataInventoryEntry[]
        {
              new DataInventoryEntry("Stone", 1),
              new DataInventoryEntry("Bones", 1),
        }, null, 75f, "UI_Icon_Forge_Whetstone_Stone", E_CraftTargetType.Item, 1)},
            {"Recipe_IronWeapon", new DataCraftingRecipe("IronWeapon", "Iron Weapon", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Iron", 1),
            new DataInventoryEntry("Bones", 1),
        }, null, 100f, "UI_Icon_Forge_Whetstone_Iron", E_CraftTargetType.Item, 1) },
                {"Recipe_SteelWeapon", new DataCraftingRecipe("SteelWeapon", "Steel Weapon", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Iron", 1),
            new DataInventoryEntry("Stone", 1),
            new DataInventoryEntry("Bones", 1),
        }, null, 125f, "UI_Icon_Forge_Whetstone_Steel", E_CraftTargetType.Item, 1)},
                   {"Recipe_WoolenArmor", new DataCraftingRecipe("WoolenArmor", "Woolen Armor", new DataInventoryEntry[]
        {
              new DataInventoryEntry("Fabric", 3),
              new DataInventoryEntry("Bones", 1),
        }, null, 50f, "UI_Icon_Forge_Armor_Woolen", E_CraftTargetType.Item, 1)},
            {"Recipe_FurArmor", new DataCraftingRecipe("FurArmor", "Fur Armor", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Pelts", 3),
            new DataInventoryEntry("Bones", 1),
        }, null, 75f, "UI_Icon_Forge_Armor_Fur", E_CraftTargetType.Item, 1) },
                {"Recipe_IronArmor", new DataCraftingRecipe("IronArmor", "Iron Armor", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Iron", 1),
            new DataInventoryEntry("Bones", 1),
        }, null, 100f, "UI_Icon_Forge_Armor_Iron", E_CraftTargetType.Item, 1)},
                   {"Recipe_SteelArmor", new DataCraftingRecipe("SteelArmor", "Steel Armor", new DataInventoryEntry[]
        {
              new DataInventoryEntry("Iron", 2),
              new DataInventoryEntry("Bones", 1),
        }, null, 125f, "UI_Icon_Forge_Armor_Steel", E_CraftTargetType.Item, 1)},





                {"Recipe_LeatherBottle1", new DataCraftingRecipe("LeatherBottle1", "Leather Bottle", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Pelts", 1),
        }, null, 20f, "UI_Icon_Forge_LeatherBottle_x1", E_CraftTargetType.Item, 1)},
                   {"Recipe_LeatherBottle2", new DataCraftingRecipe("LeatherBottle2", "Leather Bottle", new DataInventoryEntry[]
        {
              new DataInventoryEntry("Pelts", 2),
        }, null, 40f, "UI_Icon_Forge_LeatherBottle_x2", E_CraftTargetType.Item, 2)},
            {"Recipe_LeatherBottle5", new DataCraftingRecipe("LeatherBottle5", "Leather Bottle", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Pelts", 5),
        }, null, 100f, "UI_Icon_Forge_LeatherBottle_x5", E_CraftTargetType.Item, 5) },




                {"Recipe_CelandinePotion", new DataCraftingRecipe("CelandinePotion", "Celandine Potion", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Celandine Powder",2),
            new DataInventoryEntry("Leather Bottle", 1),
        },new DataWaterEntry[] 
        {
            new DataWaterEntry(E_WaterType.PotableWater,1f),
        }, null, 30f, "UI_Icon_Forge_Potion_Celandine", E_CraftTargetType.Item, 1)},
                   {"Recipe_YarrowPotion", new DataCraftingRecipe("YarrowPotion", "Yarrow Potion", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Yarrow Powder",2),
            new DataInventoryEntry("Leather Bottle", 1),
              },new DataWaterEntry[]
        {
            new DataWaterEntry(E_WaterType.PotableWater,1f),
        }, null, 30f, "UI_Icon_Forge_Potion_Yarrow", E_CraftTargetType.Item, 1)},
            {"Recipe_AngelicaPotion", new DataCraftingRecipe("AngelicaPotion", "Angelica Potion", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Angelica Powder",2),
            new DataInventoryEntry("Leather Bottle", 1),
        },new DataWaterEntry[]
        {
            new DataWaterEntry(E_WaterType.PotableWater,1f),
        }, null, 30f, "UI_Icon_Forge_Potion_Angelica" ,E_CraftTargetType.Item, 1) },
                {"Recipe_WormwoodPotion", new DataCraftingRecipe("WormwoodPotion", "Wormwood Potion", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Wormwood Powder",2),
            new DataInventoryEntry("Leather Bottle", 1),
        },new DataWaterEntry[]
        {
            new DataWaterEntry(E_WaterType.PotableWater,1f),
        }, null, 30f, "UI_Icon_Forge_Potion_Wormwood", E_CraftTargetType.Item, 1)},
                   {"Recipe_VerbenaPotion", new DataCraftingRecipe("VerbenaPotion", "Verbena Potion", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Verbena Powder",2),
            new DataInventoryEntry("Leather Bottle", 1),
        },new DataWaterEntry[]
        {
            new DataWaterEntry(E_WaterType.PotableWater,1f),
        }, null, 30f, "UI_Icon_Forge_Potion_Verbena", E_CraftTargetType.Item, 1)},





                {"Recipe_CelandinePowder", new DataCraftingRecipe("CelandinePowder", "Celandine Powder", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Healing Plants", 8),
        }, null, 10f, "UI_Icon_Forge_Powder_Celandine", E_CraftTargetType.Item, 4)},
                   {"Recipe_YarrowPowder", new DataCraftingRecipe("YarrowPowder","Yarrow Powder", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Healing Plants", 8),
        }, null, 10f, "UI_Icon_Forge_Powder_Yarrow", E_CraftTargetType.Item, 4)},
            {"Recipe_AngelicaPowder", new DataCraftingRecipe("AngelicaPowder","Angelica Powder", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Healing Plants", 8),
        }, null, 10f, "UI_Icon_Forge_Powder_Angelica", E_CraftTargetType.Item, 4) },
                {"Recipe_WormwoodPowder", new DataCraftingRecipe("WormwoodPowder","Wormwood Powder", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Healing Plants", 8),
        }, null, 10f, "UI_Icon_Forge_Powder_Wormwood", E_CraftTargetType.Item, 4)},
                   {"Recipe_VerbenaPowder", new DataCraftingRecipe("VerbenaPowder","Verbena Powder", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Healing Plants", 8),
        }, null, 10f, "UI_Icon_Forge_Powder_Verbena", E_CraftTargetType.Item, 4)},




                {"Recipe_CelandineOintment", new DataCraftingRecipe("CelandineOintment","Celandine Ointment", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Celandine Powder",2),
            new DataInventoryEntry("Crap Meal", 1),
            new DataInventoryEntry("Fabric", 1),
        }, null, 20f, "UI_Icon_Forge_Ointment_Celandine", E_CraftTargetType.Item, 2)},
                   {"Recipe_YarrowOintment", new DataCraftingRecipe("YarrowOintment","Yarrow Ointment", new DataInventoryEntry[]
        {

            new DataInventoryEntry("Yarrow Powder",2),
            new DataInventoryEntry("Crap Meal", 1),
            new DataInventoryEntry("Fabric", 1),
        }, null, 20f, "UI_Icon_Forge_Ointment_Yarrow", E_CraftTargetType.Item, 2)},
            {"Recipe_AngelicaOintment", new DataCraftingRecipe("AngelicaOintment","Angelica Ointment", new DataInventoryEntry[]
        {

            new DataInventoryEntry("Angelica Powder",2),
            new DataInventoryEntry("Crap Meal", 1),
            new DataInventoryEntry("Fabric", 1),
        }, null, 20f, "UI_Icon_Forge_Ointment_Angelica", E_CraftTargetType.Item, 2) },
                {"Recipe_WormwoodOintment", new DataCraftingRecipe("WormwoodOintment","Wormwood Ointment", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Wormwood Powder",2),
            new DataInventoryEntry("Crap Meal", 1),
            new DataInventoryEntry("Fabric", 1),
        }, null, 20f, "UI_Icon_Forge_Ointment_Wormwood", E_CraftTargetType.Item, 2)},
                   {"Recipe_VerbenaOintment", new DataCraftingRecipe("VerbenaOintment","Verbena Ointment", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Verbena Powder",2),
            new DataInventoryEntry("Crap Meal", 1),
            new DataInventoryEntry("Fabric", 1),
        }, null, 20f, "UI_Icon_Forge_Ointment_Verbena", E_CraftTargetType.Item, 2)},





                   {"Recipe_KolaPotion", new DataCraftingRecipe("KolaPotion","Kola Potion", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Kola Nuts", 1),
            new DataInventoryEntry("Leather Bottle", 1)
        }, 
              new DataWaterEntry[]
        {
            new DataWaterEntry(E_WaterType.PotableWater,1f),
        }, null, 40f, "UI_Icon_Forge_Potion_Kola",E_CraftTargetType.Item, 1) },
                   {"Recipe_SagePotion", new DataCraftingRecipe("SagePotion","Sage Potion", new DataInventoryEntry[]
        {
            new DataInventoryEntry("Sage Powder",2),
            new DataInventoryEntry("Leather Bottle", 1)
        }, 
              new DataWaterEntry[]
        {
            new DataWaterEntry(E_WaterType.PotableWater,1f),
        }, null, 50f, "UI_Icon_Forge_Potion_Sage", E_CraftTargetType.Item, 1) },



    };
    #endregion
    /// <summary>
    /// Sets CurrentCraftValue on every recipe in the table from forgeValues, looked up by the same
    /// "Recipe_..." key. Example: forgeValues holding only {"Recipe_Rope1": 12.5} leaves Rope1 at
    /// 12.5 and every other recipe at 0, while keys in forgeValues that match no recipe are
    /// ignored. A null forgeValues throws NullReferenceException on the first ContainsKey call,
    /// after no recipe has been changed.
    /// </summary>
    public static void Init(Dictionary<string, float> forgeValues)
    {
        // Writing a property on each value while enumerating is allowed because the dictionary
        // itself is not added to or removed from.
        foreach (var recipe in _forgingRecipes)
        {
            // Lookup is by exact, case-sensitive key under the default string comparer of
            // forgeValues.
            if (forgeValues.ContainsKey(recipe.Key))
            {
                // Overwrites whatever an earlier Init call stored, because the same recipe objects
                // are reused between calls.
                recipe.Value.CurrentCraftValue = forgeValues[recipe.Key];
            }
            else
            {
                // The explicit reset matters on a second Init: without it a recipe missing from
                // the new dictionary would keep the value from the previous call, since the recipe
                // objects persist in the static table.
                recipe.Value.CurrentCraftValue = 0;
            }
        }
    }

    /// <summary>
    /// Returns the stored recipe object itself, so changes made through the result are seen by
    /// every other holder and by later lookups. Example: "Recipe_Rope1" finds the Rope1 entry, but
    /// "Rope1" returns null because every key carries the "Recipe_" prefix.
    /// </summary>
    public static DataCraftingRecipe GetForgingRecipe(string recipeId)
    {
        // The null check comes first because Dictionary.TryGetValue throws ArgumentNullException
        // on a null key; with it, null and unknown ids both yield null instead of an exception.
        return recipeId != null && _forgingRecipes.TryGetValue(recipeId, out var recipe)
            ? recipe
            : null;
    }

    /// <summary>
    /// Reverse of GetForgingRecipe: returns the key under which this exact object is stored, or
    /// null if it is not one of the table's instances. A copy with equal fields is not found, and a
    /// null argument returns null because no entry in the table holds null.
    /// </summary>
    public static string FindForgingRecipeID(DataCraftingRecipe recipe)
    {
        // Linear scan over the whole table, so cost grows with the number of recipes; the first
        // matching entry in enumeration order wins.
        foreach (var keyValuePair in _forgingRecipes)
        {
            // Casting both sides to object forces reference comparison, so any == or Equals
            // overload on DataCraftingRecipe cannot make two distinct instances match.
            if ((object)keyValuePair.Value == (object)recipe)
                return keyValuePair.Key;
        }

        // Reached when the loop finds no entry whose value is the same instance as the argument.
        return null;
    }
    /// <summary>
    /// Resolves the id through GetForgingRecipe, so it follows the same rules: exact "Recipe_..."
    /// key, null for a null or unknown id.
    /// </summary>
    public static string GetRecipeName(string recipeId)
    {
        // The null-conditional access turns a missing recipe into a null name instead of a
        // NullReferenceException; callers that display the result must handle null.
        return GetForgingRecipe(recipeId)?._Name;
    }
}

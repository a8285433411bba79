/*
 * Saved crafting and forging state: the selected recipes, per-key craft and forge values, and the
 * selected category IDs, with empty non-null defaults.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SavedData_Craft
{
    public DataCraftingRecipe SelectedCraftingRecipe;
    public DataCraftingRecipe SelectedForgingRecipe;
    public Dictionary<string, float> CraftValues = new Dictionary<string, float>();
    public string SelectedCraftingRecipeCategoryCampEntityID = string.Empty;
    public Dictionary<string, float> ForgeValues = new Dictionary<string, float>();
    public string SelectedForgingRecipeCategoryID = string.Empty;

    public SavedData_Craft()
    {
    }
}

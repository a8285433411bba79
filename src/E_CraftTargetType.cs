/// <summary>
/// What a crafting recipe produces, which also says which queue it belongs to.
/// Item: an item forged at the forge (DataForgingRecipes), given to the inventory when full; it
/// can be forged again.
/// CampUpgrade: a camp upgrade or a new camp entity crafted at the workshop (DataCraftingRecipes),
/// whose output is a game flag set when full, so it is crafted once. The recipes, the crafting
/// effects and the workshop HUD name that same kind Flag, Consumable and Craftable: they are the
/// same value.
/// </summary>
public enum E_CraftTargetType
{
    Item = 0,
    CampUpgrade = 1,
    Flag = CampUpgrade,
    Consumable = CampUpgrade,
    Craftable = CampUpgrade
}

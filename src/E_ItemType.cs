/// <summary>
/// The category of an item: Usable on a character, Food, a crafting Material, a Quest item.
/// Error marks an item without a valid type.
/// </summary>
public enum E_ItemType
{
    Error,
    Usable,
    Food,
    Material,
    Quest
}

/// <summary>
/// The size of an icon or portrait; its name is part of the sprite names
/// (e.g. "UI_CharacterCondition_Small_Icon_Hunger").
/// </summary>
public enum E_Size
{
    Small,
    Medium,
    Normal,
    Big,
}

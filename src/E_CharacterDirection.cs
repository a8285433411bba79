/// <summary>
/// The way a character faces: Left is a negative x scale.
/// </summary>
public enum E_CharacterDirection
{
    Left,
    Right,
}

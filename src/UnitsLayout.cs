/// <summary>
/// Names used to build the portraits' sprite names
/// ("UI_CharacterPortrait_{size}_{character}_{layer}").
/// </summary>
public static class UnitsLayout
{
    /// <summary>
    /// The portrait sizes the sprites exist in.
    /// </summary>
    public enum PortraitSizes
    {
        Small,
    }

    /// <summary>
    /// The two layers of a portrait: the background and the character in front of it.
    /// </summary>
    public enum PortraitLayers
    {
        Back,
        Front,
    }
}

/// <summary>
/// The kind of game a profile plays. The values index per-mode tables (Logic's level files,
/// CharactersManager's character caps, the exploration battles), so Story is 0 and Endless 1.
/// Endless needs the DLC_02_EndlessMode DLC; Tangram always uses the default generation.
/// </summary>
public enum E_GameMode
{
    Story,
    Endless,
    Tangram,
}

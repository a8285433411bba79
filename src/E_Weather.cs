/// <summary>
/// The camp's weather of the day. The order matches the rows and columns of WeatherManager's
/// probabilities (the difficulty modifiers DroughtTo*, SunTo*, RainTo*, StormTo*), and the value
/// indexes the per-weather arrays (night ambient clips, LUTs, skies).
/// </summary>
public enum E_Weather
{
    Drought,
    Sun,
    Rain,
    Storm,
}

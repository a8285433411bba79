/// <summary>
/// The tutorial texts, read from the localisation: a tuto id has a title ("Tuto_{id}_Title"), a
/// description ("Tuto_{id}_Desc") and an optional highlighted line ("Tuto_{id}_Important"). A tuto
/// exists when its title does.
/// </summary>
public static class DataTutos
{
    private const string __TITLE_KEY = "Tuto_{0}_Title";
    private const string __DESC_KEY = "Tuto_{0}_Desc";
    private const string __IMPORTANT_KEY = "Tuto_{0}_Important";

    public static bool TutoExist(string tutoId)
    {
        return !string.IsNullOrEmpty(tutoId) && Localization.Exists(string.Format(__TITLE_KEY, tutoId));
    }

    public static string GetTutoTitle(string id)
    {
        return GetText(__TITLE_KEY, id);
    }

    public static string GetTutoDesc(string id)
    {
        return GetText(__DESC_KEY, id);
    }

    /// <summary>
    /// Empty when the tuto has no highlighted line.
    /// </summary>
    public static string GetTutoImportant(string id)
    {
        return GetText(__IMPORTANT_KEY, id);
    }

    private static string GetText(string keyFormat, string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return string.Empty;
        }

        string key = string.Format(keyFormat, id);
        return Localization.Exists(key) ? Localization.Get(key) : string.Empty;
    }
}

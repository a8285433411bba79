/// <summary>
/// The tutorial texts, read from the localisation: a tuto id has a title ("Tuto_Title_{id}"), a
/// description ("Tuto_Desc_{id}") and an optional highlighted line ("Tuto_Important_{id}"), the
/// prefixes of Constants. A tuto exists when its title does.
/// </summary>
public static class DataTutos
{
    public static bool TutoExist(string tutoId)
    {
        return !string.IsNullOrEmpty(tutoId) && Localization.Exists(Constants.__TUTO_TITLE_PREFIX + tutoId);
    }

    public static string GetTutoTitle(string id)
    {
        return GetText(Constants.__TUTO_TITLE_PREFIX, id);
    }

    public static string GetTutoDesc(string id)
    {
        return GetText(Constants.__TUTO_DESC_PREFIX, id);
    }

    /// <summary>
    /// Empty when the tuto has no highlighted line.
    /// </summary>
    public static string GetTutoImportant(string id)
    {
        return GetText(Constants.__TUTO_IMPORTANT_PREFIX, id);
    }

    private static string GetText(string keyPrefix, string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return string.Empty;
        }

        string key = keyPrefix + id;
        return Localization.Exists(key) ? Localization.Get(key) : string.Empty;
    }
}

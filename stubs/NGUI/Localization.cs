// Stand-in for NGUI's Localization: the static table of localised strings. It loads a CSV whose
// first row is "KEY,English,French,..." (through loadFunction, or the "Localization" TextAsset of
// Resources when none is set) the first time it is needed, and serves each key in the selected
// language. Setting another language saves it in PlayerPrefs ("Language"), calls onLocalize and
// sends the OnLocalize message to every active object.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
    public delegate byte[] LoadFunction(string path);
    public delegate void OnLocalizeNotification();

    private const string LanguagePrefsKey = "Language";
    private const string DefaultLanguage = "English";
    private const string AssetName = "Localization";

    /// <summary>Supplies the CSV bytes instead of Resources (the game's LocalizationLoader sets it).</summary>
    public static LoadFunction loadFunction;

    /// <summary>Called after the language changed.</summary>
    public static OnLocalizeNotification onLocalize;

    /// <summary>True once the table has been loaded (or its load tried).</summary>
    public static bool localizationHasBeenSet = false;

    private static Dictionary<string, string[]> mDictionary = new Dictionary<string, string[]>();
    private static string[] mLanguages;
    private static int mLanguageIndex = -1;
    private static string mLanguage;

    /// <summary>Every key with its values, one per known language.</summary>
    public static Dictionary<string, string[]> dictionary
    {
        get
        {
            EnsureLoaded();
            return mDictionary;
        }
    }

    /// <summary>The languages of the loaded table (its header row); null when nothing was loaded.</summary>
    public static string[] knownLanguages
    {
        get
        {
            EnsureLoaded();
            return mLanguages;
        }
    }

    /// <summary>
    /// The selected language. Setting a language the table knows selects it, saves it and tells
    /// every listener; an unknown name is ignored.
    /// </summary>
    public static string language
    {
        get
        {
            EnsureLoaded();
            return mLanguage;
        }
        set
        {
            EnsureLoaded();
            if (string.IsNullOrEmpty(value) || value == mLanguage)
                return;
            int index = mLanguages != null ? Array.IndexOf(mLanguages, value) : -1;
            if (index < 0)
            {
                Debug.LogWarning("Localization: unknown language '" + value + "'");
                return;
            }
            mLanguage = value;
            mLanguageIndex = index;
            PlayerPrefs.SetString(LanguagePrefsKey, value);
            NotifyLanguageChanged();
        }
    }

    /// <summary>
    /// Reads a CSV table: the first row is "KEY,Language1,Language2,...", each other row a key and
    /// its texts. Without merge the table is replaced; with merge its rows are added to (and
    /// override) the current ones, new languages becoming new columns. Returns false when the
    /// bytes hold no table.
    /// </summary>
    public static bool LoadCSV(byte[] bytes, bool merge = false)
    {
        if (bytes == null || bytes.Length == 0)
            return false;
        List<List<string>> rows = ParseCsv(DecodeText(bytes));
        if (rows.Count == 0 || rows[0].Count < 2)
            return false;

        List<string> header = rows[0];
        string[] fileLanguages = new string[header.Count - 1];
        for (int i = 1; i < header.Count; i++)
            fileLanguages[i - 1] = header[i].Trim();

        if (!merge || mLanguages == null)
        {
            mDictionary = new Dictionary<string, string[]>();
            mLanguages = new string[0];
        }

        // Column i of the file goes to column map[i] of the table; unknown languages are appended.
        int[] map = new int[fileLanguages.Length];
        List<string> languages = new List<string>(mLanguages);
        for (int i = 0; i < fileLanguages.Length; i++)
        {
            int index = languages.IndexOf(fileLanguages[i]);
            if (index < 0)
            {
                languages.Add(fileLanguages[i]);
                index = languages.Count - 1;
            }
            map[i] = index;
        }
        if (languages.Count != mLanguages.Length)
        {
            Dictionary<string, string[]> widened = new Dictionary<string, string[]>();
            foreach (KeyValuePair<string, string[]> pair in mDictionary)
            {
                string[] values = new string[languages.Count];
                Array.Copy(pair.Value, values, Math.Min(pair.Value.Length, values.Length));
                widened[pair.Key] = values;
            }
            mDictionary = widened;
        }
        mLanguages = languages.ToArray();

        for (int r = 1; r < rows.Count; r++)
        {
            List<string> row = rows[r];
            if (row.Count == 0)
                continue;
            string key = row[0].Trim();
            if (string.IsNullOrEmpty(key))
                continue;
            string[] values;
            if (!mDictionary.TryGetValue(key, out values))
                values = new string[mLanguages.Length];
            else
                values = (string[])values.Clone();
            for (int i = 0; i < map.Length; i++)
            {
                string text = i + 1 < row.Count ? row[i + 1] : string.Empty;
                values[map[i]] = text.Replace("\\n", "\n");
            }
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] == null)
                    values[i] = string.Empty;
            }
            mDictionary[key] = values;
        }

        localizationHasBeenSet = true;
        SelectLanguageSilently(string.IsNullOrEmpty(mLanguage) ? PlayerPrefs.GetString(LanguagePrefsKey, DefaultLanguage) : mLanguage);
        return true;
    }

    /// <summary>The key's text in the selected language (the first language's when that one is empty); the key itself when unknown.</summary>
    public static string Get(string key)
    {
        if (key == null)
            return null;
        EnsureLoaded();
        string[] values;
        if (mDictionary.TryGetValue(key, out values) && values.Length > 0)
        {
            string text = mLanguageIndex >= 0 && mLanguageIndex < values.Length ? values[mLanguageIndex] : null;
            if (string.IsNullOrEmpty(text))
                text = values[0];
            return text;
        }
        return key;
    }

    /// <summary>string.Format of the key's text; the text unformatted if its placeholders don't fit.</summary>
    public static string Format(string key, params object[] parameters)
    {
        string text = Get(key);
        if (text == null)
            return null;
        try
        {
            return string.Format(text, parameters);
        }
        catch (FormatException ex)
        {
            Debug.LogError("Localization.Format(" + key + "): " + ex.Message);
            return text;
        }
    }

    public static bool Exists(string key)
    {
        if (key == null)
            return false;
        EnsureLoaded();
        return mDictionary.ContainsKey(key);
    }

    /// <summary>Forgets the table, the language and the listeners (NGUIStandIn.Reset).</summary>
    internal static void Reset()
    {
        loadFunction = null;
        onLocalize = null;
        localizationHasBeenSet = false;
        mDictionary = new Dictionary<string, string[]>();
        mLanguages = null;
        mLanguageIndex = -1;
        mLanguage = null;
    }

    /// <summary>
    /// The first use loads the table (once) and selects the saved language, or English, or the
    /// table's first language.
    /// </summary>
    private static void EnsureLoaded()
    {
        if (localizationHasBeenSet)
            return;
        localizationHasBeenSet = true;
        byte[] bytes = null;
        if (loadFunction != null)
        {
            bytes = loadFunction(AssetName);
        }
        else
        {
            TextAsset asset = Resources.Load<TextAsset>(AssetName);
            if (asset != null)
                bytes = asset.bytes;
        }
        mLanguage = PlayerPrefs.GetString(LanguagePrefsKey, DefaultLanguage);
        if (!LoadCSV(bytes, false))
            Debug.LogWarning("Localization: no localisation table could be loaded");
    }

    /// <summary>Points the lookups at the wanted language (the first one if the table lacks it), without notifying.</summary>
    private static void SelectLanguageSilently(string wanted)
    {
        int index = mLanguages != null && wanted != null ? Array.IndexOf(mLanguages, wanted) : -1;
        if (index < 0 && mLanguages != null && mLanguages.Length > 0)
            index = 0;
        mLanguageIndex = index;
        if (index >= 0)
            mLanguage = mLanguages[index];
    }

    private static void NotifyLanguageChanged()
    {
        // Every active object hears OnLocalize, root by root (BroadcastMessage reaches the active
        // descendants).
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            if (t != null && t.parent == null && t.gameObject.activeInHierarchy)
                t.gameObject.BroadcastMessage("OnLocalize", SendMessageOptions.DontRequireReceiver);
        }
        if (onLocalize != null)
            onLocalize();
    }

    private static string DecodeText(byte[] bytes)
    {
        string text = Encoding.UTF8.GetString(bytes);
        if (text.Length > 0 && text[0] == '\uFEFF')
            text = text.Substring(1);
        return text;
    }

    /// <summary>
    /// Splits CSV text into rows of fields: fields are separated by commas, a field in double
    /// quotes may hold commas, line breaks and doubled quotes.
    /// </summary>
    private static List<List<string>> ParseCsv(string text)
    {
        List<List<string>> rows = new List<List<string>>();
        List<string> row = new List<string>();
        StringBuilder field = new StringBuilder();
        bool inQuotes = false;
        bool rowHasContent = false;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (inQuotes)
            {
                if (c == '"')
                {
                    if (i + 1 < text.Length && text[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else
                    {
                        inQuotes = false;
                    }
                }
                else
                {
                    field.Append(c);
                }
                continue;
            }
            if (c == '"')
            {
                inQuotes = true;
                rowHasContent = true;
            }
            else if (c == ',')
            {
                row.Add(field.ToString());
                field.Length = 0;
                rowHasContent = true;
            }
            else if (c == '\r' || c == '\n')
            {
                if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    i++;
                if (rowHasContent || field.Length > 0)
                {
                    row.Add(field.ToString());
                    rows.Add(row);
                }
                row = new List<string>();
                field.Length = 0;
                rowHasContent = false;
            }
            else
            {
                field.Append(c);
                rowHasContent = true;
            }
        }
        if (rowHasContent || field.Length > 0)
        {
            row.Add(field.ToString());
            rows.Add(row);
        }
        return rows;
    }
}

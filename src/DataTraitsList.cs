/*
 * Static registry mapping trait IDs to traits, where lookups return null when an ID is missing and
 * additions reject duplicate IDs unless replacement is allowed.
 */
using UnityEngine;
using System.Collections.Generic;

public static partial class DataTraitsList
{
    private static readonly Dictionary< string, DataTrait > _traits = new Dictionary< string, DataTrait >
    {
    };

    public static DataTrait GetTrait(string traitID, bool log)
    {
        DataTrait trait = null;
        // Null or empty IDs skip the lookup and yield null.
        if (string.IsNullOrEmpty(traitID) || !_traits.TryGetValue(traitID, out trait))
        {
            if (log)
                Debug.LogWarning(string.Format(@"traitID ""{0}"" doesn't exist", traitID));
        }
        return trait;
    }

    public static bool AddTrait(DataTrait trait, bool canReplace)
    {
        if (trait == null || (_traits.ContainsKey(trait._ID) && !canReplace))
            return false;

        // Indexer assignment overwrites any existing entry with this ID.
        _traits[trait._ID] = trait;
        return true;
    }
}

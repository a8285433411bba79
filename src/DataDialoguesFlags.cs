/*
 * Holds a fixed table of dialogue flags keyed by string and exposes it in two ways: a lookup of
 * one flag by its exact key, and a walk over every key and flag pair through a callback. The table
 * is built once by the static field initializer and is never replaced. No member here adds or
 * removes keys, so callers always see exactly the keys written in the initializer. The table
 * stores object references, so every caller that reads a key gets the same GameFlag instance, and
 * any state held inside a flag is shared by all of them.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Static, with no instance state, so nothing has to be created or set up by the caller before
/// GetFlag or DoForEachFlag is used.
/// </summary>
public static class DataDialoguesFlags
{
    /// <summary>
    /// Returns the GameFlag stored under name, or null when name is not a key. The dictionary uses
    /// the default string comparer, so the match is exact and case-sensitive. For example,
    /// "DIALOGUE_Tomoe-Moira-5" finds an entry while "DIALOGUE_TOMOE-MOIRA-5" returns null. A null
    /// name is not caught here, and the dictionary throws ArgumentNullException for it.
    /// </summary>
    public static GameFlag GetFlag(string name)
    {
        // TryGetValue tests for the key and reads its value in a single hash lookup, rather than
        // ContainsKey followed by the indexer, and it does not throw when the key is missing.
        if (!_flags.TryGetValue(name, out GameFlag value))
        {
            // An unknown key gives null rather than an exception, so callers must check the result
            // before using it. A mistyped key and a key that is simply not in the table look the
            // same to the caller.
            return null;
        }

        // Every hit returns the instance stored in the table, not a new object, so repeated calls
        // with the same key give the same reference.
        return value;
    }

    /// <summary>
    /// Hands each key and its flag to action through TPHelpers.ForEach. The flags passed are the
    /// stored instances, so the callback sees and can affect the same objects that GetFlag returns.
    /// </summary>
    public static void DoForEachFlag(Action<string, GameFlag> action)
    {
        // The table is private, so this helper call is the only way code outside the class can
        // visit all entries without knowing their keys in advance.
        TPHelpers.ForEach<string, GameFlag>(_flags,
            (flagKey, flagValue) =>
            {
                // action is only dereferenced here, inside the callback. A null action is
                // therefore not rejected when DoForEachFlag is called; it fails when the helper
                // first invokes this lambda.
                action(flagKey, flagValue);
            });
    }

    /// <summary>
    /// Filled by the collection initializer, which calls Add once per entry. A repeated key would
    /// make Add throw ArgumentException while the type is being initialized, and that would surface
    /// as a TypeInitializationException on first use of the class. Every key begins with
    /// "DIALOGUE_", while the rest of each key varies in letter case. Every entry is constructed
    /// with false except "DIALOGUE_FREYJA-1", which is constructed with true. readonly stops the
    /// field from being pointed at another dictionary but does not freeze the dictionary's
    /// contents.
    /// </summary>
    private static readonly Dictionary<string, GameFlag> _flags = new Dictionary<string, GameFlag>
    {
        { "DIALOGUE_GAMESCOM_SKIP", new GameFlag(false) },
        { "DIALOGUE_EUSTACHE-SHANAW-1", new GameFlag(false) },
        { "DIALOGUE_YAGHOUB-EUSTACHE-1", new GameFlag(false) },
        { "DIALOGUE_YAGHOUB-KNUT-1", new GameFlag(false) },
        { "DIALOGUE_PARVANEH-EUSTACHE-1", new GameFlag(false) },
        { "DIALOGUE_PARVANEH-ANGELICO-1", new GameFlag(false) },
        { "DIALOGUE_SHANAW-PARVANEH-1", new GameFlag(false) },
        { "DIALOGUE_SHANAW-PARVANEH-2", new GameFlag(false) },
        { "DIALOGUE_SHANAW-GUDRUN-1", new GameFlag(false) },
        { "DIALOGUE_SHANAW-SOLVEIG-1", new GameFlag(false) },
        { "DIALOGUE_KNUT-ANGELICO-1", new GameFlag(false) },
        { "DIALOGUE_KNUT-ANGELICO-2", new GameFlag(false) },
        { "DIALOGUE_KNUT-SOLVEIG-2", new GameFlag(false) },
        { "DIALOGUE_ANGELICO-SOLVEIG-1", new GameFlag(false) },
        { "DIALOGUE_ANGELICO-SHANAW-1", new GameFlag(false) },
        { "DIALOGUE_ANGELICO-SHANAW-2", new GameFlag(false) },
        { "DIALOGUE_CISSE-SOLVEIG-1", new GameFlag(false) },
        { "DIALOGUE_CISSE-SOLVEIG-2", new GameFlag(false) },
        { "DIALOGUE_CISSE-SOLVEIG-3", new GameFlag(false) },
        { "DIALOGUE_CISSE-SOLVEIG-4", new GameFlag(false) },
        { "DIALOGUE_CISSE-KNUT-1", new GameFlag(false) },
        { "DIALOGUE_TOMOE-YAGHOUB-1", new GameFlag(false) },
        { "DIALOGUE_TOMOE-YAGHOUB-2", new GameFlag(false) },
        { "DIALOGUE_TOMOE-YAGHOUB-3", new GameFlag(false) },
        { "DIALOGUE_GUDRUN-KNUT-1", new GameFlag(false) },
        { "DIALOGUE_GUDRUN-PARVANEH-1", new GameFlag(false) },
        { "DIALOGUE_GUDRUN-CISSE-1", new GameFlag(false) },
        { "DIALOGUE_SOLVEIG-GUDRUN-1", new GameFlag(false) },
        { "DIALOGUE_Tomoe-Moira-5", new GameFlag(false) },
        { "DIALOGUE_Tomoe-Moira-6", new GameFlag(false) },
        { "DIALOGUE_Tomoe-Moira-7", new GameFlag(false) },
        { "DIALOGUE_Tomoe-Moira-8", new GameFlag(false) },
        { "DIALOGUE_Tomoe-Moira-9", new GameFlag(false) },
        { "DIALOGUE_YAGHOUB-EIRIK-7", new GameFlag(false) },
        { "DIALOGUE_YAGHOUB-EIRIK-8", new GameFlag(false) },
        { "DIALOGUE_YAGHOUB-EIRIK-9", new GameFlag(false) },
        { "DIALOGUE_YAGHOUB-EIRIK-10", new GameFlag(false) },
        { "DIALOGUE_EustacheAccused", new GameFlag(false) },
        { "DIALOGUE_EustacheFollowed", new GameFlag(false) },
        { "DIALOGUE_TomoeFoundEustache", new GameFlag(false) },
        { "DIALOGUE_DOG-1", new GameFlag(false) },
        { "DIALOGUE_DOG-2", new GameFlag(false) },
        { "DIALOGUE_DOG-3", new GameFlag(false) },
        { "DIALOGUE_DOG-4", new GameFlag(false) },
        { "DIALOGUE_FREYJA-1", new GameFlag(true) },
        { "DIALOGUE_FREYJA-2", new GameFlag(false) },
        { "DIALOGUE_GUDRUN-JARL-DIED", new GameFlag(false) },
        { "DIALOGUE_EUSTACHE-FOUND", new GameFlag(false) },
        { "DIALOGUE_MOIRA-EIRIK-1", new GameFlag(false) },
        { "DIALOGUE_MOIRA-EIRIK-2", new GameFlag(false) },
        { "DIALOGUE_MOIRA-EIRIK-3", new GameFlag(false) },
        { "DIALOGUE_MOIRA-EIRIK-4", new GameFlag(false) },
        { "DIALOGUE_MOIRA-EIRIK-LIE", new GameFlag(false) },
        { "DIALOGUE_MOIRA-BLOD-BASTARD", new GameFlag(false) },
        { "DIALOGUE_EIRIK-BASTARD-REVEAL", new GameFlag(false) },
        { "DIALOGUE_BLOD-EIRIK-1", new GameFlag(false) },
        { "DIALOGUE_BLOD-EIRIK-2", new GameFlag(false) },
        { "DIALOGUE_BLOD-EIRIK-3", new GameFlag(false) },
        { "DIALOGUE_BLOD-EIRIK-4", new GameFlag(false) },
        { "DIALOGUE_BLOD-EIRIK-5", new GameFlag(false) },
        { "DIALOGUE_BLOD-EIRIK-6", new GameFlag(false) },
        { "DIALOGUE_SOLVEIG-EIRIK-1", new GameFlag(false) },
        { "DIALOGUE_SOLVEIG-BLOD-1", new GameFlag(false) },
        { "DIALOGUE_SOLVEIG-MOIRA-1", new GameFlag(false) },
        { "DIALOGUE_SOLVEIG-KARI-1", new GameFlag(false) },
        { "DIALOGUE_SOLVEIG-FAMILY-1", new GameFlag(false) },
        { "DIALOGUE_SOLVEIG-EIRIK-2", new GameFlag(false) },
        { "DIALOGUE_SOLVEIG-BLOD-2", new GameFlag(false) },
        { "DIALOGUE_SOLVEIG-BLOD-3", new GameFlag(false) },
        { "DIALOGUE_SOLVEIG-KARI-2", new GameFlag(false) },
        { "DIALOGUE_SOLVEIG-KARI-3", new GameFlag(false) },
        { "DIALOGUE_SOLVEIG-BLOD-4", new GameFlag(false) },
        { "DIALOGUE_SOLVEIG-FAMILY-2", new GameFlag(false) },
        { "DIALOGUE_SOLVEIG-BLOD-5", new GameFlag(false) },
        { "DIALOGUE_SOLVEIG-BLOD-6", new GameFlag(false) },
        { "DIALOGUE_SOLVEIG-BLOD-7", new GameFlag(false) },
        { "DIALOGUE_SOLVEIG-KNUT-1", new GameFlag(false) },
        { "DIALOGUE_SOLVEIG-KNUT-2", new GameFlag(false) },
        { "DIALOGUE_SOLVEIG-FAMILY-3", new GameFlag(false) },
        { "DIALOGUE_KNUT-EIRIK-1", new GameFlag(false) },
        { "DIALOGUE_KNUT-BLOD-1", new GameFlag(false) },
        { "DIALOGUE_KNUT-KARI-1", new GameFlag(false) },
        { "DIALOGUE_KNUT-MOIRA-1", new GameFlag(false) },
        { "DIALOGUE_KNUT-EIRIK-2", new GameFlag(false) },
        { "DIALOGUE_KNUT-BLOD-2", new GameFlag(false) },
        { "DIALOGUE_KNUT-KARI-2", new GameFlag(false) },
        { "DIALOGUE_KNUT-MOIRA-2", new GameFlag(false) },
        { "DIALOGUE_KNUT-FAMILY-1", new GameFlag(false) },
        { "DIALOGUE_KNUT-EIRIK-3", new GameFlag(false) },
        { "DIALOGUE_KNUT-EIRIK-4", new GameFlag(false) },
        { "DIALOGUE_KNUT-MOIRA-CLASH", new GameFlag(false) },
        { "DIALOGUE_KNUT-EIRIK-5", new GameFlag(false) },
        { "DIALOGUE_KNUT-SOLVEIG-1", new GameFlag(false) },
        { "DIALOGUE_GUDRUN-EIRIK-1", new GameFlag(false) },
        { "DIALOGUE_GUDRUN-BLOD-1", new GameFlag(false) },
        { "DIALOGUE_GUDRUN-MOIRA-1", new GameFlag(false) },
        { "DIALOGUE_GUDRUN-KARI-1", new GameFlag(false) },
        { "DIALOGUE_GUDRUN-FAMILY-2", new GameFlag(false) },
        { "DIALOGUE_GUDRUN-EIRIK-2", new GameFlag(false) },
        { "DIALOGUE_GUDRUN-BLOD-2", new GameFlag(false) },
        { "DIALOGUE_GUDRUN-KARI-2", new GameFlag(false) },
        { "DIALOGUE_GUDRUN-MOIRA-2", new GameFlag(false) },
        { "DIALOGUE_GUDRUN-BLOD-3", new GameFlag(false) },
        { "DIALOGUE_GUDRUN-MOIRA-3", new GameFlag(false) },
        { "DIALOGUE_GUDRUN-MOIRA-4", new GameFlag(false) },
        { "DIALOGUE_GUDRUN-MOIRA-5", new GameFlag(false) },
        { "DIALOGUE_GUDRUN-MOIRA-5B", new GameFlag(false) },
        { "DIALOGUE_GUDRUN-MOIRA-6", new GameFlag(false) },
        { "DIALOGUE_GUDRUN-MOIRA-7", new GameFlag(false) },
        { "DIALOGUE_CISSE-FAMILY-1", new GameFlag(false) },
        { "DIALOGUE_CISSE-FAMILY-2", new GameFlag(false) },
        { "DIALOGUE_CISSE-FAMILY-3", new GameFlag(false) },
        { "DIALOGUE_CISSE-EIRIK-1", new GameFlag(false) },
        { "DIALOGUE_CISSE-EIRIK-2", new GameFlag(false) },
        { "DIALOGUE_CISSE-EIRIK-3", new GameFlag(false) },
        { "DIALOGUE_CISSE-BLODEUWEDD-1", new GameFlag(false) },
        { "DIALOGUE_CISSE-BLODEUWEDD-2", new GameFlag(false) },
        { "DIALOGUE_CISSE-BLODEUWEDD-3", new GameFlag(false) },
        { "DIALOGUE_CISSE-MOIRA-1", new GameFlag(false) },
        { "DIALOGUE_CISSE-MOIRA-2", new GameFlag(false) },
        { "DIALOGUE_CISSE-MOIRA-3", new GameFlag(false) },
        { "DIALOGUE_CISSE-KARI-1", new GameFlag(false) },
        { "DIALOGUE_CISSE-KARI-2", new GameFlag(false) },
        { "DIALOGUE_CISSE-KARI-3", new GameFlag(false) },
        { "DIALOGUE_CISSE-HUNGER-1", new GameFlag(false) },
        { "DIALOGUE_CISSE-HUNGER-2", new GameFlag(false) },
        { "DIALOGUE_CISSE-HUNGER-3", new GameFlag(false) },
        { "DIALOGUE_CISSE-HUNGER-4", new GameFlag(false) },
        { "DIALOGUE_CISSE-MOIRA-4", new GameFlag(false) },
        { "DIALOGUE_CISSE-MOIRA-5", new GameFlag(false) },
        { "DIALOGUE_CISSE-MOIRA-6", new GameFlag(false) },
        { "DIALOGUE_CISSE-MOIRA-7", new GameFlag(false) },
        { "DIALOGUE_CISSE-MOIRA-8", new GameFlag(false) },
        { "DIALOGUE_Eustache-1", new GameFlag(false) },
        { "DIALOGUE_Eustache-2", new GameFlag(false) },
        { "DIALOGUE_Eustache-3", new GameFlag(false) },
        { "DIALOGUE_Eustache-4", new GameFlag(false) },
        { "DIALOGUE_Eustache-5", new GameFlag(false) },
        { "DIALOGUE_Eustache-6", new GameFlag(false) },
        { "DIALOGUE_Eustache-7", new GameFlag(false) },
        { "DIALOGUE_Eustache-8", new GameFlag(false) },
        { "DIALOGUE_Eustache-9", new GameFlag(false) },
        { "DIALOGUE_Eustache-10", new GameFlag(false) },
        { "DIALOGUE_EUSTACHE-STEAL-1", new GameFlag(false) },
        { "DIALOGUE_EUSTACHE-STEAL-2", new GameFlag(false) },
        { "DIALOGUE_EUSTACHE-STEAL-3", new GameFlag(false) },
        { "DIALOGUE_EUSTACHE-NEW-BLOD-1", new GameFlag(false) },
        { "DIALOGUE_EUSTACHE-NEW-BLOD-2", new GameFlag(false) },
        { "DIALOGUE_EUSTACHE-NEW-BLOD-3", new GameFlag(false) },
        { "DIALOGUE_EUSTACHE-NEW-BLOD-4", new GameFlag(false) },
        { "DIALOGUE_EUSTACHE-NEW-BLOD-5", new GameFlag(false) },
        { "DIALOGUE_EUSTACHE-NEW-BLOD-6", new GameFlag(false) },
        { "DIALOGUE_EUSTACHE-NEW-BLOD-7", new GameFlag(false) },
        { "DIALOGUE_EUSTACHE-NEW-BLOD-8", new GameFlag(false) },
        { "DIALOGUE_EUSTACHE-NEW-BLOD-9", new GameFlag(false) },
        { "DIALOGUE_Shanaw-Fam-1", new GameFlag(false) },
        { "DIALOGUE_Shanaw-Blod-1", new GameFlag(false) },
        { "DIALOGUE_Shanaw-Blod-2", new GameFlag(false) },
        { "DIALOGUE_Shanaw-Blod-3", new GameFlag(false) },
        { "DIALOGUE_Shanaw-Moira-1", new GameFlag(false) },
        { "DIALOGUE_Shanaw-Moira-2", new GameFlag(false) },
        { "DIALOGUE_Shanaw-Kari-1", new GameFlag(false) },
        { "DIALOGUE_Shanaw-Kari-2", new GameFlag(false) },
        { "DIALOGUE_Shanaw-Kari-3", new GameFlag(false) },
        { "DIALOGUE_Shanaw-Kari-4", new GameFlag(false) },
        { "DIALOGUE_Shanaw-Kari-5", new GameFlag(false) },
        { "DIALOGUE_Shanaw-Kari-6", new GameFlag(false) },
        { "DIALOGUE_Shanaw-Kari-7", new GameFlag(false) },
        { "DIALOGUE_Shanaw-Kari-8", new GameFlag(false) },
        { "DIALOGUE_Shanaw-Secret", new GameFlag(false) },

        { "DIALOGUE_Angel-Eirik-1", new GameFlag(false) },
        { "DIALOGUE_Angel-Eirik-2", new GameFlag(false) },
        { "DIALOGUE_Angel-Moira-1", new GameFlag(false) },
        { "DIALOGUE_Angel-Blod-1", new GameFlag(false) },
        { "DIALOGUE_Angel-Kari-1", new GameFlag(false) },
        { "DIALOGUE_Angel-Kari-2", new GameFlag(false) },
        { "DIALOGUE_ANGELICO-FAMILY-2", new GameFlag(false) },
        { "DIALOGUE_ANGELICO-PROWL-1", new GameFlag(false) },
        { "DIALOGUE_ANGELICO-PROWL-2", new GameFlag(false) },
        { "DIALOGUE_ANGELICO-PROWL-3", new GameFlag(false) },
        { "DIALOGUE_ANGELICO-PROWL-4", new GameFlag(false) },
        { "DIALOGUE_ANGELICO-ASSASSIN-1", new GameFlag(false) },
        { "DIALOGUE_ANGELICO-ASSASSIN-2", new GameFlag(false) },
        { "DIALOGUE_ANGELICO-PROWL-5", new GameFlag(false) },

        { "DIALOGUE_ANGELICO-POST-ASS-1", new GameFlag(false) },
        { "DIALOGUE_ANGELICO-POST-ASS-2", new GameFlag(false) },

        { "DIALOGUE_ANGELICO-KARI-3", new GameFlag(false) },
        { "DIALOGUE_ANGELICO-KARI-4", new GameFlag(false) },
        { "DIALOGUE_ANGELICO-MOIRA-4", new GameFlag(false) },
        { "DIALOGUE_ANGELICO-KARI-5", new GameFlag(false) },
        { "DIALOGUE_ANGELICO-KARI-6", new GameFlag(false) },
        { "DIALOGUE_ANGELICO-KARI-7", new GameFlag(false) },
        { "DIALOGUE_ANGELICO-KARI-8", new GameFlag(false) },
        { "DIALOGUE_ANGELICO-KARI-9", new GameFlag(false) },

        { "DIALOGUE_Yag-Moira-1", new GameFlag(false) },
        { "DIALOGUE_Yag-Blod-1", new GameFlag(false) },
        { "DIALOGUE_Yag-Kari-1", new GameFlag(false) },
        { "DIALOGUE_YAGHOUB-EIRIK-2", new GameFlag(false) },
        { "DIALOGUE_YAGHOUB-EIRIK-3", new GameFlag(false) },
        { "DIALOGUE_YAGHOUB-BLOD-2", new GameFlag(false) },
        { "DIALOGUE_YAGHOUB-BLOD-3", new GameFlag(false) },
        { "DIALOGUE_YAGHOUB-KARI-2", new GameFlag(false) },
        { "DIALOGUE_YAGHOUB-KARI-3", new GameFlag(false) },
        { "DIALOGUE_YAGHOUB-FAMILY-1", new GameFlag(false) },
        { "DIALOGUE_YAGHOUB-FAMILY-2", new GameFlag(false) },
        { "DIALOGUE_YAGHOUB-SNEAK-1", new GameFlag(false) },
        { "DIALOGUE_YAGHOUB-EIRIK-4", new GameFlag(false) },
        { "DIALOGUE_YAGHOUB-EIRIK-5", new GameFlag(false) },
        { "DIALOGUE_YAGHOUB-SNEAK-2", new GameFlag(false) },
        { "DIALOGUE_YAGHOUB-EIRIK-6", new GameFlag(false) },
        { "DIALOGUE_YAGHOUB-EIRIK-CONFESSION", new GameFlag(false) },
        { "DIALOGUE_YAGHOUB-EIRIK-BASTARD", new GameFlag(false) },
        { "DIALOGUE_YAGHOUB-EIRIK-ASSASSIN", new GameFlag(false) },
        { "DIALOGUE_YAGHOUB-MOIRA-2", new GameFlag(false) },
        { "DIALOGUE_YAGHOUB-MOIRA-3", new GameFlag(false) },
        { "DIALOGUE_YAGHOUB-MOIRA-4", new GameFlag(false) },
        { "DIALOGUE_YAGHOUB-MOIRA-5", new GameFlag(false) },
        { "DIALOGUE_YAGHOUB-MOIRA-6", new GameFlag(false) },

        { "DIALOGUE_Parvaneh-Moira-1", new GameFlag(false) },
        { "DIALOGUE_Parvaneh-Blod-1", new GameFlag(false) },
        { "DIALOGUE_Parvaneh-Kari-1", new GameFlag(false) },

        { "DIALOGUE_PARVANEH-EIRIK-2", new GameFlag(false) },
        { "DIALOGUE_PARVANEH-MOIRA-2", new GameFlag(false) },
        { "DIALOGUE_PARVANEH-BLOD-2", new GameFlag(false) },
        { "DIALOGUE_PARVANEH-KARI-2", new GameFlag(false) },
        { "DIALOGUE_PARVANEH-MOIRA-3", new GameFlag(false) },
        { "DIALOGUE_PARVANEH-BLOD-3", new GameFlag(false) },

        // Gossip List.
        { "DIALOGUE_PARVANEH-GOSSIP-KARI", new GameFlag(false) },
        { "DIALOGUE_PARVANEH-GOSSIP-MOIRA", new GameFlag(false) },
        { "DIALOGUE_PARVANEH-GOSSIP-EIRIK", new GameFlag(false) },
        { "DIALOGUE_PARVANEH-GOSSIP-BLOD-ANGELICO", new GameFlag(false) },
        { "DIALOGUE_PARVANEH-GOSSIP-MOIRA-TOMOE", new GameFlag(false) },
        { "DIALOGUE_PARVANEH-GOSSIP-KARI-YAGHOUB", new GameFlag(false) },

        { "DIALOGUE_PARVANEH-GAMES-1", new GameFlag(false) },
        { "DIALOGUE_PARVANEH-GAMES-2", new GameFlag(false) },
        { "DIALOGUE_PARVANEH-EIRIK-3", new GameFlag(false) },
        { "DIALOGUE_PARVANEH-EIRIK-4", new GameFlag(false) },
        { "DIALOGUE_PARVANEH-EIRIK-5", new GameFlag(false) },
        { "DIALOGUE_PARVANEH-EIRIK-6", new GameFlag(false) },
        { "DIALOGUE_PARVANEH-EIRIK-7", new GameFlag(false) },
        { "DIALOGUE_PARVANEH-EIRIK-8", new GameFlag(false) },
        { "DIALOGUE_PARVANEH-EIRIK-9", new GameFlag(false) },

        { "DIALOGUE_Tomoe-1", new GameFlag(false) },
        { "DIALOGUE_Tomoe-2", new GameFlag(false) },

        { "DIALOGUE_Tomoe-Kari-1", new GameFlag(false) },
        { "DIALOGUE_Tomoe-Kari-2", new GameFlag(false) },
        { "DIALOGUE_Tomoe-Kari-3", new GameFlag(false) },
        { "DIALOGUE_Tomoe-Kari-4", new GameFlag(false) },
        { "DIALOGUE_Tomoe-Kari-5", new GameFlag(false) },
        { "DIALOGUE_Tomoe-Kari-6", new GameFlag(false) },
        { "DIALOGUE_Tomoe-Moira-1", new GameFlag(false) },
        { "DIALOGUE_Tomoe-Moira-2", new GameFlag(false) },
        { "DIALOGUE_Tomoe-Moira-3", new GameFlag(false) },
        { "DIALOGUE_Tomoe-Moira-4", new GameFlag(false) },
    };
}

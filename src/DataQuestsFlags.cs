using System;
using System.Collections.Generic;

/// <summary>
/// Holds one GameFlag per quest ("QUEST_" plus the quest id): set when the quest is given. DataQuests
/// reads them to know which quests are shown.
/// The set of keys is fixed; only the state held inside each GameFlag changes. Every flag starts
/// cleared (the default settings of a GameFlag).
/// </summary>
public static class DataQuestsFlags
{
    /// <summary>
    /// The shared GameFlag stored under name, or null when the key is not registered (keys are
    /// case-sensitive).
    /// </summary>
    public static GameFlag GetFlag(string name)
    {
        GameFlag value;
        if (!_flags.TryGetValue(name, out value))
        {
            return null;
        }
        return value;
    }

    /// <summary>
    /// Calls action once for every registered key with its shared GameFlag, in no set order.
    /// </summary>
    public static void DoForEachFlag(Action<string, GameFlag> action)
    {
        TPHelpers.ForEach<string, GameFlag>(_flags,
            (flagKey, flagValue) =>
            {
                action(flagKey, flagValue);
            });
    }

    /// <summary>
    /// The quests the code names (the new game effects and the conditions).
    /// </summary>
    private static readonly Dictionary<string, GameFlag> _flags = new Dictionary<string, GameFlag>
    {
        { "QUEST_ELOF-STEP-3", new GameFlag(false) },
        { "QUEST_FREYJA-STEP-2", new GameFlag(false) },
        { "QUEST_GENERAL-CAMP-1", new GameFlag(false) },
        { "QUEST_GENERAL-STEP-1", new GameFlag(false) },
    };
}

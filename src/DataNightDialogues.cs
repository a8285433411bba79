/*
 * Routes every dialogue query and save/load call to either the endless or the story dialogue
 * table, choosing by the _EndlessMode flag of the Logic singleton at the moment of each call.
 * Nothing is stored here, so the mode active when the call is made decides which table answers.
 * The id set produced by GetAlreadyPlayedDialoguesIds should be handed back to ResetDialogues
 * while the same mode is active, or it will be applied to the other table's dialogues.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

public static class DataNightDialogues
{
    /// <summary>
    /// Both limits are read again from the flag on each access, so a mode change takes effect on
    /// the next read with nothing cached.
    /// </summary>
    public static int __MaxNightDialogues => TPSingleton<Logic>.Get(log: false)._EndlessMode ? DataNightDialogues_Endless.__MaxNightDialogues : DataNightDialogues_Story.__MaxNightDialogues;
    public static int __MaxMidDayDialogues => TPSingleton<Logic>.Get(log: false)._EndlessMode ? DataNightDialogues_Endless.__MaxMidDayDialogues : DataNightDialogues_Story.__MaxMidDayDialogues;
    public static List<DataNightDialogue> GetMandatoryDialoguesForThisNight()
    {
        return TPSingleton<Logic>.Get(log: false)._EndlessMode ? DataNightDialogues_Endless.GetMandatoryDialoguesForThisNight() : DataNightDialogues_Story.GetMandatoryDialoguesForThisNight();
    }
    public static DataNightDialogue GetOneNormalDialogueForThisNight()
    {
        return TPSingleton<Logic>.Get(log: false)._EndlessMode ? DataNightDialogues_Endless.GetOneNormalDialogueForThisNight() : DataNightDialogues_Story.GetOneNormalDialogueForThisNight();
    }
    public static List<DataNightDialogue> GetMandatoryDialoguesForThisMidDay()
    {
        return TPSingleton<Logic>.Get(log: false)._EndlessMode ? DataNightDialogues_Endless.GetMandatoryDialoguesForThisMidDay() : DataNightDialogues_Story.GetMandatoryDialoguesForThisMidDay();
    }
    public static DataNightDialogue GetOneNormalDialogueForThisMidDay()
    {
        return TPSingleton<Logic>.Get(log: false)._EndlessMode ? DataNightDialogues_Endless.GetOneNormalDialogueForThisMidDay() : DataNightDialogues_Story.GetOneNormalDialogueForThisMidDay();
    }
    public static List<DataNightDialogue> GetAnimosityDialogues()
    {
        return TPSingleton<Logic>.Get(log: false)._EndlessMode ? DataNightDialogues_Endless.GetAnimosityDialogues() : DataNightDialogues_Story.GetAnimosityDialogues();
    }
    #region Save/Load dialogues
    public static HashSet<int> GetAlreadyPlayedDialoguesIds()
    {
        return TPSingleton<Logic>.Get(log: false)._EndlessMode ? DataNightDialogues_Endless.GetAlreadyPlayedDialoguesIds() : DataNightDialogues_Story.GetAlreadyPlayedDialoguesIds();
    }

    /// <summary>
    /// Passing the set returned by GetAlreadyPlayedDialoguesIds restores which dialogues are spent;
    /// the selected table decides how a null set is handled.
    /// </summary>
    public static void ResetDialogues(HashSet<int> loadedData)
    {
        if (TPSingleton<Logic>.Get(log: false)._EndlessMode)
            DataNightDialogues_Endless.ResetDialogues(loadedData);
        else
            DataNightDialogues_Story.ResetDialogues(loadedData);
    }
    #endregion

    #region Public enum
    /// <summary>
    /// Keys the dialogue pools; the endless table sends any value it has no case for, Night
    /// included, to its night pool.
    /// </summary>
    public enum E_DialogueType
    {
        Night,
        NightMandatory,
        MidDay,
        Animosity,
        MidDayMandatory
    }
    #endregion
}

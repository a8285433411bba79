/*
 * Holds the endless-mode dialogue pools as static lists and answers the queries that
 * DataNightDialogues forwards here. GetDialogues maps a dialogue type to its pool,
 * GetPlayableDialogues filters that pool by CanBePlayed, and the public getters return either the
 * whole filtered list or one random entry. They give null rather than an empty list when nothing
 * qualifies. The static constructor builds the midday mandatory and animosity pools. Whether an
 * entry has been played is kept on the DataNightDialogue objects themselves, saved as a set of ids
 * and restored through ResetDialogues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static TPHelpers;

public static class DataNightDialogues_Endless
{
    public const int __MaxNightDialogues = 2; //Max dialogues between 2 nights 
    public const int __MaxMidDayDialogues = 1; //Max dialogues between day and midday

    static private readonly List<DataNightDialogue> _nightMandatoryDialogues = new List<DataNightDialogue>(); // These dialogues are forced when conditions are met. Only played once. 
    /// <summary>
    /// Nothing in this class adds to this list, so GetOneNormalDialogueForThisNight returns null
    /// while it stays empty.
    /// </summary>
    static private readonly List<DataNightDialogue> _nightDialogues = new List<DataNightDialogue>();
    /// <summary>
    /// Assigned only in the static constructor, unlike the pools initialised inline.
    /// </summary>
    static private readonly List<DataNightDialogue> _midDayMandatoryDialogues;
    static private readonly List<DataNightDialogue> _midDayDialogues = new List<DataNightDialogue>();
    /// <summary>
    /// Assigned in the static constructor from the ten midday animosity entries.
    /// </summary>
    static private readonly List<DataNightDialogue> _animosityDialogues;

    /// <summary>
    /// Any type without its own case, Night included, falls to the default branch and gets the
    /// night pool.
    /// </summary>
    static private List<DataNightDialogue> GetDialogues(DataNightDialogues.E_DialogueType type)
    {
        switch (type)
        {
            case DataNightDialogues.E_DialogueType.Animosity:
                {
                    return _animosityDialogues;
                }
            case DataNightDialogues.E_DialogueType.NightMandatory:
                {
                    return _nightMandatoryDialogues;
                }
            case DataNightDialogues.E_DialogueType.MidDayMandatory:
                {
                    return _midDayMandatoryDialogues;
                }
            case DataNightDialogues.E_DialogueType.MidDay:
                {
                    return _midDayDialogues;
                }
            default:
                return _nightDialogues;
        }
    }

    static private List<DataNightDialogue> GetPlayableDialogues(DataNightDialogues.E_DialogueType type)
    {
        List<DataNightDialogue> dialogues = GetDialogues(type);

        // Null here means the pool itself is missing, which differs from an existing pool with
        // nothing playable; that case returns an empty list instead.
        if (dialogues == null)
            return null;

        // A new list is built on each call, so callers never hold the static pool and changes to
        // the result leave the pool untouched.
        List<DataNightDialogue> list = new List<DataNightDialogue>();
        for (int i = 0; i < dialogues.Count; ++i)
        {
            // Null entries are skipped so CanBePlayed is never called on them.
            if (dialogues[i] == null)
                continue;

            if (dialogues[i].CanBePlayed())
                list.Add(dialogues[i]);
        }

        return list;
    }

    /// <summary>
    /// Returns null instead of an empty list when no mandatory night entry passes CanBePlayed, so
    /// callers only need a null check.
    /// </summary>
    static public List<DataNightDialogue> GetMandatoryDialoguesForThisNight()
    {
        List<DataNightDialogue> playableDialogues = GetPlayableDialogues(DataNightDialogues.E_DialogueType.NightMandatory);
        if (playableDialogues != null && playableDialogues.Count > 0)
            return playableDialogues;

        return null;
    }

    /// <summary>
    /// Picks one entry with RandomElement from the playable ones; with none playable it returns
    /// null.
    /// </summary>
    static public DataNightDialogue GetOneNormalDialogueForThisNight()
    {
        List<DataNightDialogue> playableDialogues = GetPlayableDialogues(DataNightDialogues.E_DialogueType.Night);
        if (playableDialogues != null && playableDialogues.Count > 0)
            return playableDialogues.RandomElement();

        return null;
    }

    static public List<DataNightDialogue> GetMandatoryDialoguesForThisMidDay()
    {
        List<DataNightDialogue> playableDialogues = GetPlayableDialogues(DataNightDialogues.E_DialogueType.MidDayMandatory);
        if (playableDialogues != null && playableDialogues.Count > 0)
            return playableDialogues;

        return null;
    }

    /// <summary>
    /// Same as the night version but over the midday pool.
    /// </summary>
    static public DataNightDialogue GetOneNormalDialogueForThisMidDay()
    {
        List<DataNightDialogue> playableDialogues = GetPlayableDialogues(DataNightDialogues.E_DialogueType.MidDay);
        if (playableDialogues != null && playableDialogues.Count > 0)
            return playableDialogues.RandomElement();

        return null;
    }

    /// <summary>
    /// Returns every animosity entry that passes CanBePlayed, for example several threshold entries
    /// at once, or null when none do.
    /// </summary>
    static public List<DataNightDialogue> GetAnimosityDialogues()
    {
        List<DataNightDialogue> playableDialogues = GetPlayableDialogues(DataNightDialogues.E_DialogueType.Animosity);
        if (playableDialogues != null && playableDialogues.Count > 0)
            return playableDialogues;

        return null;
    }

    /// <summary>
    /// Builds the save data: the ids of entries whose _CanBeTriggered is false, gathered across all
    /// five pools. The HashSet keeps an id only once even if it appears in more than one pool.
    /// </summary>
    static public HashSet<int> GetAlreadyPlayedDialoguesIds()
    {
        HashSet<int> list = new HashSet<int>();

        for (int i = 0; i < _nightDialogues.Count; ++i)
        {
            if (_nightDialogues[i]._CanBeTriggered == false)
                list.Add(_nightDialogues[i]._Id);
        }

        for (int i = 0; i < _nightMandatoryDialogues.Count; ++i)
        {
            if (_nightMandatoryDialogues[i]._CanBeTriggered == false)
                list.Add(_nightMandatoryDialogues[i]._Id);
        }

        for (int i = 0; i < _midDayDialogues.Count; ++i)
        {
            if (_midDayDialogues[i]._CanBeTriggered == false)
                list.Add(_midDayDialogues[i]._Id);
        }

        for (int i = 0; i < _midDayMandatoryDialogues.Count; ++i)
        {
            if (_midDayMandatoryDialogues[i]._CanBeTriggered == false)
                list.Add(_midDayMandatoryDialogues[i]._Id);
        }

        for (int i = 0; i < _animosityDialogues.Count; ++i)
        {
            if (_animosityDialogues[i]._CanBeTriggered == false)
                list.Add(_animosityDialogues[i]._Id);
        }

        return list;
    }

    /// <summary>
    /// Restores state from a saved id set: each non-null entry is made triggerable unless its id is
    /// in loadedData, and a null set makes every entry triggerable. For example, with {815}, entry
    /// 815 is reset with false and entries 819 to 828 with true.
    /// </summary>
    static public void ResetDialogues(HashSet<int> loadedData)
    {
        for (int i = 0; i < _nightDialogues.Count; ++i)
        {
            if (_nightDialogues[i] != null)
                _nightDialogues[i].ResetCanBeTriggered(loadedData == null || !loadedData.Contains(_nightDialogues[i]._Id));
        }
        for (int i = 0; i < _nightMandatoryDialogues.Count; ++i)
        {
            if (_nightMandatoryDialogues[i] != null)
                _nightMandatoryDialogues[i].ResetCanBeTriggered(loadedData == null || !loadedData.Contains(_nightMandatoryDialogues[i]._Id));
        }
        for (int i = 0; i < _midDayDialogues.Count; ++i)
        {
            if (_midDayDialogues[i] != null)
                _midDayDialogues[i].ResetCanBeTriggered(loadedData == null || !loadedData.Contains(_midDayDialogues[i]._Id));
        }
        for (int i = 0; i < _midDayMandatoryDialogues.Count; ++i)
        {
            if (_midDayMandatoryDialogues[i] != null)
                _midDayMandatoryDialogues[i].ResetCanBeTriggered(loadedData == null || !loadedData.Contains(_midDayMandatoryDialogues[i]._Id));
        }
        for (int i = 0; i < _animosityDialogues.Count; ++i)
        {
            if (_animosityDialogues[i] != null)
                _animosityDialogues[i].ResetCanBeTriggered(loadedData == null || !loadedData.Contains(_animosityDialogues[i]._Id));
        }
    }

    /// <summary>
    /// Runs once before the class is first used. It creates one midday mandatory entry, 815, and
    /// ten animosity entries, 819 to 828, whose thresholds rise by 10 from 10 to 100, each compared
    /// with MoreEqual. Only 815 has SetRetriggerable chained on it.
    /// </summary>
    static DataNightDialogues_Endless()
    {
        // Midday mandatory
        _midDayMandatoryDialogues = new List<DataNightDialogue>
        {
            new DataNightDialogue(815, new DataConditionList(new DataCondition[] {new DataCond_TributeDayNumber(TPHelpers.E_GenericComparison.MoreEqual, true)})).SetRetriggerable(),
        };

        // Midday animosity
        List<DataNightDialogue> middayAnimosity = new List<DataNightDialogue>
        {
            new DataNightDialogue(819, new DataConditionList(new DataCondition[] {new DataCond_Animosity(10f, TPHelpers.E_GenericComparison.MoreEqual, true)})),
            new DataNightDialogue(820, new DataConditionList(new DataCondition[] {new DataCond_Animosity(20f, TPHelpers.E_GenericComparison.MoreEqual, true)})),
            new DataNightDialogue(821, new DataConditionList(new DataCondition[] {new DataCond_Animosity(30f, TPHelpers.E_GenericComparison.MoreEqual, true)})),
            new DataNightDialogue(822, new DataConditionList(new DataCondition[] {new DataCond_Animosity(40f, TPHelpers.E_GenericComparison.MoreEqual, true)})),
            new DataNightDialogue(823, new DataConditionList(new DataCondition[] {new DataCond_Animosity(50f, TPHelpers.E_GenericComparison.MoreEqual, true)})),
            new DataNightDialogue(824, new DataConditionList(new DataCondition[] {new DataCond_Animosity(60f, TPHelpers.E_GenericComparison.MoreEqual, true)})),
            new DataNightDialogue(825, new DataConditionList(new DataCondition[] {new DataCond_Animosity(70f, TPHelpers.E_GenericComparison.MoreEqual, true)})),
            new DataNightDialogue(826, new DataConditionList(new DataCondition[] {new DataCond_Animosity(80f, TPHelpers.E_GenericComparison.MoreEqual, true)})),
            new DataNightDialogue(827, new DataConditionList(new DataCondition[] {new DataCond_Animosity(90f, TPHelpers.E_GenericComparison.MoreEqual, true)})),
            new DataNightDialogue(828, new DataConditionList(new DataCondition[] {new DataCond_Animosity(100f, TPHelpers.E_GenericComparison.MoreEqual, true)})),
        };
        // A static readonly field can be assigned inside the static constructor, so the local list
        // is stored here as the animosity pool.
        _animosityDialogues = middayAnimosity;
    }
}

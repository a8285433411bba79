using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What happened to one character during a run, kept in its saved data and shown by the
/// statistics page and the endings: states, skill checks, traits, fights, camp activities, and how
/// the character ended.
/// </summary>
[Serializable]
public class DataCharacterStatistics
{
    #region Identity

    public Color Color = Color.white;
    public bool Male;

    #endregion

    #region States

    /// <summary>
    /// Per state id, the sum of every increase. Created with the character's states.
    /// </summary>
    public Dictionary<string, float> TotalStateIncrease;

    /// <summary>
    /// Per state id, the highest value reached. Created with the character's states.
    /// </summary>
    public Dictionary<string, float> MaxStateValue;

    #endregion

    #region Skills and traits

    public int SkillCheckCount;
    public int SkillCheckSucceededCount;
    public int TotalTraitsCount;
    public int DiseasesCount;
    public int WoundsCount;

    #endregion

    #region Fights

    public int FightCount;
    public int KillCount;
    public int KoCount;
    public int MaxDamage;
    public int HitCount;
    public int MissCount;
    public int TotalDamageReceived;

    #endregion

    #region Camp

    /// <summary>
    /// Per camp entity (or activity) name, how many times the character worked there.
    /// </summary>
    public Dictionary<string, float> ActivitiesCount = new Dictionary<string, float>();

    #endregion

    #region End

    /// <summary>
    /// Empty while the character lives.
    /// </summary>
    public string DeathCause;
    public int DaysSurvived;
    public int EndingIndex;

    #endregion

    public DataCharacterStatistics()
    {
    }
}

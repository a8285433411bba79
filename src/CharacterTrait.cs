using System.Collections.Generic;
using DeadIn.Battle;
using UnityEngine;

/// <summary>
/// A trait held by one character: the shared DataTrait it comes from, the days it has left and
/// whether the player has seen it. The modifiers it gives are read from its data; a key the data
/// has no entry for falls back to the data's "All" entry (DataTrait.__ALL), then to no effect.
/// </summary>
public class CharacterTrait
{
    #region Fields

    protected CharacterEntity _character;
    protected DataTrait _data;
    protected bool _destroyed;

    #endregion

    #region Constructor

    /// <summary>
    /// A new trait rolls its duration from its data (-1: it never ends) and sets the game flags its
    /// data names. A trait restored from a save (loading) does neither: the save holds its duration
    /// and the flags' values.
    /// </summary>
    public CharacterTrait(CharacterEntity character, DataTrait data, bool loading)
    {
        _character = character;
        _data = data;
        AlreadySeen = false;

        if (loading)
        {
            DurationLeft = -1;
            return;
        }

        DurationLeft = RollDuration(data._Duration);
        ApplyFlags(true);
    }

    #endregion

    #region Accessors

    public CharacterEntity _Character
    {
        get { return _character; }
    }

    public DataTrait _Data
    {
        get { return _data; }
    }

    /// <summary>
    /// Days left before the trait ends; negative for a trait that never ends.
    /// </summary>
    public int DurationLeft
    {
        get;
        set;
    }

    /// <summary>
    /// False until the player has been shown the trait (the character sheet's "new" mark).
    /// </summary>
    public bool AlreadySeen
    {
        get;
        set;
    }

    #endregion

    #region Chains

    /// <summary>
    /// Rolls each trait chained to this event in the data, with its probability, and gives the
    /// character the ones that come up. Returns true if at least one was given.
    /// </summary>
    public bool Chain(E_TraitEvent traitEvent)
    {
        if (_character == null || _data._ChainedTraits == null)
        {
            return false;
        }

        int index = (int)traitEvent;
        if (index < 0 || index >= _data._ChainedTraits.Length || _data._ChainedTraits[index] == null)
        {
            return false;
        }

        // Copied so a chained trait that changes the data's table while it is added cannot break
        // the walk.
        List<KeyValuePair<string, float>> chains = new List<KeyValuePair<string, float>>(_data._ChainedTraits[index]);
        bool chained = false;
        for (int i = 0; i < chains.Count; i++)
        {
            if (!RandomManager.RandomBool(chains[i].Value))
            {
                continue;
            }

            DataTrait chainedData = DataLookup.GetTrait(chains[i].Key);
            if (chainedData == null)
            {
                continue;
            }

            // A trait already held is only given again when it stacks.
            CharacterTrait owned = _character._TraitsManager.GetTrait(chains[i].Key);
            if (owned != null && !chainedData._Stackable)
            {
                continue;
            }

            TPDebug.Log(string.Format("Trait \"{0}\" ({1}) chains to \"{2}\".", _data._ID, traitEvent, chains[i].Key), _character);
            if (_character.AddTrait(chains[i].Key) != null)
            {
                chained = true;
            }
        }

        return chained;
    }

    #endregion

    #region Modifiers

    public DataBattleBuff GetBattleBuff()
    {
        return _data._BattleBuff;
    }

    public DataBattleBuff GetBattleDebuff()
    {
        return _data._BattleDebuff;
    }

    public int GetSkillModifier(string skillID)
    {
        return GetValue(_data._SkillModifiers, skillID, 0);
    }

    /// <summary>
    /// With no skill: the multiplier of the character's own XP. With a skill: the multiplier of
    /// that skill's XP.
    /// </summary>
    public float GetXPGainMultiplier(string skillID)
    {
        if (string.IsNullOrEmpty(skillID))
        {
            return _data._GlobalXPGainMultiplier;
        }
        return GetValue(_data._XPGainMultipliers, skillID, 1f);
    }

    public float GetSkillCategoryXPGainMultiplier(string skillCategoryID)
    {
        return GetValue(_data._SkillCategoryXPGainMultipliers, skillCategoryID, 1f);
    }

    public float GetStateGainMultiplier(string stateID)
    {
        return GetValue(_data._StateGainMultipliers, stateID, 1f);
    }

    public float GetStateLossMultiplier(string stateID)
    {
        return GetValue(_data._StateLossMultipliers, stateID, 1f);
    }

    /// <summary>
    /// The (min, max) change the trait adds to the state over a night.
    /// </summary>
    public Vector2 GetNightStateChangeOffset(string stateID)
    {
        return GetValue(_data._NightStateChangeOffsets, stateID, Vector2.zero);
    }

    public float GetOpinionGainMultiplier()
    {
        return _data._OpinionGainMultiplier;
    }

    public float GetOpinionLossMultiplier()
    {
        return _data._OpinionLossMultiplier;
    }

    #endregion

    #region Achievements

    /// <summary>
    /// A trait that raises skills may push one to its maximum: checks the skills it modifies.
    /// </summary>
    public void CheckMaxedOutSkillAchievement()
    {
        if (_character == null || _data._SkillModifiers == null || !TPSingleton<SteamStatsAndAchievements>.Exist())
        {
            return;
        }

        foreach (KeyValuePair<string, int> modifier in _data._SkillModifiers)
        {
            if (modifier.Value > 0 && modifier.Key != DataTrait.__ALL)
            {
                TPSingleton<SteamStatsAndAchievements>.Get().CheckMaxedOutSkillAchievement(_character, modifier.Key);
            }
        }
    }

    #endregion

    #region End

    /// <summary>
    /// Called when the trait leaves its character: the flags it set are turned back.
    /// </summary>
    public void Destroy()
    {
        if (_destroyed)
        {
            return;
        }

        _destroyed = true;
        ApplyFlags(false);
    }

    #endregion

    #region Helpers

    protected static int RollDuration(Vector2 duration)
    {
        if (duration.x < 0f)
        {
            return -1;
        }
        if (duration.x == duration.y)
        {
            return (int)duration.x;
        }
        return RandomManager.RandomInt((int)duration.x, (int)duration.y);
    }

    /// <summary>
    /// Sets each flag of the data to its value (held) or to the opposite (released).
    /// </summary>
    protected void ApplyFlags(bool held)
    {
        if (_data._Flags == null || !TPSingleton<GameFlags>.Exist())
        {
            return;
        }

        foreach (KeyValuePair<string, bool> flagValue in _data._Flags)
        {
            GameFlag flag = TPSingleton<GameFlags>.Get().GetFlag(flagValue.Key);
            if (flag == null)
            {
                TPDebug.LogWarning(string.Format("Trait \"{0}\": no flag \"{1}\".", _data._ID, flagValue.Key), _character);
                continue;
            }
            flag.value = held ? flagValue.Value : !flagValue.Value;
        }
    }

    protected static T GetValue<T>(Dictionary<string, T> table, string key, T defaultValue)
    {
        if (table == null)
        {
            return defaultValue;
        }

        T value;
        if (key != null && table.TryGetValue(key, out value))
        {
            return value;
        }
        if (table.TryGetValue(DataTrait.__ALL, out value))
        {
            return value;
        }
        return defaultValue;
    }

    #endregion
}

/*
 * Keeps a character's active traits grouped by trait type, adds and removes them, and combines
 * their effects into totals that other systems query. AddTrait and LoadTrait both go through
 * DoAddTrait, but only AddTrait records the new trait and statistics in the character's saved
 * data. Removals go through RemoveTraitAt, which deletes the saved entry. UpdateTraits advances
 * every trait by one day and ends expired ones. While it runs, the _updating flag sends newly
 * added traits to _delayedTraits until the loop finishes. Init must run before any add, remove or
 * update, since those read _character.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CharacterTraitsManager
{
    /// <summary>
    /// Owner set by Init; its saved data is written on AddTrait, on removal and on each daily
    /// duration change.
    /// </summary>
    protected CharacterEntity _character;
    /// <summary>
    /// True only while UpdateTraits walks _traits; DoAddTrait reads it to defer new traits instead
    /// of changing the collections mid-loop.
    /// </summary>
    protected bool _updating;
    /// <summary>
    /// Running count of held traits whose data is marked bad, kept only while the
    /// SteamStatsAndAchievements singleton exists; DoAddTrait compares it with 10.
    /// </summary>
    protected int _negativeTraitsCount;

    /// <summary>
    /// Traits grouped by type; a type may have no key or a null list, which is why readers test
    /// both before use. A stackable trait can appear more than once in its list.
    /// </summary>
    protected Dictionary<E_TraitType, List<CharacterTrait>> _traits =
        new Dictionary<E_TraitType, List<CharacterTrait>>();

    /// <summary>
    /// Traits added during UpdateTraits, appended to _traits once its loop has finished.
    /// </summary>
    protected List<CharacterTrait> _delayedTraits = new List<CharacterTrait>();

    #region Constructors

    public CharacterTraitsManager()
    {
    }

    #endregion

    #region Core Management

    public void Init(CharacterEntity character)
    {
        _character = character;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Adds a new trait and records it in saved data with its starting duration. Returns null, with
    /// nothing saved or counted, when the ID is unknown or a non-stackable copy is already held.
    /// </summary>
    public CharacterTrait AddTrait(string traitID)
    {
        CharacterTrait trait = DoAddTrait(traitID, false);
        if (trait != null)
        {
            _character._SavedData.AddTrait(trait._Data._ID, trait.DurationLeft);
            // Dehydration traits are left out of the total trait count; diseases and wounds also
            // get their own counters.
            if (trait._Data._Type != E_TraitType.Dehydration)
                _character._SavedData.Statistics.TotalTraitsCount++;
            if (trait._Data._Type == E_TraitType.Diseases)
                _character._SavedData.Statistics.DiseasesCount++;
            else if (trait._Data._Type == E_TraitType.Wounds)
                _character._SavedData.Statistics.WoundsCount++;
        }

        return trait;
    }

    /// <summary>
    /// Restores a trait from saved data, so nothing is written back to saved data or statistics.
    /// The saved duration replaces the default one, and the trait is flagged as already seen.
    /// </summary>
    public CharacterTrait LoadTrait(string traitID, int duration)
    {
        CharacterTrait trait = DoAddTrait(traitID, true);
        if (trait != null)
        {
            trait.DurationLeft = duration;
            trait.AlreadySeen = true;
        }

        return trait;
    }

    /// <summary>
    /// Removes the first held trait with this ID, searching every type; for a stackable trait only
    /// one instance goes. Unless dontChain is set, its Removed event chain runs first, while the
    /// trait is still in place. Returns the removed trait, or null with a warning when none
    /// matches.
    /// </summary>
    public CharacterTrait RemoveTrait(string traitID, bool dontChain = false)
    {
        foreach (var keyValue in _traits)
        {
            int index = keyValue.Value.FindIndex(trait => trait._Data._ID == traitID);
            if (index >= 0)
            {
                if (!dontChain)
                    keyValue.Value[index].Chain(E_TraitEvent.Removed);
                TPDebug.Log(string.Format("Trait \"{0}\" removed (chain? {1}).", traitID, !dontChain), _character);
                return RemoveTraitAt(keyValue.Key, index);
            }
        }

        TPDebug.LogWarning(string.Format("TraitsManager.RemoveTrait() => Trait \"{0}\" not found on {1}", traitID,
            _character.name), _character);

        return null;
    }

    /// <summary>
    /// False when the type has no key, a null list or an empty list.
    /// </summary>
    public bool HasAtLeastOneTraitOfType(E_TraitType type)
    {
        return _traits.ContainsKey(type) && _traits[type] != null && _traits[type].Count >= 1;
    }

    /// <summary>
    /// Advances all traits by one day. Returns true if any trait ended or any DayFinished chain
    /// returned true.
    /// </summary>
    public bool UpdateTraits()
    {
        this._updating = true;
        bool traitEnd = false;
        foreach (var keyValue in _traits)
        {
            // Walking each list backwards keeps indices valid when RemoveTraitAt drops element i,
            // since only already visited elements shift.
            for (int i = keyValue.Value.Count - 1; i >= 0; --i)
            {
                // Only positive durations count down, so a trait whose duration is below zero
                // never reaches 0 here and never ends on its own. Example: duration 2 becomes 1 on
                // the first call, where the DayFinished chain runs, then 0 on the second, where
                // the trait ends.
                if (keyValue.Value[i].DurationLeft > 0)
                {
                    keyValue.Value[i].DurationLeft--;
                    // Saved data gets the old value (DurationLeft + 1) and the new one, e.g. 2 and
                    // 1.
                    _character._SavedData.UpdateTrait(
                        keyValue.Value[i]._Data._ID,
                        keyValue.Value[i].DurationLeft + 1,
                        keyValue.Value[i].DurationLeft
                    );
                }

                if (keyValue.Value[i].DurationLeft == 0)
                {
                    // An ended trait is logged and runs its Ended chain while still held. It is
                    // then removed, which also deletes its saved entry.
                    TPSingleton<EffectsLog>.Get()
                        .AddDynamicLogEntry(new DLE_AddTrait(keyValue.Value[i]));
                    keyValue.Value[i].Chain(E_TraitEvent.Ended);
                    RemoveTraitAt(keyValue.Key, i);
                    traitEnd = true;
                }
                else
                    traitEnd |= keyValue.Value[i].Chain(E_TraitEvent.DayFinished);
            }
        }

        this._updating = false;
        // Deferred traits are merged only now, creating the type's list when it has no key or a
        // null one.
        for (int i = 0; i < _delayedTraits.Count; ++i)
        {
            if (!_traits.ContainsKey(_delayedTraits[i]._Data._Type) || _traits[_delayedTraits[i]._Data._Type] == null)
                _traits[_delayedTraits[i]._Data._Type] = new List<CharacterTrait>();
            _traits[_delayedTraits[i]._Data._Type].Add(_delayedTraits[i]);
        }

        // Cleared so the same traits are not added again on the next update.
        _delayedTraits.Clear();

        return traitEnd;
    }

    /// <summary>
    /// Flags every held trait as seen; traits still waiting in _delayedTraits are not touched.
    /// </summary>
    public void MarkAllTraitsAsAlreadySeen()
    {
        foreach (var keyValue in _traits)
            for (int i = keyValue.Value.Count - 1; i >= 0; --i)
                keyValue.Value[i].AlreadySeen = true;
    }

    #endregion

    #region Getter & Setter

    /// <summary>
    /// Exposes the live dictionary, not a copy; changes made through it skip the saved-data and
    /// counter updates.
    /// </summary>
    public Dictionary<E_TraitType, List<CharacterTrait>> _Traits
    {
        get { return _traits; }
    }

    public bool _Updating
    {
        get { return _updating; }
    }


    /// <summary>
    /// Returns the first trait with this ID across all types, or null.
    /// </summary>
    public CharacterTrait GetTrait(string traitID)
    {
        foreach (var keyValue in _traits)
            foreach (CharacterTrait trait in keyValue.Value)
                if (trait._Data._ID == traitID)
                    return trait;

        return null;
    }

    /// <summary>
    /// Sums every trait's modifier for the skill; traits that don't affect it add 0.
    /// </summary>
    public int GetSkillModifier(string skillID)
    {
        int skillModifier = 0;
        foreach (var keyValue in _traits)
            foreach (CharacterTrait trait in keyValue.Value)
                skillModifier += trait.GetSkillModifier(skillID);
        return skillModifier;
    }

    /// <summary>
    /// Same sum, also listing the data of each trait whose modifier is nonzero; the list is new on
    /// every call.
    /// </summary>
    public int GetSkillModifier(string skillID, out List<DataTrait> concernedTraits)
    {
        concernedTraits = new List<DataTrait>();
        int skillModifier = 0;
        foreach (var keyValue in _traits)
            foreach (CharacterTrait trait in keyValue.Value)
            {
                int valueModified = trait.GetSkillModifier(skillID);
                if (valueModified != 0)
                {
                    skillModifier += valueModified;
                    concernedTraits.Add(trait._Data);
                }
            }

        return skillModifier;
    }

    /// <summary>
    /// Multiplies every trait's factor, starting at 1, so factors 1.5 and 0.5 give 0.75; with no
    /// traits the result is 1. The skillID, even when empty, is passed unchanged to each trait.
    /// </summary>
    public float GetXPGainMultiplier(string skillID = "")
    {
        float multi = 1.0f;
        foreach (var keyValue in _traits)
            foreach (CharacterTrait trait in keyValue.Value)
                multi *= trait.GetXPGainMultiplier(skillID);
        return multi;
    }

    /// <summary>
    /// Same product, but only factors that differ from exactly 1.0 are applied and their trait data
    /// listed; skipping factors of 1 leaves the product unchanged.
    /// </summary>
    public float GetXPGainMultiplier(out List<DataTrait> concernedTraits, string skillID = "")
    {
        concernedTraits = new List<DataTrait>();
        float multi = 1.0f;
        foreach (var keyValue in _traits)
            foreach (CharacterTrait trait in keyValue.Value)
            {
                float valueModified = trait.GetXPGainMultiplier(skillID);
                if (valueModified != 1.0f)
                {
                    multi *= valueModified;
                    concernedTraits.Add(trait._Data);
                }
            }

        return multi;
    }

    /// <summary>
    /// Category counterpart of the previous method, built the same way.
    /// </summary>
    public float GetSkillCategoryXPGainMultiplier(out List<DataTrait> concernedTraits, string skillCategoryID = "")
    {
        concernedTraits = new List<DataTrait>();
        float multi = 1.0f;
        foreach (var keyValue in _traits)
        foreach (CharacterTrait trait in keyValue.Value)
        {
            float valueModified = trait.GetSkillCategoryXPGainMultiplier(skillCategoryID);
            if (valueModified != 1.0f)
            {
                multi *= valueModified;
                concernedTraits.Add(trait._Data);
            }
        }

        return multi;
    }

    /// <summary>
    /// Product of every trait's gain factor for the state, 1 when none apply.
    /// </summary>
    public float GetStateGainMultiplier(string stateID)
    {
        float multi = 1.0f;
        foreach (var keyValue in _traits)
            foreach (CharacterTrait trait in keyValue.Value)
                multi *= trait.GetStateGainMultiplier(stateID);
        return multi;
    }

    /// <summary>
    /// Listing overload: only traits whose factor is not exactly 1 are applied and listed.
    /// </summary>
    public float GetStateGainMultiplier(string stateID, out List<DataTrait> concernedTraits)
    {
        concernedTraits = new List<DataTrait>();
        float multi = 1.0f;
        foreach (var keyValue in _traits)
            foreach (CharacterTrait trait in keyValue.Value)
            {
                float valueModified = trait.GetStateGainMultiplier(stateID);
                if (valueModified != 1.0f)
                {
                    multi *= valueModified;
                    concernedTraits.Add(trait._Data);
                }
            }

        return multi;
    }

    /// <summary>
    /// Loss counterpart of GetStateGainMultiplier, built the same way.
    /// </summary>
    public float GetStateLossMultiplier(string stateID)
    {
        float multi = 1.0f;
        foreach (var keyValue in _traits)
            foreach (CharacterTrait trait in keyValue.Value)
                multi *= trait.GetStateLossMultiplier(stateID);
        return multi;
    }

    public float GetStateLossMultiplier(string stateID, out List<DataTrait> concernedTraits)
    {
        concernedTraits = new List<DataTrait>();
        float multi = 1.0f;
        foreach (var keyValue in _traits)
            foreach (CharacterTrait trait in keyValue.Value)
            {
                float valueModified = trait.GetStateLossMultiplier(stateID);
                if (valueModified != 1.0f)
                {
                    multi *= valueModified;
                    concernedTraits.Add(trait._Data);
                }
            }

        return multi;
    }

    /// <summary>
    /// Sums the traits' night offsets for the state component by component, e.g. (1, 2) + (0, -1) =
    /// (1, 1); zero when nothing applies.
    /// </summary>
    public Vector2 GetNightStateChange(string stateID)
    {
        Vector2 changeRange = Vector2.zero;
        foreach (var keyValue in _traits)
        foreach (CharacterTrait trait in keyValue.Value)
            changeRange += trait.GetNightStateChangeOffset(stateID);
        return changeRange;
    }

    /// <summary>
    /// Same sum, listing the data of traits whose offset is not zero.
    /// </summary>
    public Vector2 GetNightStateChange(string stateID, out List<DataTrait> concernedTraits)
    {
        concernedTraits = new List<DataTrait>();
        Vector2 changeRange = Vector2.zero;
        foreach (var keyValue in _traits)
            foreach (CharacterTrait trait in keyValue.Value)
            {
                Vector2 valueModified = trait.GetNightStateChangeOffset(stateID);
                if (valueModified != Vector2.zero)
                {
                    changeRange += valueModified;
                    concernedTraits.Add(trait._Data);
                }
            }

        return changeRange;
    }

    /// <summary>
    /// Product of all traits' opinion gain factors; 1 with no traits.
    /// </summary>
    public float GetOpinionGainMultiplier()
    {
        float multi = 1.0f;
        foreach (var keyValue in _traits)
            foreach (CharacterTrait trait in keyValue.Value)
                multi *= trait.GetOpinionGainMultiplier();
        return multi;
    }

    /// <summary>
    /// Loss counterpart, built as the same product.
    /// </summary>
    public float GetOpinionLossMultiplier()
    {
        float multi = 1.0f;
        foreach (var keyValue in _traits)
            foreach (CharacterTrait trait in keyValue.Value)
                multi *= trait.GetOpinionLossMultiplier();
        return multi;
    }

    /// <summary>
    /// Collects traits that have either a battle buff or a battle debuff.
    /// </summary>
    public List<CharacterTrait> GetTraitsWithBattleBuffs()
    {
        List<CharacterTrait> traits = new List<CharacterTrait>();
        foreach (var keyValue in _traits)
            foreach (CharacterTrait characterTrait in keyValue.Value)
                if (characterTrait.GetBattleBuff() != null || characterTrait.GetBattleDebuff() != null)
                    traits.Add(characterTrait);
        return traits;
    }

    /// <summary>
    /// Same filter, returning the traits' data instead.
    /// </summary>
    public List<DataTrait> GetTraitsWithBattleBuffsData()
    {
        List<DataTrait> traits = new List<DataTrait>();
        foreach (var keyValue in _traits)
            foreach (CharacterTrait characterTrait in keyValue.Value)
                if (characterTrait.GetBattleBuff() != null || characterTrait.GetBattleDebuff() != null)
                    traits.Add(characterTrait._Data);
        return traits;
    }

    /// <summary>
    /// 0 when the type has no key or a null list.
    /// </summary>
    public int GetNumberOfTraitsByType(E_TraitType type) {
        if (!_traits.ContainsKey(type) || _traits[type] == null)
            return 0;
        return _traits[type].Count;
    }

    /// <summary>
    /// Returns the live list, or null rather than an empty list when the type has none, so callers
    /// must check for null.
    /// </summary>
    public List<CharacterTrait> GetTraitsByType(E_TraitType type) {
        if (!_traits.ContainsKey(type) || _traits[type] == null)
            return null;
        return _traits[type];
    }

    #endregion

    #region Internal management

    /// <summary>
    /// Creates a trait for the ID and stores it, or defers it during UpdateTraits. Returns null
    /// with a logged message when the ID has no data. It does the same when a non-stackable trait
    /// with this ID is already held in that type.
    /// </summary>
    protected CharacterTrait DoAddTrait(string traitID, bool loading)
    {
        DataTrait traitData = DataLookup.GetTrait(traitID);
        if (traitData != null)
        {
            CharacterTrait newTrait = new CharacterTrait(_character, traitData, loading);

            // With no list yet, one is created only outside updates; during an update the trait
            // goes to _delayedTraits, and UpdateTraits later places it in a new list.
            if (!_traits.ContainsKey(traitData._Type) || _traits[traitData._Type] == null)
            {
                if (!_updating)
                    _traits[traitData._Type] = new List<CharacterTrait>();
            }
            else
            {
                // The duplicate check covers only this type's list in _traits; a stackable match
                // still allows another instance.
                int index = _traits[traitData._Type].FindIndex(delegate(CharacterTrait t)
                {
                    return t._Data._ID == traitID;
                });
                if (index >= 0)
                {
                    if (!_traits[traitData._Type][index]._Data._Stackable)
                    {
                        Debug.LogWarningFormat(_character, "TraitsManager - {0} - error in adding trait \"{1}\", trait already set", _character.name, traitID);
                        return null;
                    }
                }
            }

            if (!_updating)
                _traits[traitData._Type].Add(newTrait);
            else
                _delayedTraits.Add(newTrait);

            // Achievement work runs only while the SteamStatsAndAchievements singleton exists.
            // Each bad trait added, whether by AddTrait or LoadTrait, bumps the counter, and
            // reaching 10 unlocks the achievement.
            if (TPSingleton<SteamStatsAndAchievements>.Get())
            {
                newTrait.CheckMaxedOutSkillAchievement();
                if (newTrait._Data._Bad)
                {
                    _negativeTraitsCount++;
                    if (_negativeTraitsCount >= 10)
                        TPSingleton<SteamStatsAndAchievements>.Get().UnlockAchievement("Fails_02");
                }
            }

            return newTrait;
        }

        Debug.LogErrorFormat(_character, "TraitsManager - {0} - error in adding trait \"{1}\", traitID doesn't exist",
            _character.name, traitID);
        return null;
    }

    /// <summary>
    /// Removes the trait at index from the type's list, destroying it and deleting its saved entry
    /// with its current duration. Does nothing and returns null for a missing type or an
    /// out-of-range index.
    /// </summary>
    protected CharacterTrait RemoveTraitAt(E_TraitType type, int index)
    {
        CharacterTrait trait = null;
        if (_traits.ContainsKey(type) && _traits[type] != null && index >= 0 && index < _traits[type].Count)
        {
            // Kept in a local so its ID and duration are still known after RemoveAt.
            trait = _traits[type][index];
            _traits[type][index].Destroy();
            _traits[type].RemoveAt(index);
            _character._SavedData.RemoveTrait(trait._Data._ID, trait.DurationLeft);
            // Mirrors the increment in DoAddTrait: only bad traits, and only while the singleton
            // exists.
            if (TPSingleton<SteamStatsAndAchievements>.Get() && trait._Data._Bad)
                _negativeTraitsCount--;
        }

        return trait;
    }

    #endregion
}

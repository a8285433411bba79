/*
 * Defines a character trait built through fluent setters that each return this, so a definition is
 * written as one chained expression. It holds skill, XP, state and opinion modifiers, an optional
 * battle buff and debuff, flags, and per-event chances of chaining into other traits. Most
 * dictionaries are created on first use, so null means the trait has none of that kind.
 * GetDescription builds a rich-text tooltip from whichever sections are non-empty, and it reads
 * difficulty modifiers through the Logic singleton for healing and dehydration chances.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using DeadIn.Battle;

/// <summary>
/// Individual data class for describing traits
/// </summary>
public class DataTrait
{
    // Data from loc
    protected string _id;
    /// <summary>
    /// When set, this id is used only to look up the localized name. _ID keeps the real id.
    /// </summary>
    protected string _overrideIdForLoc;

    // Main properties
    protected E_TraitType _type; // The type of this trait
    protected int _quality = 1;
    /// <summary>
    /// Default is (-1,-1). SetDuration always writes both components.
    /// </summary>
    protected Vector2 _duration = -1 * Vector2.one; // -1 for infinite, x for a single duration, (x,y) for random duration
    protected float _healProbability = 1; // [0,1] per day chance to progress toward healing
    protected bool _stackable;
    public const string __ALL = "All";

    // Progression
    protected Dictionary<string, int> _skillModifiers;
    protected float _globalXPGainMultiplier = 1;
    protected Dictionary<string, float> _xpGainMultipliers;
    protected Dictionary<string, float> _skillCategoryXPGainMultipliers;
    protected Dictionary<string, float> _stateGainMultipliers;
    protected Dictionary<string, float> _stateLossMultipliers;
    protected Dictionary<string, Vector2> _stateNightOffsets;
    protected float _opinionGainMultiplier = 1;
    protected float _opinionLossMultiplier = 1;
    protected Dictionary<string, int> _opinionModifiers; // Deprecated
    protected DataBattleBuff _battleBuff;
    protected DataBattleBuff _battleDebuff;
    
    // Chains
    protected Dictionary<string, float>[] _chainedTraits = new Dictionary<string, float>[TPHelpers.HighestValueInEnumAsIndex<E_TraitEvent>() + 1];
    /************************/
    // Misc
    protected Dictionary<string, bool> _flags;

    #region Initialization
    public DataTrait(string id, E_TraitType type = E_TraitType.None, int quality = 1)
    {
        _id = id;
        _type = type;
        _quality = quality;
    }

    // Main properties
    public DataTrait SetDuration(int durationMin, int durationMax = -1)
    {
        if (durationMax <= durationMin)
            _duration = durationMin * Vector2.one;
        else
            _duration = new Vector2(durationMin, durationMax);
        return this;
    }
    public DataTrait SetHealProbability(float healProbability)
    {
        // Clamped to [0,1]. The difficulty modifier is applied later in _HealProbability.
        _healProbability = Mathf.Clamp01(healProbability);
        return this;
    }
    public DataTrait SetStackable(bool stackable)
    {
        _stackable = stackable;
        return this;
    }

    // Progression
    public DataTrait AddSkillModifier(string skillID, int modifier)
    {
        if (_skillModifiers == null)
            _skillModifiers = new Dictionary<string, int>();
        // Assigns rather than adds, so calling again for the same skill replaces the earlier
        // modifier.
        _skillModifiers[skillID] = modifier;
        return this;
    }
    public DataTrait AddStateGainMultiplier(string stateID, float multiplier)
    {
        if (_stateGainMultipliers == null)
            _stateGainMultipliers = new Dictionary<string, float>();
        // Negative multipliers are clamped to 0. A value of 1 means no change and is shown in the
        // tooltip as +0%.
        _stateGainMultipliers[stateID] = Mathf.Max(multiplier, 0);
        return this;
    }
    public DataTrait AddStateLossMultiplier(string stateID, float multiplier)
    {
        if (_stateLossMultipliers == null)
            _stateLossMultipliers = new Dictionary<string, float>();
        _stateLossMultipliers[stateID] = Mathf.Max(multiplier, 0);
        return this;
    }
    public DataTrait AddXPGainMultiplier(float multiplier)
    {
        // Replaces the single global multiplier instead of combining with an earlier value.
        _globalXPGainMultiplier = Mathf.Max(multiplier, 0);
        return this;
    }
    public DataTrait AddSkillXPGainMultiplier(string skillID, float multiplier)
    {
        if (_xpGainMultipliers == null)
            _xpGainMultipliers = new Dictionary<string, float>();
        _xpGainMultipliers[skillID] = Mathf.Max(multiplier, 0);
        return this;
    }
    public DataTrait AddSkillCategoryXPGainMultiplier(string skillCategoryID, float multiplier)
    {
        if (_skillCategoryXPGainMultipliers == null)
            _skillCategoryXPGainMultipliers = new Dictionary<string, float>();
        _skillCategoryXPGainMultipliers[skillCategoryID] = Mathf.Max(multiplier, 0);
        return this;
    }
    public DataTrait AddNightStateChangeOffset(string stateID, Vector2 offset)
    {
        if (_stateNightOffsets == null)
            _stateNightOffsets = new Dictionary<string, Vector2>();
        _stateNightOffsets[stateID] = offset;
        return this;
    }

    // Misc
    public DataTrait AddFlag(string flagID, bool value)
    {
        if (_flags == null)
            _flags = new Dictionary<string, bool>();
        _flags[flagID] = value;
        return this;
    }
    public DataTrait AddChainedTrait(E_TraitEvent eventId, string traitID, float probability)
    {
        if(_chainedTraits[(int)eventId] == null)
            _chainedTraits[(int)eventId] = new Dictionary<string, float>();
        // One probability per target trait per event. A repeated id for the same event overwrites
        // the earlier value.
        _chainedTraits[(int)eventId][traitID] = probability;
        return this;
    }
    public DataTrait SetOpinionGainMultiplier(float multiplier)
    {
        _opinionGainMultiplier = Mathf.Max(multiplier, 0);
        return this;
    }
    public DataTrait SetOpinionLossMultiplier(float multiplier)
    {
        _opinionLossMultiplier = Mathf.Max(multiplier, 0);
        return this;
    }

    /// <summary>
    /// Routes the buff by its _IsDebuff flag, so one trait can hold at most one buff and one
    /// debuff. A later call of the same kind replaces the earlier one, and null leaves both slots
    /// unchanged.
    /// </summary>
    public DataTrait SetBattleBuff(DataBattleBuff battleBuff)
    {
        if (battleBuff != null)
        {
            if (battleBuff._IsDebuff)
                _battleDebuff = battleBuff;
            else
                _battleBuff = battleBuff;
        }
        return this;
    }
    public DataTrait SetBattleBuff(string buffID)
    {
        // If the id lookup yields null, the overload above sets nothing.
        DataBattleBuff battleBuff = DataBattleBuffs.GetBuff(buffID);
        return SetBattleBuff(battleBuff);
    }

    public DataTrait OverrideIdForLoc(string locId)
    {
        _overrideIdForLoc = locId;
        return this;
    }
    #endregion

    public static string GetName(string traitID)
    {
        string locKey = "Trait_Name_" + traitID;
        // Falls back to the raw id when no localization key exists, so a missing entry never gives
        // an empty name.
        return Localization.Exists(locKey) ? Localization.Get(locKey) : traitID;
    }

    #region Accessors
    public string _ID { get { return _id; } }
    public string _Name { get { return GetName(string.IsNullOrEmpty(_overrideIdForLoc) ? _id : _overrideIdForLoc); } }
    public E_TraitType _Type { get { return _type; } }
    public int _Quality { get { return _quality; } }
    /// <summary>
    /// A quality of 0 or below marks the trait as bad. The default quality of 1 is not bad.
    /// </summary>
    public bool _Bad { get { return _quality <= 0; } }
    public Vector2 _Duration { get { return _duration; } }
    public float _HealProbability
    {
        get
        {
            float healMod = 1f;
            // healMod starts at 1, so an unchanged modifier keeps the base probability. Example:
            // base 0.6 with modifier 2 gives 1.2, clamped to 1.
            TPSingleton<Logic>.Get(false)._DifficultyManager.GetDifficultyModifier(E_DifficultyModifierID.TraitHealingSuccessRateMultiplier, ref healMod);
            return Mathf.Clamp01(healMod * _healProbability);
        }
    }
    public bool _Stackable { get { return _stackable; } }
    public Dictionary<string, int> _SkillModifiers { get { return _skillModifiers; } }
    public float _GlobalXPGainMultiplier { get { return _globalXPGainMultiplier; } }
    public Dictionary<string, float> _XPGainMultipliers { get { return _xpGainMultipliers; } }
    public Dictionary<string, float> _SkillCategoryXPGainMultipliers { get { return _skillCategoryXPGainMultipliers; } }
    public Dictionary<string, float> _StateGainMultipliers { get { return _stateGainMultipliers; } }
    public Dictionary<string, float> _StateLossMultipliers { get { return _stateLossMultipliers; } }
    public Dictionary<string, Vector2> _NightStateChangeOffsets { get { return _stateNightOffsets; } }
    public Dictionary<string, int> _OpinionModifiers { get { return _opinionModifiers; } }
    public float _OpinionGainMultiplier { get { return _opinionGainMultiplier; } }
    public float _OpinionLossMultiplier { get { return _opinionLossMultiplier; } }
    public DataBattleBuff _BattleBuff { get { return _battleBuff; } }
    public DataBattleBuff _BattleDebuff { get { return _battleDebuff; } }
    /// <summary>
    /// Builds a new DataBattleBuff on each call and adds both slots into it. Callers get a combined
    /// object, and the stored buffs are not passed in as the result.
    /// </summary>
    public DataBattleBuff GetTotalBattleBuff()
    {
        DataBattleBuff result = new DataBattleBuff(null);
        if (_battleBuff != null)
            result.Add(_battleBuff);
        if (_battleDebuff != null)
            result.Add(_battleDebuff);
        return result;
    }
    public Dictionary<string, bool> _Flags { get { return _flags; } }
    public Dictionary<string, float>[] _ChainedTraits { get { return _chainedTraits; } }
    #endregion

    /// <summary>
    /// Passing a durationLeft of 0 or more uses the title format that includes the remaining
    /// duration. The default of -1 shows only the bold name. Each later section starts after a
    /// blank line with a bullet title, and its entries are indented sub-bullets.
    /// </summary>
    public string GetDescription(int durationLeft = -1, bool displayName = true)
    {
        // Start with main name
        StringBuilder sb = new StringBuilder();
        if (displayName)
        {
            if (durationLeft > -1)
                sb.Append(Localization.Format("TOOLTIP_Trait_Title", _Name, durationLeft));
            else
                sb.Append(string.Format("[b]{0}[/b]", _Name));
        }

        string valueDisplay;

        // Add all skill modifiers
        if (_skillModifiers != null && _skillModifiers.Count > 0)
        {
            // Two line breaks leave a blank line between the previous text and the section title.
            sb.AppendLine().AppendLine();
            sb.Append("• " + Localization.Get("TOOLTIP_Trait_SkillModifier_Title"));
            foreach (var skillMod in _skillModifiers)
            {
                sb.AppendLine();
                sb.Append("    ").Append("◦ ");
                sb.Append(Localization.Format("TOOLTIP_Trait_SkillModifier", TPHelpers.NguiFormattedSignedAndColoredIntDisplay(skillMod.Value), DataLookup.GetSkillName(skillMod.Key)));
            }
        }

        // Add XP gain modifiers
        if (_globalXPGainMultiplier != 1 || (_xpGainMultipliers != null && _xpGainMultipliers.Count > 0) || (_skillCategoryXPGainMultipliers != null && _skillCategoryXPGainMultipliers.Count > 0))
        {
            sb.AppendLine().AppendLine();
            sb.Append("• " + Localization.Get("TOOLTIP_Trait_XPGain_Title"));
            if (_globalXPGainMultiplier != 1)
            {
                // Multipliers are shown as rounded percentage changes. Example: 1.25 becomes
                // (0.25*100) = +25%, and 0.5 becomes -50%.
                valueDisplay = TPHelpers.NguiFormattedSignedAndColoredIntDisplay(Mathf.RoundToInt((_globalXPGainMultiplier - 1) * 100), isPercent: true);
                sb.AppendLine();
                sb.Append("    ").Append("◦ ");
                sb.Append(Localization.Format("TOOLTIP_Trait_GlobalXPGainMultiplier", valueDisplay));
            }
            if (_xpGainMultipliers != null)
            {
                foreach (var xpGain in _xpGainMultipliers)
                {
                    valueDisplay = TPHelpers.NguiFormattedSignedAndColoredIntDisplay(Mathf.RoundToInt((xpGain.Value - 1) * 100), isPercent: true);
                    sb.AppendLine();
                    sb.Append("    ").Append("◦ ");
                    sb.Append(Localization.Format("TOOLTIP_Trait_XPGainMultiplier", valueDisplay, DataLookup.GetSkillName(xpGain.Key)));
                }
            }
            if (_skillCategoryXPGainMultipliers != null)
            {
                foreach (var xpGain in _skillCategoryXPGainMultipliers)
                {
                    valueDisplay = TPHelpers.NguiFormattedSignedAndColoredIntDisplay(Mathf.RoundToInt((xpGain.Value - 1) * 100), isPercent: true);
                    sb.AppendLine();
                    sb.Append("    ").Append("◦ ");
                    // Looks up the category asset by id for its localized name. The lookup result
                    // is dereferenced directly.
                    sb.Append(Localization.Format("TOOLTIP_Trait_SkillCategoryXPGainMultiplier", valueDisplay, DataLookup.GetSkillCategory(xpGain.Key)._Name));
                }
            }
        }

        // Add all state modifiers
        if ((_stateGainMultipliers != null && _stateGainMultipliers.Count > 0) || (_stateLossMultipliers != null && _stateLossMultipliers.Count > 0) || (_stateNightOffsets != null && _stateNightOffsets.Count > 0))
        {
            sb.AppendLine().AppendLine();
            sb.Append("• " + Localization.Get("TOOLTIP_Trait_State_Title"));
            if (_stateGainMultipliers != null)
            {
                foreach (var stateMod in _stateGainMultipliers)
                {
                    valueDisplay = TPHelpers.NguiFormattedSignedAndColoredIntDisplay(Mathf.RoundToInt((stateMod.Value - 1) * 100), true, isPercent: true);
                    sb.AppendLine();
                    sb.Append("    ").Append("◦ ");
                    sb.Append(Localization.Format("TOOLTIP_Trait_StateGainMultiplier", valueDisplay, DataLookup.GetStateName(stateMod.Key)));
                }
            }
            if (_stateLossMultipliers != null)
            {
                foreach (var stateMod in _stateLossMultipliers)
                {
                    valueDisplay = TPHelpers.NguiFormattedSignedAndColoredIntDisplay(Mathf.RoundToInt((stateMod.Value - 1) * 100), isPercent: true);
                    sb.AppendLine();
                    sb.Append("    ").Append("◦ ");
                    sb.Append(Localization.Format("TOOLTIP_Trait_StateLossMultiplier", valueDisplay, DataLookup.GetStateName(stateMod.Key)));
                }
            }
            if (_stateNightOffsets != null)
            {
                foreach (var stateMod in _stateNightOffsets)
                {
                    sb.AppendLine();
                    sb.Append("    ").Append("◦ ");
                    // Shows both components of the night offset with their signs, followed by the
                    // state name.
                    sb.Append(Localization.Format("TOOLTIP_Trait_StateNightOffset", TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(stateMod.Value.x, true), TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(stateMod.Value.y, true), DataLookup.GetStateName(stateMod.Key)));
                }
            }
        }

        // Add opinion & chemistry gain modifiers
        if (_opinionGainMultiplier != 1 || _opinionLossMultiplier != 1)
        {
            sb.AppendLine().AppendLine();
            sb.Append("• " + Localization.Get("TOOLTIP_Trait_Opinion_Title"));
            if (_opinionGainMultiplier != 1)
            {
                valueDisplay = TPHelpers.NguiFormattedSignedAndColoredIntDisplay(Mathf.RoundToInt((_opinionGainMultiplier - 1) * 100), isPercent: true);
                sb.AppendLine();
                sb.Append("    ").Append("◦ ");
                sb.Append(Localization.Format("TOOLTIP_Trait_OpinionGainMultiplier", valueDisplay));
            }
            if (_opinionLossMultiplier != 1)
            {
                valueDisplay = TPHelpers.NguiFormattedSignedAndColoredIntDisplay(Mathf.RoundToInt((_opinionLossMultiplier - 1) * 100), true, isPercent: true);
                sb.AppendLine();
                sb.Append("    ").Append("◦ ");
                sb.Append(Localization.Format("TOOLTIP_Trait_OpinionLossMultiplier", valueDisplay));
            }
        }

        // Add battle buffs
        if (_battleBuff != null || _battleDebuff != null)
        {
            sb.AppendLine().AppendLine();
            sb.Append("• " + Localization.Get("TOOLTIP_Trait_Battle_Title"));
            if (_battleBuff != null)
            {
                sb.AppendLine();
                sb.Append(_battleBuff.GetTooltipTextForTrait("    ◦  "));
            }
            if (_battleDebuff != null)
            {
                sb.AppendLine();
                sb.Append(_battleDebuff.GetTooltipTextForTrait("    ◦  "));
            }
        }

        // Add trait chains
        bool hasChains = false;
        // Scans every event slot, but only the New and Expired slots are printed below.
        for (int i = 0; i < _chainedTraits.Length; i++)
        {
            if(_chainedTraits[i] != null && _chainedTraits[i].Count > 0)
            {
                hasChains = true;
                break;
            }
        }
        if(hasChains)
        {
            sb.AppendLine();
            // Chains under New use the day-finished text. Example: probability 0.35 shows as
            // "35%".
            if (_chainedTraits[(int)E_TraitEvent.New] != null)
            {
                foreach (var chain in _chainedTraits[(int)E_TraitEvent.New])
                {
                    // Target traits that cannot be found are skipped silently.
                    DataTrait toTrait = DataLookup.GetTrait(chain.Key, true);
                    if (toTrait != null)
                    {
                        sb.AppendLine();
                        sb.Append("• ");
                        sb.Append(Localization.Format("TOOLTIP_Trait_Chain_DayFinished", (Mathf.RoundToInt(chain.Value * 100) + "%"), toTrait._Name));
                    }
                }
            }
            if (_chainedTraits[(int)E_TraitEvent.Expired] != null)
            {
                foreach (var chain in _chainedTraits[(int)E_TraitEvent.Expired])
                {
                    DataTrait toTrait = DataLookup.GetTrait(chain.Key, true);
                    if (toTrait != null)
                    {
                        sb.AppendLine();
                        sb.Append("• ");
                        sb.Append(Localization.Format("TOOLTIP_Trait_Chain_Ended", (Mathf.RoundToInt(chain.Value * 100) + "%"), toTrait._Name));
                    }
                }
            }
        }

        // Add dehydration
        if(_type == E_TraitType.Dehydration)
        {
            float chance = 1f;
            // chance starts at 1 (100%) and is changed only by the difficulty modifier.
            TPSingleton<Logic>.Get(false)._DifficultyManager.GetDifficultyModifier(E_DifficultyModifierID.DehydrationChance, ref chance);
            // Finds the next dehydration trait by mapping this id to a thirst level, adding 1, and
            // mapping back. If no trait exists for that level, the line is omitted.
            DataTrait toTrait = DataLookup.GetTrait(DataLookup.GetTraitIDForThirst(DataLookup.GetThirstForTraitID(_id) + 1), true);
            if (toTrait != null)
            {
                sb.AppendLine().AppendLine();
                sb.Append("• ");
                sb.Append(Localization.Format("TOOLTIP_Trait_Dehydration", Mathf.RoundToInt(chance * 100) + "%", toTrait._Name));
            }
        }

        // Add heal probability
        if(_type == E_TraitType.Diseases || _type == E_TraitType.Wounds)
        {
            sb.AppendLine().AppendLine();
            sb.Append("• ");
            sb.Append(Localization.Format("TOOLTIP_Trait_HealProbability", (Mathf.RoundToInt(_HealProbability * 100) + "%")));
        }

        return sb.ToString();
    }
}

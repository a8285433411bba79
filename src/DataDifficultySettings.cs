/*
 * Stores difficulty settings as a list of id/value overrides checked against a static table of
 * rules, each giving a range, a default and a rounding precision. Reads fall back to the rule
 * default when an id has no entry, so removing an entry restores the default. Writes and
 * validation clamp and round values through the matching rule. CreateTrait turns the state and XP
 * multipliers into a special trait, and GetTooltipText combines that trait's description with
 * sections for the remaining modifiers, comparing dehydration against a second settings object.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Sirenix.OdinInspector;

[System.Serializable]
public class DataDifficultySettings
{
#pragma warning disable 0649
  /// <summary>
  /// Serialized overrides; order matters because lookups take the first entry with a matching id.
  /// </summary>
  [SerializeField, ListDrawerSettings(ListElementLabelName = "_ID")]
  private List<DifficultyModifier> _modifiers;
#pragma warning restore 0649

  /// <summary>
  /// Seeds one entry per rule at its default value; _rules is static, so it is already filled when
  /// this runs.
  /// </summary>
  public DataDifficultySettings()
  {
    _modifiers = new List<DifficultyModifier>();
    foreach (var kvp in _rules)
    {
      _modifiers.Add(new DifficultyModifier(kvp.Key, kvp.Value._DefaultValue));
    }
  }

  /// <summary>
  /// Builds a new list so later edits here do not change the source's list; the elements are
  /// structs and are copied by value.
  /// </summary>
  public void Copy(DataDifficultySettings settings)
  {
    _modifiers = new List<DifficultyModifier>();
    _modifiers.AddRange(settings._modifiers);
  }

  /// <summary>
  /// Rule arguments are min, max, default and decimal places. For example, DehydrationChance allows
  /// 0 to 1, defaults to 0.75 and keeps two decimals, while TributesInterval allows whole numbers
  /// from 1 to 20 and defaults to 7. Each weather group's four defaults sum to 1 (0.3 + 0.6 + 0.1 +
  /// 0 for drought), but nothing here enforces that.
  /// </summary>
  private static readonly Dictionary<E_DifficultyModifierID, DifficultyModifierRule> _rules = new Dictionary<E_DifficultyModifierID, DifficultyModifierRule>
  {
    {E_DifficultyModifierID.StateGainMultiplier,                 new DifficultyModifierRule(0f, 2f, 1f, 2)},
    {E_DifficultyModifierID.StateLossMultiplier,                 new DifficultyModifierRule(0f, 2f, 1f, 2)},
    {E_DifficultyModifierID.SkillsXPGainMultiplier,              new DifficultyModifierRule(0f, 2f, 1f, 2)},
    {E_DifficultyModifierID.EntityConditionLossMultiplier,       new DifficultyModifierRule(0f, 2f, 1f, 2)},
    {E_DifficultyModifierID.AnimosityGainMultiplier,             new DifficultyModifierRule(0f, 2f, 1f, 2)},
    {E_DifficultyModifierID.ItemGainMultiplier,                  new DifficultyModifierRule(0f, 2f, 1f, 2)},
    {E_DifficultyModifierID.DiseaseChanceMultiplier,             new DifficultyModifierRule(0f, 2f, 1f, 2)},
    {E_DifficultyModifierID.DehydrationChance,                   new DifficultyModifierRule(0f, 1f, 0.75f, 2)},

    {E_DifficultyModifierID.FatigueGainMultiplier,               new DifficultyModifierRule(0f, 2f, 1f, 2)},
    {E_DifficultyModifierID.HungerGainMultiplier,                new DifficultyModifierRule(0f, 2f, 1f, 2)},
    {E_DifficultyModifierID.InjuryGainMultiplier,                new DifficultyModifierRule(0f, 2f, 1f, 2)},
    {E_DifficultyModifierID.SicknessGainMultiplier,              new DifficultyModifierRule(0f, 2f, 1f, 2)},
    {E_DifficultyModifierID.DepressionGainMultiplier,            new DifficultyModifierRule(0f, 2f, 1f, 2)},
    {E_DifficultyModifierID.FatigueLossMultiplier,               new DifficultyModifierRule(0f, 2f, 1f, 2)},
    {E_DifficultyModifierID.HungerLossMultiplier,                new DifficultyModifierRule(0f, 2f, 1f, 2)},
    {E_DifficultyModifierID.InjuryLossMultiplier,                new DifficultyModifierRule(0f, 2f, 1f, 2)},
    {E_DifficultyModifierID.SicknessLossMultiplier,              new DifficultyModifierRule(0f, 2f, 1f, 2)},
    {E_DifficultyModifierID.DepressionLossMultiplier,            new DifficultyModifierRule(0f, 2f, 1f, 2)},
    {E_DifficultyModifierID.StateOnSkillEffectMultiplier,        new DifficultyModifierRule(0f, 2f, 1f, 2)},
    {E_DifficultyModifierID.AcquiredSkillsVariability,           new DifficultyModifierRule(0f, 100f, 10f, 0)},
    {E_DifficultyModifierID.XpGainMultiplier,                    new DifficultyModifierRule(0f, 2f, 1f, 2)},
    {E_DifficultyModifierID.LevelUpTraitsSelectionCount,         new DifficultyModifierRule(2f, 100, 5, 0)},
    {E_DifficultyModifierID.StartingBadTraitsCount,              new DifficultyModifierRule(0f, 10f, 3f, 0)},
    {E_DifficultyModifierID.TributesInterval,                    new DifficultyModifierRule(1f, 20f, 7f, 0)},
    {E_DifficultyModifierID.TributeQuantityMultiplier,           new DifficultyModifierRule(0f, 2f, 1f, 2)},

    {E_DifficultyModifierID.BattlesDifficultyMultiplier,         new DifficultyModifierRule(0f, 2f, 1f, 2)},
    {E_DifficultyModifierID.EncountersProbabilityMultiplier,     new DifficultyModifierRule(0f, 2f, 1f, 2)},
    {E_DifficultyModifierID.ExplorationSpeedMultiplier,          new DifficultyModifierRule(0f, 2f, 1f, 2)},
    {E_DifficultyModifierID.SkillChecksSuccessRateMultiplier,    new DifficultyModifierRule(0f, 2f, 1f, 2)},

    {E_DifficultyModifierID.MapResetInterval,                    new DifficultyModifierRule(1f, 99f, 25f, 0)},

    {E_DifficultyModifierID.NaturalResourcesNightIncreaseMultiplier,  new DifficultyModifierRule(0f, 2f, 1f, 2)},
    {E_DifficultyModifierID.WaterRationsSuccessRate,             new DifficultyModifierRule(1f, 3f, 1f, 0)},
    {E_DifficultyModifierID.RotingChancesMultiplier,             new DifficultyModifierRule(0f, 2f, 1f, 2)},

    {E_DifficultyModifierID.NaturalResourcesUseLossMultiplier,   new DifficultyModifierRule(0f, 2f, 1f, 2)},

    {E_DifficultyModifierID.CampActionSpecialEffectsProbabilityMultiplier, new DifficultyModifierRule(0f, 2f, 1f, 2)},
    {E_DifficultyModifierID.CampActionCritDepressionEffect,      new DifficultyModifierRule(0f, 10f, 2f, 0)},

    {E_DifficultyModifierID.CraftSpeedMultiplier,                new DifficultyModifierRule(0.1f, 2f, 1f, 2)},
    {E_DifficultyModifierID.TraitHealingSuccessRateMultiplier,   new DifficultyModifierRule(0f, 2f, 1f, 2)},

    // DroughtState Proba
    {E_DifficultyModifierID.DroughtToDroughtProbability,   new DifficultyModifierRule(0f, 1f, 0.3f, 2)},
    {E_DifficultyModifierID.DroughtToSunnyProbability,     new DifficultyModifierRule(0f, 1f, 0.6f, 2)},
    {E_DifficultyModifierID.DroughtToRainProbability,      new DifficultyModifierRule(0f, 1f, 0.1f, 2)},
    {E_DifficultyModifierID.DroughtToStormProbability,     new DifficultyModifierRule(0f, 1f, 0f, 2)},

    // SunState Proba
    {E_DifficultyModifierID.SunToDroughtProbability,       new DifficultyModifierRule(0f, 1f, 0.15f, 2)},
    {E_DifficultyModifierID.SunToSunnyProbability,         new DifficultyModifierRule(0f, 1f, 0.5f, 2)},
    {E_DifficultyModifierID.SunToRainProbability,          new DifficultyModifierRule(0f, 1f, 0.25f, 2)},
    {E_DifficultyModifierID.SunToStormProbability,         new DifficultyModifierRule(0f, 1f, 0.1f, 2)},

    // RainState Proba
    {E_DifficultyModifierID.RainToDroughtProbability,      new DifficultyModifierRule(0f, 1f, 0f, 2)},
    {E_DifficultyModifierID.RainToSunnyProbability,        new DifficultyModifierRule(0f, 1f, 0.7f, 2)},
    {E_DifficultyModifierID.RainToRainProbability,         new DifficultyModifierRule(0f, 1f, 0.2f, 2)},
    {E_DifficultyModifierID.RainToStormProbability,        new DifficultyModifierRule(0f, 1f, 0.1f, 2)},

    // StormState Proba
    {E_DifficultyModifierID.StormToDroughtProbability,     new DifficultyModifierRule(0f, 1f, 0f, 2)},
    {E_DifficultyModifierID.StormToSunnyProbability,       new DifficultyModifierRule(0f, 1f, 0.3f, 2)},
    {E_DifficultyModifierID.StormToRainProbability,        new DifficultyModifierRule(0f, 1f, 0.6f, 2)},
    {E_DifficultyModifierID.StormToStormProbability,       new DifficultyModifierRule(0f, 1f, 0.1f, 2)},
  };

  /// <summary>
  /// Returns the live list itself, so changes made through it affect these settings.
  /// </summary>
  public List<DifficultyModifier> _SavedData => _modifiers;

  /// <summary>
  /// Entries whose id has no rule are left as they are. Each element is reassigned because the list
  /// indexer returns a copy of the struct.
  /// </summary>
  public void Validate()
  {
    for (int i = 0; i < _modifiers.Count; i++)
    {
      if (_rules.ContainsKey(_modifiers[i]._ID))
      {
        _modifiers[i] = ValidateModifier(_modifiers[i]);
      }
    }
  }

  /// <summary>
  /// Returns a new modifier holding the rule-validated value, or the input unchanged when the id
  /// has no rule.
  /// </summary>
  private DifficultyModifier ValidateModifier(DifficultyModifier modifier)
  {
    if (_rules.ContainsKey(modifier._ID))
    {
      return new DifficultyModifier(modifier._ID,
                                    _rules[modifier._ID].Validate(modifier._Value));
    }
    return modifier;
  }

  /// <summary>
  /// Returns null when every state gain, state loss, skill XP and XP multiplier is 1; otherwise it
  /// returns a Special trait holding each non-neutral multiplier. For each state group,
  /// replaceValue tracks whether all five states share one value. If Fatigue through Depression
  /// gain are all 1.5, the trait gets a single "All" entry at 1.5. If Fatigue is 1.5 and Hunger
  /// 0.8, replaceValue drops back to 1 and each state gets its own entry.
  /// </summary>
  public DataTrait CreateTrait(string traitName)
  {
    bool valuesAreStandard = true;

    DataTrait trait = new DataTrait(traitName, E_TraitType.Special, 0);

    float modifValue = 1f;
    float replaceValue = 1f;  // Either one of the values or 1, same result
    Dictionary<string, float> sptModifier = new Dictionary<string, float>();

    // Every id read here has a rule, so GetModifierValue returns true and fills modifValue with
    // the stored value or the default; the != 1 test then does the filtering.
    if (GetModifierValue(E_DifficultyModifierID.FatigueGainMultiplier, ref modifValue) && modifValue != 1)
    {
      sptModifier["Fatigue"] = modifValue;
      replaceValue = modifValue;
    }
    if (GetModifierValue(E_DifficultyModifierID.HungerGainMultiplier, ref modifValue) && modifValue != 1)
    {
      sptModifier["Hunger"] = modifValue;
      if (replaceValue != modifValue)
        replaceValue = 1f;
    }
    if (GetModifierValue(E_DifficultyModifierID.SicknessGainMultiplier, ref modifValue) && modifValue != 1)
    {
      sptModifier["Sickness"] = modifValue;
      if (replaceValue != modifValue)
        replaceValue = 1f;
    }
    if (GetModifierValue(E_DifficultyModifierID.InjuryGainMultiplier, ref modifValue) && modifValue != 1)
    {
      sptModifier["Injury"] = modifValue;
      if (replaceValue != modifValue)
        replaceValue = 1f;
    }
    if (GetModifierValue(E_DifficultyModifierID.DepressionGainMultiplier, ref modifValue) && modifValue != 1)
    {
      sptModifier["Depression"] = modifValue;
      if (replaceValue != modifValue)
        replaceValue = 1f;
    }

    // A count of 5 means every state differs from 1; replaceValue still not being 1 means all five
    // matched.
    if (sptModifier.Count == 5 && replaceValue != 1f)
    {
      trait.AddStateGainMultiplier("All", replaceValue);
      valuesAreStandard = false;
    }
    else if (sptModifier.Count > 0)
    {
      foreach (var kvp in sptModifier)
      {
        trait.AddStateGainMultiplier(kvp.Key, kvp.Value);
      }
      valuesAreStandard = false;
    }
    // Resets the tracking state so the loss pass starts the same way as the gain pass.
    replaceValue = 1f;
    sptModifier.Clear();

    if (GetModifierValue(E_DifficultyModifierID.FatigueLossMultiplier, ref modifValue) && modifValue != 1)
    {
      sptModifier["Fatigue"] = modifValue;
      replaceValue = modifValue;
    }
    if (GetModifierValue(E_DifficultyModifierID.HungerLossMultiplier, ref modifValue) && modifValue != 1)
    {
      sptModifier["Hunger"] = modifValue;
      if (replaceValue != modifValue)
        replaceValue = 1f;
    }
    if (GetModifierValue(E_DifficultyModifierID.SicknessLossMultiplier, ref modifValue) && modifValue != 1)
    {
      sptModifier["Sickness"] = modifValue;
      if (replaceValue != modifValue)
        replaceValue = 1f;
    }
    if (GetModifierValue(E_DifficultyModifierID.InjuryLossMultiplier, ref modifValue) && modifValue != 1)
    {
      sptModifier["Injury"] = modifValue;
      if (replaceValue != modifValue)
        replaceValue = 1f;
    }
    if (GetModifierValue(E_DifficultyModifierID.DepressionLossMultiplier, ref modifValue) && modifValue != 1)
    {
      sptModifier["Depression"] = modifValue;
      if (replaceValue != modifValue)
        replaceValue = 1f;
    }

    if (sptModifier.Count == 5 && replaceValue != 1f)
    {
      // Here modifValue holds the Depression loss value, which equals replaceValue whenever this
      // branch is reached.
      trait.AddStateLossMultiplier("All", modifValue);
      valuesAreStandard = false;
    }
    else if (sptModifier.Count > 0)
    {
      foreach (var kvp in sptModifier)
      {
        trait.AddStateLossMultiplier(kvp.Key, kvp.Value);
      }
      valuesAreStandard = false;
    }

    if (GetModifierValue(E_DifficultyModifierID.SkillsXPGainMultiplier, ref modifValue) && modifValue != 1)
    {
      trait.AddSkillXPGainMultiplier("All", modifValue);
      valuesAreStandard = false;
    }

    if (GetModifierValue(E_DifficultyModifierID.XpGainMultiplier, ref modifValue) && modifValue != 1)
    {
      trait.AddXPGainMultiplier(modifValue);
      valuesAreStandard = false;
    }


    return valuesAreStandard ? null : trait;
  }

  /// <summary>
  /// Replaces the first entry with this id by a validated copy and returns its stored value, or
  /// appends a validated entry when none exists.
  /// </summary>
  public float SetModifier(E_DifficultyModifierID modifierID, float value)
  {
    for (int i = 0; i < _modifiers.Count; i++)
    {
      if (_modifiers[i]._ID == modifierID)
      {
        _modifiers[i] = ValidateModifier(new DifficultyModifier(modifierID, value));
        return _modifiers[i]._Value;
      }
    }
    _modifiers.Add(ValidateModifier(new DifficultyModifier(modifierID, value)));
    return value;
  }

  /// <summary>
  /// Removes only the first matching entry, and only for ids that have a rule. Later reads then get
  /// the rule default: after removing a DehydrationChance entry of 0.9, reads return 0.75.
  /// </summary>
  public void ResetModifier(E_DifficultyModifierID modifierID)
  {
    if (GetModifierRule(modifierID) != null)
    {
      for (int i = 0; i < _modifiers.Count; i++)
      {
        if (_modifiers[i]._ID == modifierID)
        {
          _modifiers.RemoveAt(i);
          return;
        }
      }
    }
  }

  /// <summary>
  /// Looks only at explicit entries, not rule defaults; a freshly constructed instance has an entry
  /// for every ruled id.
  /// </summary>
  public bool HasModifier(E_DifficultyModifierID modifierID)
  {
    for (int i = 0; i < _modifiers.Count; i++)
    {
      if (_modifiers[i]._ID == modifierID)
      {
        return true;
      }
    }
    return false;
  }

  /// <summary>
  /// Returns the first matching entry, then the rule default. On false, result keeps the caller's
  /// value, which is why callers preset it, usually to 1.
  /// </summary>
  public bool GetModifierValue(E_DifficultyModifierID modifierID, ref float result)
  {
    for (int i = 0; i < _modifiers.Count; i++)
    {
      if (_modifiers[i]._ID == modifierID)
      {
        result = _modifiers[i]._Value;
        return true;
      }
    }

    DifficultyModifierRule? modifierRule = GetModifierRule(modifierID);
    if (modifierRule != null)
    {
      result = modifierRule.Value._DefaultValue;
      return true;
    }

    return false;
  }

  public static DifficultyModifierRule? GetModifierRule(E_DifficultyModifierID modifierID)
  {
    if (_rules.ContainsKey(modifierID))
    {
      return _rules[modifierID];
    }

    return null;
  }

  /// <summary>
  /// The tooltip starts with the trait description from CreateTrait. It then adds a Traits section
  /// and an Other section when their values differ from neutral, and finally one generic line if
  /// any further modifier is off its default.
  /// </summary>
  public string GetTooltipText(DataDifficultySettings normalSettings)
  {
    StringBuilder sb = new StringBuilder();

    DataTrait diffTrait = CreateTrait(string.Empty);
    if (diffTrait != null)
    {
      sb.Append(diffTrait.GetDescription(-1));
    }

    float currentValue;
    float defaultValue;
    float tmpValue;
    string formattedValue;

    // Building Traits part
    currentValue = 1f;
    defaultValue = 1f;
    // Dehydration is compared with normalSettings rather than with 1: a current 0.9 against 0.75
    // gives RoundToInt(15), shown as a difference of 15.
    GetModifierValue(E_DifficultyModifierID.DehydrationChance, ref currentValue);
    normalSettings.GetModifierValue(E_DifficultyModifierID.DehydrationChance, ref defaultValue);
    tmpValue = 1f;
    GetModifierValue(E_DifficultyModifierID.DiseaseChanceMultiplier, ref tmpValue);
    if (currentValue != defaultValue || tmpValue != 1f)
    {
      sb.AppendLine();
      sb.AppendLine();
      sb.Append("• " + Localization.Get("DifficultyTooltip_Title_Traits"));
      if (currentValue != defaultValue)
      {
        sb.AppendLine();
        formattedValue = TPHelpers.NguiFormattedSignedAndColoredIntDisplay(Mathf.RoundToInt((currentValue - defaultValue) * 100), true, false, true);
        sb.Append("    ◦ " + Localization.Format("DifficultyModifier_" + E_DifficultyModifierID.DehydrationChance, formattedValue));
      }
      if (tmpValue != 1f)
      {
        sb.AppendLine();
        // Disease chance shows only a direction: above 1 selects the "_Bad" key and below 1 the
        // "_Good" key.
        string badOrGood = tmpValue > 1f ? "_Bad" : "_Good";
        sb.Append("    ◦ " + Localization.Get("DifficultyModifier_" + E_DifficultyModifierID.DiseaseChanceMultiplier + badOrGood));
      }
    }

    // Other part
    currentValue = 1f;
    defaultValue = 1f;
    tmpValue = 1f;
    GetModifierValue(E_DifficultyModifierID.ItemGainMultiplier, ref currentValue);
    // In this section defaultValue is reused to hold the EntityConditionLossMultiplier value, not
    // a default.
    GetModifierValue(E_DifficultyModifierID.EntityConditionLossMultiplier, ref defaultValue);
    GetModifierValue(E_DifficultyModifierID.AnimosityGainMultiplier, ref tmpValue);
    if (currentValue != 1f || defaultValue != 1f || tmpValue != 1f)
    {
      sb.AppendLine();
      sb.AppendLine();
      sb.Append("• " + Localization.Get("DifficultyTooltip_Title_Other"));
      if (currentValue != 1f)
      {
        sb.AppendLine();
        // Multipliers are shown as percent change from 1, so 1.25 gives 25 and 0.8 gives -20.
        formattedValue = TPHelpers.NguiFormattedSignedAndColoredIntDisplay(Mathf.RoundToInt((currentValue - 1f) * 100), false, false, true);
        sb.Append("    ◦ " + Localization.Format("DifficultyModifier_" + E_DifficultyModifierID.ItemGainMultiplier, formattedValue));
      }
      if (defaultValue != 1f)
      {
        sb.AppendLine();
        formattedValue = TPHelpers.NguiFormattedSignedAndColoredIntDisplay(Mathf.RoundToInt((defaultValue - 1f) * 100), true, false, true);
        sb.Append("    ◦ " + Localization.Format("DifficultyModifier_" + E_DifficultyModifierID.EntityConditionLossMultiplier, formattedValue));
      }
      if (tmpValue != 1f)
      {
        sb.AppendLine();
        formattedValue = TPHelpers.NguiFormattedSignedAndColoredIntDisplay(Mathf.RoundToInt((tmpValue - 1f) * 100), true, false, true);
        sb.Append("    ◦ " + Localization.Format("DifficultyModifier_" + E_DifficultyModifierID.AnimosityGainMultiplier, formattedValue));
      }
    }

    // Extras
    for (int i = 0; i < _modifiers.Count; i++)
    {
      // Ids already covered by the trait description or by the two sections are skipped.
      switch (_modifiers[i]._ID)
      {
        case E_DifficultyModifierID.EntityConditionLossMultiplier:
        case E_DifficultyModifierID.SkillsXPGainMultiplier:
        case E_DifficultyModifierID.AnimosityGainMultiplier:
        case E_DifficultyModifierID.ItemGainMultiplier:
        case E_DifficultyModifierID.DiseaseChanceMultiplier:
        case E_DifficultyModifierID.DehydrationChance:
        case E_DifficultyModifierID.FatigueGainMultiplier:
        case E_DifficultyModifierID.HungerGainMultiplier:
        case E_DifficultyModifierID.InjuryGainMultiplier:
        case E_DifficultyModifierID.SicknessGainMultiplier:
        case E_DifficultyModifierID.DepressionGainMultiplier:
        case E_DifficultyModifierID.FatigueLossMultiplier:
        case E_DifficultyModifierID.HungerLossMultiplier:
        case E_DifficultyModifierID.InjuryLossMultiplier:
        case E_DifficultyModifierID.SicknessLossMultiplier:
        case E_DifficultyModifierID.DepressionLossMultiplier:
        case E_DifficultyModifierID.XpGainMultiplier:
          continue;
        default:
          DifficultyModifierRule? modifierRule = GetModifierRule(_modifiers[i]._ID);
          // The first other entry that has no rule or differs from its default appends the generic
          // line and returns, so that line appears at most once.
          if (modifierRule == null || _modifiers[i]._Value != modifierRule.Value._DefaultValue)
          {
            sb.AppendLine();
            sb.AppendLine();
            sb.Append(Localization.Get("DifficultyTooltip_OtherModifiers"));
            return sb.ToString();
          }
          break;
      }
    }

    return sb.ToString();
  }
}

/// <summary>
/// Stored by value in the settings list, so an edit only takes effect once the element is
/// reassigned.
/// </summary>
[System.Serializable]
public struct DifficultyModifier
{
#pragma warning disable 0649
  public E_DifficultyModifierID _ID;
  public float _Value;
#pragma warning restore 0649

  public DifficultyModifier(E_DifficultyModifierID id, float value)
  {
    _ID = id;
    _Value = value;
  }

  public static string GetName(E_DifficultyModifierID id)
  {
    // Keys are built from the enum name, for example "DifficultyModifierName_XpGainMultiplier".
    return Localization.Get($"DifficultyModifierName_{id}");
  }

  public static string GetTooltip(E_DifficultyModifierID id)
  {
    return Localization.Get($"DifficultyModifierTooltip_{id}");
  }
}

/// <summary>
/// Validation rule shared through the static table; instances cannot change after construction.
/// </summary>
public struct DifficultyModifierRule
{
  public readonly Vector2 _Range;
  public readonly float _DefaultValue;
  readonly int _roundingDecimal;

  public DifficultyModifierRule(float x, float y, float defaultValue, int roundingDecimal)
  {
    _Range = TPHelpers.EnsureVectorIsMinMax(new Vector2(x, y));
    _roundingDecimal = roundingDecimal;
    // A struct constructor must assign every field before it can call the instance method
    // Validate; the default is then replaced by its clamped and rounded form.
    _DefaultValue = defaultValue;
    _DefaultValue = Validate(_DefaultValue);
  }

  /// <summary>
  /// roundingOnly skips the range step. Rounding uses System.Math.Round, which rounds midpoints to
  /// even: with two decimals 1.237 becomes 1.24, and with zero decimals 7.6 becomes 8.
  /// </summary>
  public float Validate(float value, bool roundingOnly = false)
  {
    if (roundingOnly)
      return (float)System.Math.Round(value, _roundingDecimal);
    return (float)System.Math.Round(TPHelpers.Clamp(value, _Range), _roundingDecimal);
  }
}

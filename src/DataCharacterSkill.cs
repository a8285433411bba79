using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Skill rating (0 to __MAX_VALUE) plus XP toward its next point. Effective value is Value plus
/// trait modifiers, scaled by the category's state multiplier.
/// </summary>
[Serializable]
public class DataCharacterSkill
{
	public DataSkill Skill;

	[SerializeField]
	protected float Value;

	protected float Xp;

	public const float __MAX_VALUE = 100f;

	public DataCharacterSkill(DataCharacterSkill original)
	{
		Skill = original.Skill;
		Value = original.Value;
		Xp = original.Xp;
	}

	public DataCharacterSkill(DataSkill dataSkill)
	{
		Skill = dataSkill;
	}

	public DataCharacterSkill(DataSkill dataSkill, float val, float xp)
	{
		Skill = dataSkill;
		Value = val;
		Xp = xp;
	}

	public float GetBaseValue(bool roundValue = false)
	{
		return (!roundValue) ? Value : Mathf.Round(Value);
	}

	/// <summary>
	/// With a character, its trait manager supplies the modifier; otherwise the traits list is
	/// summed; with neither the result is 0.
	/// </summary>
	public float GetTraitsModifier(CharacterEntity character, bool roundValue = false, List<DataTrait> traits = null)
	{
		float num = 0f;
		if (character != null)
		{
			num = character._TraitsManager.GetSkillModifier(Skill.name);
		}
		else if (traits != null)
		{
			for (int i = 0; i < traits.Count; i++)
			{
				DataTrait dataTrait = traits[i];
				if (dataTrait._SkillModifiers != null)
				{
					num += ((!dataTrait._SkillModifiers.ContainsKey(Skill.name)) ? 0 : dataTrait._SkillModifiers[Skill.name]);
				}
			}
		}
		return (!roundValue) ? num : Mathf.Round(num);
	}

	/// <summary>
	/// Base value plus trait modifier, unclamped by default, so it can leave 0..100 when traits
	/// push it out.
	/// </summary>
	public float GetOriginalValue(CharacterEntity character, bool roundValue = false, bool clamped = false, List<DataTrait> traits = null)
	{
		float num = Value + GetTraitsModifier(character, false, traits);
		if (clamped)
		{
			num = Mathf.Clamp(num, 0f, 100f);
		}
		return (!roundValue) ? num : Mathf.Round(num);
	}

	/// <summary>
	/// Category returns a percentage; 0.01 turns it into a fraction. Without a character the
	/// multiplier is 0, so the value is left unscaled.
	/// </summary>
	public float GetStatesMultiplier(CharacterEntity character)
	{
		return (!(character != null)) ? 0f : (Skill._Category.GetStatesMultiplier(character) * 0.01f);
	}

	public float GetModifiedValue(CharacterEntity character, bool roundValue = false, bool clamped = true, List<DataTrait> traits = null)
	{
		float num = 0f;
		// A negative base-plus-traits total is floored at 0 before scaling, so states can never
		// turn it positive. Example: 60 with a -20% state gives 60 * 0.8 = 48.
		float num2 = Mathf.Max(num, GetOriginalValue(character, false, false, traits)) * (1f + GetStatesMultiplier(character));
		if (clamped)
		{
			num2 = Mathf.Clamp(num2, 0f, 100f);
		}
		return (!roundValue) ? num2 : Mathf.Round(num2);
	}

	/// <summary>
	/// Maps the clamped value linearly so 50 is neutral: 0 gives -0.665, 100 gives +0.665, 80 gives
	/// 0.399.
	/// </summary>
	public float GetActionModifier(CharacterEntity character = null, List<DataTrait> traits = null)
	{
		return (0.01f * (GetModifiedValue(character, false, true, traits) - 50f)) * 1.33f;
	}

	/// <summary>
	/// Same modifier as a rounded percentage, e.g. 0.399 becomes 40.
	/// </summary>
	public float GetDisplayActionModifier(CharacterEntity character, List<DataTrait> traits = null)
	{
		return Mathf.Round(GetActionModifier(character, traits) * 100f);
	}

	public void AddToValue(float offset)
	{
		SetValue(Value + offset);
	}

	/// <summary>
	/// Reaching the cap wipes stored XP, since no further level can be gained.
	/// </summary>
	public void SetValue(float val)
	{
		Value = Mathf.Clamp(val, 0f, __MAX_VALUE);
		if (Value == __MAX_VALUE)
		{
			Xp = 0f;
		}
	}

	public float GetXp()
	{
		return Xp;
	}

	public float GetXpThresholdForNextLevel()
	{
		return Skill.GetXpThresholdPerLevelForSkillValue(Value);
	}

	/// <summary>
	/// Fraction of the current level's threshold; the table lookup returns -1 when missing, which
	/// makes this negative.
	/// </summary>
	public float GetXpAsPercentage01()
	{
		return Xp / GetXpThresholdForNextLevel();
	}

	public float GetXpThresholdForLevel(float skillValue)
	{
		return Skill.GetXpThresholdPerLevelForSkillValue(skillValue);
	}

	/// <summary>
	/// Adds XP and recursively consumes leftover across thresholds, returning how many levels were
	/// gained; Value itself is not changed here, so the caller must apply the returned count.
	/// </summary>
	public int AddToXp(CharacterEntity character, float offset, int levelOffset = 0)
	{
		// Stops once base or trait-boosted value plus pending levels would hit the cap, so
		// overflow XP past 100 is discarded.
		if (Value + (float)levelOffset >= __MAX_VALUE || GetOriginalValue(character, false, false, null) + (float)levelOffset >= __MAX_VALUE)
		{
			return levelOffset;
		}
		// Multipliers apply only on the first call; recursive calls carry already-scaled leftover
		// XP. Intelligence adds half its action modifier, e.g. +0.4 gives x1.2.
		if (levelOffset == 0)
		{
			offset *= character._TraitsManager.GetXPGainMultiplier(Skill.name) * (1f + character.GetSkillActionModifier("Intelligence") / 2f);
		}
		Xp = Mathf.Max(0f, Xp + offset);
		// Each recursion checks the threshold for the next pending level, so later levels can cost
		// differently.
		float xpThresholdForLevel = GetXpThresholdForLevel(Value + (float)levelOffset);
		if (Xp >= xpThresholdForLevel)
		{
			offset = Xp - xpThresholdForLevel;
			Xp = 0f;
			levelOffset = AddToXp(character, offset, levelOffset + 1);
		}
		return levelOffset;
	}

	public int GainStandardXp(CharacterEntity character)
	{
		return AddToXp(character, 8f, 0);
	}

	/// <summary>
	/// Builds the NGUI-markup tooltip. With no character, traits and intelligenceSkill stand in;
	/// intelligenceSkill must then be non-null or the XP section throws.
	/// </summary>
	public string GetTooltip(CharacterEntity character, List<DataTrait> traits = null, DataCharacterSkill intelligenceSkill = null)
	{
		List<DataTrait> list = null;

		// Unclamped so the state-modifier line below can compare against the raw figure; num2 is
		// the clamped number shown.
		int num = (int)GetModifiedValue(character, true, false, traits);
		int num2 = (int)Mathf.Clamp(num, 0f, __MAX_VALUE);
		string text = TPHelpers.NguiFormattedColoredStringDisplay(num2.ToString(), DataLookup.__SKILLVALUE_TO_COLOR.GetColorForValue(num2));

		string text2 = $"[b]{Skill._Name}[/b] [b]{text}[/b]";
		if (num2 >= __MAX_VALUE)
		{
			text2 = $"{text2} [b]{Localization.Get("TOOLTIP_Skill_MaxReached")}[/b]";
		}

		int num3 = (int)GetBaseValue(true);
		text = TPHelpers.NguiFormattedColoredStringDisplay(num3.ToString(), DataLookup.__SKILLVALUE_TO_COLOR.GetColorForValue(num3));
		text2 = $"{text2}\n{"    ◦ "}{Localization.Format("TOOLTIP_Skill_BaseValue", text)}";
		int num4 = 0;
		if (character != null)
		{
			num4 = character._TraitsManager.GetSkillModifier(Skill.name, out list);
		}
		else if (traits != null)
		{
			list = new List<DataTrait>();
			for (int i = 0; i < traits.Count; i++)
			{
				if (traits[i]._SkillModifiers != null && traits[i]._SkillModifiers.ContainsKey(Skill.name) && traits[i]._SkillModifiers[Skill.name] != 0)
				{
					num4 += traits[i]._SkillModifiers[Skill.name];
					list.Add(traits[i]);
				}
			}
		}
		// list is only assigned when character or traits is given; with both null the trait
		// line is skipped.
		if (list != null && list.Count > 0)
		{
			text = TPHelpers.NguiFormattedSignedAndColoredIntDisplay(num4, false, false, false);
			text2 = $"{text2}\n{"    ◦ "}{Localization.Format("TOOLTIP_Skill_TraitModifier", text, PrintTraitList(list, ", ", "[i]{0}[/i]"))}";
		}

		// Whatever remains after base and traits is attributed to states. Example: base 40, traits
		// +10, modified 45 gives -5.
		num4 = num - Mathf.Max(0, num3 + num4);
		if (num4 != 0)
		{
			string[] statesAffectingCategory = Skill._Category._StatesAffectingCategory;
			// The localized line has exactly two state slots; extras are only warned about, and
			// fewer than two lines are skipped.
			if (statesAffectingCategory != null && statesAffectingCategory.Length >= 2)
			{
				if (statesAffectingCategory.Length > 2)
				{
					Debug.LogWarningFormat("the number of affecting states for skill {0} are bigger than 2 ({1}), cannot display them all", Skill.name, statesAffectingCategory.Length);
				}
				text = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(num4, false, true, false);
				text2 = $"{text2}\n{"    ◦ "}{Localization.Format("TOOLTIP_Skill_StateModifier", text, DataLookup.GetStateName(statesAffectingCategory[0]), DataLookup.GetStateName(statesAffectingCategory[1]))}";
			}
			else
			{
				Debug.LogWarningFormat("the number of affecting states for skill {0} are lower than 2 or the list is null, display not managed", Skill.name, (statesAffectingCategory != null) ? statesAffectingCategory.Length : 0);
			}
		}

		string gameName = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits), false, false, true);
		string text3 = Localization.Format("TOOLTIP_Skill_SkillBasedEfficiency", gameName, Skill._Name);
		text2 = $"{text2}\n\n{"• "}{text3}";

		// Camp bonuses are negated because a higher skill reduces the stated condition (fatigue,
		// depression, injury) gained there.
		if (Skill.name == "Strength")
		{
			gameName = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(-GetDisplayActionModifier(character, traits), true, false, true);
			text3 = Localization.Format("TOOLTIP_Skill_Camp_StateBonus", gameName, DataLookup.GetStateName("Fatigue"), Format("Workshop", "Forge", "WaterSupplies", "Sawmill", "Quarry"));
			text2 = $"{text2}\n\n{"• "}{text3}";
		}
		else if (Skill.name == "Agility")
		{
			gameName = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(-GetDisplayActionModifier(character, traits), true, false, true);
			text3 = Localization.Format("TOOLTIP_Skill_Camp_StateBonus", gameName, DataLookup.GetStateName("Fatigue"), Format("Herbalist", "Hunting", "Exploration"));
			text2 = $"{text2}\n\n{"• "}{text3}";
		}
		else if (Skill.name == "Constitution")
		{
			gameName = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(-GetDisplayActionModifier(character, traits), true, false, true);
			text3 = Localization.Format("TOOLTIP_Skill_Camp_StateBonus", gameName, DataLookup.GetStateName("Fatigue"), Format("ShipWreck", "FruitsHarvesting", "Crops", "Pens"));
			text2 = $"{text2}\n\n{"• "}{text3}";
			text3 = Localization.Format("TOOLTIP_Skill_Camp_StateBonus", gameName, DataLookup.GetStateName("Depression"), Format("Sawmill", "Quarry"));
			text2 = $"{text2}\n{"• "}{text3}";
		}
		else if (Skill.name == "Stealth")
		{
			gameName = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(-GetDisplayActionModifier(character, traits), true, false, true);
			text3 = Localization.Format("TOOLTIP_Skill_Camp_StateBonus", gameName, DataLookup.GetStateName("Injury"), Format("Hunting"));
			text2 = $"{text2}\n\n{"• "}{text3}";

			// Stealth shifts exploration encounter chance by 50 minus the rounded skill value: 70
			// gives -20.
			gameName = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(50f - GetModifiedValue(character, true, true, traits), true);
			text3 = Localization.Format("TOOLTIP_Skill_Camp_EncounterChanceBonus", gameName, Format("Exploration"));
			text2 = $"{text2}\n{"• "}{text3}";
		}

		// These if/else chains are separate groups, so one skill name can only match in one group,
		// but a chain must stay mutually exclusive within itself.
		if (Skill.name == "Intelligence")
		{
			// Halved to match the Intelligence factor used in AddToXp.
			gameName = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(Mathf.Round(GetDisplayActionModifier(character, traits) / 2f));
			text3 = Localization.Format("TOOLTIP_Skill_XpGainsBonus", gameName);
			text2 = $"{text2}\n\n{"• "}{text3}";
		}
		else if (Skill.name == "Courage")
		{
			gameName = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(-GetDisplayActionModifier(character, traits), true, false, true);
			text3 = Localization.Format("TOOLTIP_Skill_Camp_StateBonus", gameName, DataLookup.GetStateName("Depression"), Format("ShipWreck", "MedicalTent_Medic"));
			text2 = $"{text2}\n\n{"• "}{text3}";
		}
		else if (Skill.name == "Charisma")
		{
			gameName = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits));
			text3 = Localization.Format("TOOLTIP_Skill_Camp_DepressionHealBonus", gameName, Format("Tavern"));
			text2 = $"{text2}\n\n{"• "}{text3}";
		}
		else if (Skill.name == "Wisdom")
		{
			gameName = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(-GetDisplayActionModifier(character, traits), true, false, true);
			text3 = Localization.Format("TOOLTIP_Skill_Camp_StateBonus", gameName, DataLookup.GetStateName("Fatigue"), Format("MedicalTent"));
			text2 = $"{text2}\n\n{"• "}{text3}";
			text3 = Localization.Format("TOOLTIP_Skill_Camp_StateBonus", gameName, DataLookup.GetStateName("Depression"), Format("Fishing"));
			text2 = $"{text2}\n{"• "}{text3}";
		}

		if (Skill.name == "Medecine")
		{
			gameName = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits));
			text3 = Localization.Format("TOOLTIP_Skill_Camp_HealBonus", gameName, Format("MedicalTent"));
			text2 = $"{text2}\n\n{"• "}{text3}";

			// For a real character the heal bonus comes from the heal action; otherwise it is
			// estimated by remapping the clamped action multiplier from 0.33..1.66 onto the offset
			// range.
			int num5;
			if (character != null)
			{
				num5 = new DataUIE_HealTrait(E_TraitType.Diseases).SetSkillMultiplier("Medecine").GetActionPower(new List<CharacterEntity> { character });
			}
			else
			{
				num5 = Mathf.RoundToInt(TPHelpers.Remap(Mathf.Clamp(1f + GetActionModifier(character, traits), DataLookup.__ACTIONBONUS_CLAMP.x, DataLookup.__ACTIONBONUS_CLAMP.y), 0.33f, 1.66f, DataLookup.__HEALTRAIT_SKILLBONUS_OFFSET_RANGE.x, DataLookup.__HEALTRAIT_SKILLBONUS_OFFSET_RANGE.y));
			}
			gameName = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(num5);
			text3 = Localization.Format("TOOLTIP_Skill_Camp_TraitHealBonus", gameName, Format("MedicalTent"));
			text2 = $"{text2}\n{"• "}{text3}";
		}
		else if (Skill.name == "Crafting")
		{
			gameName = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits));
			text3 = Localization.Format("TOOLTIP_Skill_Camp_CraftingBonus", gameName, Format("Workshop", "Forge"));
			text2 = $"{text2}\n\n{"• "}{text3}";
		}
		else if (Skill.name == "Cooking")
		{
			gameName = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(TPSingleton<Cooking>.Get(false).GetCharacterSkillDisplayActionModifier(this, traits));
			text3 = Localization.Format("TOOLTIP_Skill_Camp_CookingBonus", gameName, Format("CookingPot"));
			text2 = $"{text2}\n\n{"• "}{text3}";
		}
		else if (Skill.name == "Fishing")
		{
			gameName = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits));
			text3 = Localization.Format("TOOLTIP_Skill_Camp_ResourcesBonus", gameName, Format("Fishing"));
			text2 = $"{text2}\n\n{"• "}{text3}";
		}
		else if (Skill.name == "Hunting")
		{
			gameName = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits));
			text3 = Localization.Format("TOOLTIP_Skill_Camp_ResourcesBonus", gameName, Format("Hunting"));
			text2 = $"{text2}\n\n{"• "}{text3}";

			gameName = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(Mathf.Round(50f - ExplorationEntityAction.GetHuntSkillRemapped(GetModifiedValue(character, true, true, traits))), true);
			text3 = Localization.Format("TOOLTIP_Skill_Camp_EncounterChanceBonus", gameName, Format("Exploration"));
			text2 = $"{text2}\n{"• "}{text3}";
		}
		else if (Skill.name == "Beast Handling")
		{
			gameName = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits));
			text3 = Localization.Format("TOOLTIP_Skill_Camp_BeastHealBonus", gameName, Format("Pens"));
			text2 = $"{text2}\n\n{"• "}{text3}";

			gameName = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits));
			text3 = Localization.Format("TOOLTIP_Skill_Camp_ResourcesBonus", gameName, Format("Pens"));
			text2 = $"{text2}\n{"• "}{text3}";
		}

		if (Skill.name == "Exploration")
		{
			gameName = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits));
			text3 = Localization.Format("TOOLTIP_Skill_Camp_ExplorationBonus", gameName, Format("Exploration"));
			text2 = $"{text2}\n\n{"• "}{text3}";
		}
		else if (Skill.name == "Scavenging")
		{
			gameName = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits));
			text3 = Localization.Format("TOOLTIP_Skill_Camp_ResourcesBonus", gameName, Format("ShipWreck", "WaterSupplies"));
			text2 = $"{text2}\n\n{"• "}{text3}";
		}
		else if (Skill.name == "Mining")
		{
			gameName = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits));
			text3 = Localization.Format("TOOLTIP_Skill_Camp_ResourcesBonus", gameName, Format("Quarry"));
			text2 = $"{text2}\n\n{"• "}{text3}";
		}
		else if (Skill.name == "Harvesting")
		{
			gameName = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits));
			text3 = Localization.Format("TOOLTIP_Skill_Camp_ResourcesBonus", gameName, Format("FruitsHarvesting", "Herbalist"));
			text2 = $"{text2}\n\n{"• "}{text3}";
		}
		else if (Skill.name == "Forestry")
		{
			gameName = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits));
			text3 = Localization.Format("TOOLTIP_Skill_Camp_ResourcesBonus", gameName, Format("Sawmill"));
			text2 = $"{text2}\n\n{"• "}{text3}";
		}
		else if (Skill.name == "Gardening")
		{
			gameName = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits));
			text3 = Localization.Format("TOOLTIP_Skill_Camp_PlowingBonus", gameName, Format("Crops"));
			text2 = $"{text2}\n\n{"• "}{text3}";

			gameName = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits));
			text3 = Localization.Format("TOOLTIP_Skill_Camp_ResourcesBonus", gameName, Format("Crops"));
			text2 = $"{text2}\n{"• "}{text3}";
		}

		// Recomputes the trait XP multiplier, reusing list so the trait names printed below match
		// this section rather than the modifier one.
		float num6 = 1f;
		if (character != null)
		{
			num6 = character._TraitsManager.GetXPGainMultiplier(out list, Skill.name);
		}
		else if (traits != null)
		{
			list = new List<DataTrait>();
			for (int j = 0; j < traits.Count; j++)
			{
				float num7 = 1f;
				if (traits[j]._XPGainMultipliers != null)
				{
					if (traits[j]._XPGainMultipliers.ContainsKey(Skill.name))
					{
						num7 *= traits[j]._XPGainMultipliers[Skill.name];
					}
					// A trait's "All" entry compounds with its per-skill entry, except for a skill
					// literally named "All".
					if (Skill.name != "All" && traits[j]._XPGainMultipliers.ContainsKey("All"))
					{
						num7 *= traits[j]._XPGainMultipliers["All"];
					}
				}
				if (Skill != null && traits[j]._SkillCategoryXPGainMultipliers != null && traits[j]._SkillCategoryXPGainMultipliers.ContainsKey(Skill._Category.name))
				{
					num7 *= traits[j]._SkillCategoryXPGainMultipliers[Skill._Category.name];
				}
				// Only traits that actually change XP gain are listed.
				if (num7 != 1f)
				{
					num6 *= num7;
					list.Add(traits[j]);
				}
			}
		}
		float num8 = 1f + ((!(character != null)) ? intelligenceSkill.GetActionModifier(character, traits) : character.GetSkillActionModifier("Intelligence")) / 2f;
		if (num6 != 1f || num8 != 1f)
		{
			// Combined multiplier shown as a percentage change: 1.2 * 1.1 gives +32.
			text = TPHelpers.NguiFormattedSignedAndColoredIntDisplay(Mathf.RoundToInt(__MAX_VALUE * (num6 * num8 - 1f)), false, false, true);
			text2 = $"{text2}\n\n{"• "}{Localization.Format("TOOLTIP_Skill_XPGainMultiplier", text)}";
			if (num6 != 1f)
			{
				text2 = $"{text2}\n{"    ◦ "}{Localization.Format("TOOLTIP_TraitsList", PrintTraitList(list, ", ", "[i]{0}[/i]"))}";
			}
		}

		if (character != null)
		{
			// Extra blank line keeps spacing when no trait sub-list was printed.
			if (list.Count == 0)
			{
				text2 += "\n";
			}
			// XP rounded to two decimals for display.
			string text4 = Localization.Format("TOOLTIP_Level_XP", Mathf.Round(GetXp() * __MAX_VALUE) / __MAX_VALUE, GetXpThresholdForNextLevel());
			bool flag = GetBaseValue() >= __MAX_VALUE || GetOriginalValue(character, false, false, traits) >= __MAX_VALUE;
			text2 = $"{text2}\n{"• "}{text4} {((!flag) ? string.Empty : Localization.Get("TOOLTIP_Skill_MaxReached"))}";
		}

		return text2;
	}

	protected string PrintTraitList(List<DataTrait> traits, string separator = ", ", string format = "{0}")
	{
		string empty = string.Empty;
		if (traits != null && traits.Count > 0)
		{
			empty = string.Format(format, traits[0]._Name);
			for (int num = 1; num < traits.Count; num++)
			{
				empty = $"{empty}{separator}{string.Format(format, traits[num]._Name)}";
			}
		}
		return empty;
	}

	/// <summary>
	/// Joins localized camp entity names with "/", each in bold; null with no names.
	/// </summary>
	protected string Format(params string[] campEntities)
	{
		if (campEntities != null && campEntities.Length > 0)
		{
			string text = $"[b]{Localization.Get("Entity_Name_" + campEntities[0])}[/b]";
			for (int i = 1; i < campEntities.Length; i++)
			{
				text = $"{text}/[b]{Localization.Get("Entity_Name_" + campEntities[i])}[/b]";
			}
			return text;
		}
		return null;
	}
}

/*
 * Holds one character's level in one skill and turns it into the numbers and the tooltip the game
 * shows. The stored Value (0 to 100) gets trait modifiers added in GetOriginalValue, is floored at
 * 0 and scaled by the skill category's states multiplier in GetModifiedValue, and is then mapped
 * to an action modifier centred on 50. AddToXp collects experience against a per-level threshold
 * read from the DataSkill and returns how many levels were earned, without changing Value;
 * SetValue and AddToValue apply a change, clamping it and clearing Xp at the cap. GetTooltip
 * reuses these calculations to build localized, NGUI-formatted text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DataCharacterSkill
{
	/// <summary>
	/// Skill asset this entry refers to; its asset name is the key for trait modifiers, XP
	/// multipliers and the tooltip's per-skill lines.
	/// </summary>
	public DataSkill Skill;

	/// <summary>
	/// Stored skill level before any modifiers; SetValue keeps it within 0 to __MAX_VALUE.
	/// </summary>
	[SerializeField]
	protected float Value;

	/// <summary>
	/// Experience toward the next level; AddToXp zeroes it on each level-up and then carries the
	/// overflow into the next level.
	/// </summary>
	protected float Xp;

	/// <summary>
	/// Cap for skill values; the tooltip also uses it as the factor 100 to turn multipliers into
	/// percentages.
	/// </summary>
	public const float __MAX_VALUE = 100f;

	/// <summary>
	/// Copies all three fields; Skill stays a reference to the same asset.
	/// </summary>
	public DataCharacterSkill(DataCharacterSkill original)
	{
		Skill = original.Skill;
		Value = original.Value;
		Xp = original.Xp;
	}

	/// <summary>
	/// Value and Xp start at 0.
	/// </summary>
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
	/// Sums this skill's trait modifiers. A given character takes precedence and its traits manager
	/// supplies the total; the traits list is walked only when there is no character, and a trait
	/// with no entry for Skill.name adds 0. Example: traits of +5 and -3 give 2. If both are null,
	/// the result is 0.
	/// </summary>
	public float GetTraitsModifier(CharacterEntity character, bool roundValue = false, List<DataTrait> traits = null)
	{
		float modifier = 0f;
		if (character != null)
		{
			modifier = character._TraitsManager.GetSkillModifier(Skill.name);
		}
		else if (traits != null)
		{
			for (int i = 0; i < traits.Count; i++)
			{
				DataTrait dataTrait = traits[i];
				if (dataTrait._SkillModifiers != null)
				{
					modifier += ((!dataTrait._SkillModifiers.ContainsKey(Skill.name)) ? 0 : dataTrait._SkillModifiers[Skill.name]);
				}
			}
		}
		return (!roundValue) ? modifier : Mathf.Round(modifier);
	}

	/// <summary>
	/// Base value plus the trait modifier. It is unclamped by default, so it can go above 100 or
	/// below 0; AddToXp and the tooltip use this unclamped form to detect the cap.
	/// </summary>
	public float GetOriginalValue(CharacterEntity character, bool roundValue = false, bool clamped = false, List<DataTrait> traits = null)
	{
		float originalValue = Value + GetTraitsModifier(character, false, traits);
		if (clamped)
		{
			originalValue = Mathf.Clamp(originalValue, 0f, __MAX_VALUE);
		}
		return (!roundValue) ? originalValue : Mathf.Round(originalValue);
	}

	/// <summary>
	/// Turns the category's states multiplier into a fraction, so 20 becomes 0.2. Without a
	/// character it returns 0, and states then leave the value unchanged.
	/// </summary>
	public float GetStatesMultiplier(CharacterEntity character)
	{
		return (character == null) ? 0f : (Skill._Category.GetStatesMultiplier(character) * 0.01f);
	}

	public float GetModifiedValue(CharacterEntity character, bool roundValue = false, bool clamped = true, List<DataTrait> traits = null)
	{
		// Negative original values are floored to 0 before scaling. Example: Value 60, traits +10
		// and a states multiplier of 20 give 70 * 1.2 = 84. With clamping, 90 * 1.2 = 108 becomes
		// 100.
		float modifiedValue = Mathf.Max(0f, GetOriginalValue(character, false, false, traits)) * (1f + GetStatesMultiplier(character));
		if (clamped)
		{
			modifiedValue = Mathf.Clamp(modifiedValue, 0f, __MAX_VALUE);
		}
		return (!roundValue) ? modifiedValue : Mathf.Round(modifiedValue);
	}

	/// <summary>
	/// Maps the clamped modified value onto a signed factor centred on 50: 0 gives -0.665, 50 gives
	/// 0, 80 gives 0.399 and 100 gives 0.665.
	/// </summary>
	public float GetActionModifier(CharacterEntity character = null, List<DataTrait> traits = null)
	{
		return (0.01f * (GetModifiedValue(character, false, true, traits) - 50f)) * 1.33f;
	}

	/// <summary>
	/// Action modifier as a whole percentage; for example, 0.399 becomes 40.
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
	/// Clamps to 0..100; reaching exactly the cap discards any stored Xp.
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

	/// <summary>
	/// Threshold is read from the skill's table at the current Value, not at any pending level.
	/// </summary>
	public float GetXpThresholdForNextLevel()
	{
		return Skill.GetXpThresholdPerLevelForSkillValue(Value);
	}

	public float GetXpAsPercentage01()
	{
		// Progress toward the next level as a fraction; for example, Xp 5 against a threshold of
		// 10 gives 0.5.
		return Xp / GetXpThresholdForNextLevel();
	}

	public float GetXpThresholdForLevel(float skillValue)
	{
		return Skill.GetXpThresholdPerLevelForSkillValue(skillValue);
	}

	/// <summary>
	/// Adds experience and returns the number of levels it earns, counting on from levelOffset;
	/// changing Value is left to the caller. The multipliers apply only on the outer call
	/// (levelOffset 0), and character is dereferenced there. Each time Xp meets the threshold for
	/// Value + levelOffset, the excess is carried into a recursive call one level higher. Example:
	/// Value 20, Xp 5, an effective offset of 8 and a threshold of 10 give Xp 13 and an excess of
	/// 3. That leaves Xp 3 at level 21, and a result of 1 if 3 is below that level's threshold.
	/// </summary>
	public int AddToXp(CharacterEntity character, float offset, int levelOffset = 0)
	{
		// Stops once the base value, or the trait-adjusted value, plus pending levels reaches the
		// cap. A carried excess is dropped here, because Xp was already zeroed.
		if (Value + (float)levelOffset >= __MAX_VALUE || GetOriginalValue(character, false, false, null) + (float)levelOffset >= __MAX_VALUE)
		{
			return levelOffset;
		}
		if (levelOffset == 0)
		{
			// Trait multiplier times an Intelligence factor of 1 plus half its action modifier;
			// Intelligence 80 gives 1 + 0.399 / 2, about 1.2.
			offset *= character._TraitsManager.GetXPGainMultiplier(Skill.name) * (1f + character.GetSkillActionModifier("Intelligence") / 2f);
		}
		// A negative offset can lower Xp, but never below 0.
		Xp = Mathf.Max(0f, Xp + offset);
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
		// Grants 8 XP, passed through the trait and Intelligence multipliers.
		return AddToXp(character, 8f, 0);
	}

	/// <summary>
	/// Builds the tooltip in sections: a header with the shown value, then base, trait-modifier and
	/// state-modifier lines, then skill-specific lines, the XP gain multiplier and, for a
	/// character, XP progress. Without a character, the traits list stands in for the character's
	/// traits and intelligenceSkill supplies the Intelligence factor.
	/// </summary>
	public string GetTooltip(CharacterEntity character, List<DataTrait> traits = null, DataCharacterSkill intelligenceSkill = null)
	{
		List<DataTrait> listedTraits = null;

		// Unclamped so the state-modifier line below can compare against the raw figure; shownValue
		// is the clamped number shown.
		int modifiedValue = (int)GetModifiedValue(character, true, false, traits);
		int shownValue = (int)Mathf.Clamp(modifiedValue, 0f, __MAX_VALUE);
		string formatted = TPHelpers.NguiFormattedColoredStringDisplay(shownValue.ToString(), DataLookup.__SKILLVALUE_TO_COLOR.GetColorForValue(shownValue));

		string tooltip = $"[b]{Skill._Name}[/b] [b]{formatted}[/b]";
		// shownValue is clamped, so this holds only at exactly 100.
		if (shownValue >= __MAX_VALUE)
		{
			tooltip = $"{tooltip} [b]{Localization.Get("TOOLTIP_Skill_MaxReached")}[/b]";
		}

		int baseValue = (int)GetBaseValue(true);
		formatted = TPHelpers.NguiFormattedColoredStringDisplay(baseValue.ToString(), DataLookup.__SKILLVALUE_TO_COLOR.GetColorForValue(baseValue));
		tooltip = $"{tooltip}\n{"    ◦ "}{Localization.Format("TOOLTIP_Skill_BaseValue", formatted)}";
		int modifier = 0;
		if (character != null)
		{
			// Same precedence as GetTraitsModifier, but it also collects the contributing traits
			// so they can be named.
			modifier = character._TraitsManager.GetSkillModifier(Skill.name, out listedTraits);
		}
		else if (traits != null)
		{
			listedTraits = new List<DataTrait>();
			for (int i = 0; i < traits.Count; i++)
			{
				// Traits with a zero modifier are neither summed nor listed.
				if (traits[i]._SkillModifiers != null && traits[i]._SkillModifiers.ContainsKey(Skill.name) && traits[i]._SkillModifiers[Skill.name] != 0)
				{
					modifier += traits[i]._SkillModifiers[Skill.name];
					listedTraits.Add(traits[i]);
				}
			}
		}
		// listedTraits is only assigned when character or traits is given; with both null the
		// trait line is skipped.
		if (listedTraits != null && listedTraits.Count > 0)
		{
			formatted = TPHelpers.NguiFormattedSignedAndColoredIntDisplay(modifier, false, false, false);
			tooltip = $"{tooltip}\n{"    ◦ "}{Localization.Format("TOOLTIP_Skill_TraitModifier", formatted, PrintTraitList(listedTraits, ", ", "[i]{0}[/i]"))}";
		}

		// The state line shows what remains after removing base and traits: base 60, traits +10
		// and modified 84 give 14. The base-plus-traits sum is floored at 0, as GetModifiedValue
		// floors it.
		modifier = modifiedValue - Mathf.Max(0, baseValue + modifier);
		if (modifier != 0)
		{
			string[] statesAffectingCategory = Skill._Category._StatesAffectingCategory;
			// Names exactly the first two affecting states. More than two logs a warning but still
			// prints the line; fewer logs a warning and prints nothing.
			if (statesAffectingCategory != null && statesAffectingCategory.Length >= 2)
			{
				if (statesAffectingCategory.Length > 2)
				{
					Debug.LogWarningFormat("the number of affecting states for skill {0} are bigger than 2 ({1}), cannot display them all", Skill.name, statesAffectingCategory.Length);
				}
				formatted = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(modifier, false, true, false);
				tooltip = $"{tooltip}\n{"    ◦ "}{Localization.Format("TOOLTIP_Skill_StateModifier", formatted, DataLookup.GetStateName(statesAffectingCategory[0]), DataLookup.GetStateName(statesAffectingCategory[1]))}";
			}
			else
			{
				Debug.LogWarningFormat("the number of affecting states for skill {0} are lower than 2 or the list is null, display not managed", Skill.name, (statesAffectingCategory != null) ? statesAffectingCategory.Length : 0);
			}
		}

		// Every skill gets this general efficiency line, using the percentage from
		// GetDisplayActionModifier.
		string bonus = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits), false, false, true);
		string line = Localization.Format("TOOLTIP_Skill_SkillBasedEfficiency", bonus, Skill._Name);
		tooltip = $"{tooltip}\n\n{"• "}{line}";

		// Each skill name appears in only one of the four if-chains below, so at most one block
		// adds lines for a given skill. Camp state bonuses show the action modifier negated, so a
		// skill above 50 shows a negative figure.
		if (Skill.name == "Strength")
		{
			bonus = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(-GetDisplayActionModifier(character, traits), true, false, true);
			line = Localization.Format("TOOLTIP_Skill_Camp_StateBonus", bonus, DataLookup.GetStateName("Fatigue"), Format("Workshop", "Forge", "WaterSupplies", "Sawmill", "Quarry"));
			tooltip = $"{tooltip}\n\n{"• "}{line}";
		}
		else if (Skill.name == "Agility")
		{
			bonus = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(-GetDisplayActionModifier(character, traits), true, false, true);
			line = Localization.Format("TOOLTIP_Skill_Camp_StateBonus", bonus, DataLookup.GetStateName("Fatigue"), Format("Herbalist", "Hunting", "Exploration"));
			tooltip = $"{tooltip}\n\n{"• "}{line}";
		}
		else if (Skill.name == "Constitution")
		{
			bonus = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(-GetDisplayActionModifier(character, traits), true, false, true);
			line = Localization.Format("TOOLTIP_Skill_Camp_StateBonus", bonus, DataLookup.GetStateName("Fatigue"), Format("ShipWreck", "FruitsHarvesting", "Crops", "Pens"));
			tooltip = $"{tooltip}\n\n{"• "}{line}";
			line = Localization.Format("TOOLTIP_Skill_Camp_StateBonus", bonus, DataLookup.GetStateName("Depression"), Format("Sawmill", "Quarry"));
			tooltip = $"{tooltip}\n{"• "}{line}";
		}
		else if (Skill.name == "Stealth")
		{
			bonus = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(-GetDisplayActionModifier(character, traits), true, false, true);
			line = Localization.Format("TOOLTIP_Skill_Camp_StateBonus", bonus, DataLookup.GetStateName("Injury"), Format("Hunting"));
			tooltip = $"{tooltip}\n\n{"• "}{line}";

			// Encounter chance offset from 50; a modified Stealth of 70 shows -20.
			bonus = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(50f - GetModifiedValue(character, true, true, traits), true);
			line = Localization.Format("TOOLTIP_Skill_Camp_EncounterChanceBonus", bonus, Format("Exploration"));
			tooltip = $"{tooltip}\n{"• "}{line}";
		}

		if (Skill.name == "Intelligence")
		{
			bonus = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(Mathf.Round(GetDisplayActionModifier(character, traits) / 2f));
			line = Localization.Format("TOOLTIP_Skill_XpGainsBonus", bonus);
			tooltip = $"{tooltip}\n\n{"• "}{line}";
		}
		else if (Skill.name == "Courage")
		{
			bonus = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(-GetDisplayActionModifier(character, traits), true, false, true);
			line = Localization.Format("TOOLTIP_Skill_Camp_StateBonus", bonus, DataLookup.GetStateName("Depression"), Format("ShipWreck", "MedicalTent_Medic"));
			tooltip = $"{tooltip}\n\n{"• "}{line}";
		}
		else if (Skill.name == "Charisma")
		{
			bonus = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits));
			line = Localization.Format("TOOLTIP_Skill_Camp_DepressionHealBonus", bonus, Format("Tavern"));
			tooltip = $"{tooltip}\n\n{"• "}{line}";
		}
		else if (Skill.name == "Wisdom")
		{
			bonus = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(-GetDisplayActionModifier(character, traits), true, false, true);
			line = Localization.Format("TOOLTIP_Skill_Camp_StateBonus", bonus, DataLookup.GetStateName("Fatigue"), Format("MedicalTent"));
			tooltip = $"{tooltip}\n\n{"• "}{line}";
			line = Localization.Format("TOOLTIP_Skill_Camp_StateBonus", bonus, DataLookup.GetStateName("Depression"), Format("Fishing"));
			tooltip = $"{tooltip}\n{"• "}{line}";
		}

		if (Skill.name == "Medecine")
		{
			bonus = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits));
			line = Localization.Format("TOOLTIP_Skill_Camp_HealBonus", bonus, Format("MedicalTent"));
			tooltip = $"{tooltip}\n\n{"• "}{line}";

			int traitHealBonus;
			if (character != null)
			{
				// With a character, the figure comes from a heal trait action run for that
				// character; otherwise it is estimated below.
				traitHealBonus = new DataUIE_HealTrait(E_TraitType.Diseases).SetSkillMultiplier("Medecine").GetActionPower(new List<CharacterEntity> { character });
			}
			else
			{
				// For values 0 to 100, 1 plus the action modifier spans 0.335 to 1.665, which
				// matches the 0.33 to 1.66 input range. After clamping to the action bonus range,
				// that is remapped onto the heal-trait offset range.
				traitHealBonus = Mathf.RoundToInt(TPHelpers.Remap(Mathf.Clamp(1f + GetActionModifier(character, traits), DataLookup.__ACTIONBONUS_CLAMP.x, DataLookup.__ACTIONBONUS_CLAMP.y), 0.33f, 1.66f, DataLookup.__HEALTRAIT_SKILLBONUS_OFFSET_RANGE.x, DataLookup.__HEALTRAIT_SKILLBONUS_OFFSET_RANGE.y));
			}
			bonus = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(traitHealBonus);
			line = Localization.Format("TOOLTIP_Skill_Camp_TraitHealBonus", bonus, Format("MedicalTent"));
			tooltip = $"{tooltip}\n{"• "}{line}";
		}
		else if (Skill.name == "Crafting")
		{
			bonus = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits));
			line = Localization.Format("TOOLTIP_Skill_Camp_CraftingBonus", bonus, Format("Workshop", "Forge"));
			tooltip = $"{tooltip}\n\n{"• "}{line}";
		}
		else if (Skill.name == "Cooking")
		{
			// Cooking's figure comes from the Cooking singleton instead of the plain action
			// modifier.
			bonus = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(TPSingleton<Cooking>.Get(false).GetCharacterSkillDisplayActionModifier(this, traits));
			line = Localization.Format("TOOLTIP_Skill_Camp_CookingBonus", bonus, Format("CookingPot"));
			tooltip = $"{tooltip}\n\n{"• "}{line}";
		}
		else if (Skill.name == "Fishing")
		{
			bonus = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits));
			line = Localization.Format("TOOLTIP_Skill_Camp_ResourcesBonus", bonus, Format("Fishing"));
			tooltip = $"{tooltip}\n\n{"• "}{line}";
		}
		else if (Skill.name == "Hunting")
		{
			bonus = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits));
			line = Localization.Format("TOOLTIP_Skill_Camp_ResourcesBonus", bonus, Format("Hunting"));
			tooltip = $"{tooltip}\n\n{"• "}{line}";

			// The Hunting encounter bonus goes through ExplorationEntityAction's remap before
			// being offset from 50.
			bonus = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(Mathf.Round(50f - ExplorationEntityAction.GetHuntSkillRemapped(GetModifiedValue(character, true, true, traits))), true);
			line = Localization.Format("TOOLTIP_Skill_Camp_EncounterChanceBonus", bonus, Format("Exploration"));
			tooltip = $"{tooltip}\n{"• "}{line}";
		}
		else if (Skill.name == "Beast Handling")
		{
			bonus = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits));
			line = Localization.Format("TOOLTIP_Skill_Camp_BeastHealBonus", bonus, Format("Pens"));
			tooltip = $"{tooltip}\n\n{"• "}{line}";

			bonus = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits));
			line = Localization.Format("TOOLTIP_Skill_Camp_ResourcesBonus", bonus, Format("Pens"));
			tooltip = $"{tooltip}\n{"• "}{line}";
		}

		if (Skill.name == "Exploration")
		{
			bonus = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits));
			line = Localization.Format("TOOLTIP_Skill_Camp_ExplorationBonus", bonus, Format("Exploration"));
			tooltip = $"{tooltip}\n\n{"• "}{line}";
		}
		else if (Skill.name == "Scavenging")
		{
			bonus = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits));
			line = Localization.Format("TOOLTIP_Skill_Camp_ResourcesBonus", bonus, Format("ShipWreck", "WaterSupplies"));
			tooltip = $"{tooltip}\n\n{"• "}{line}";
		}
		else if (Skill.name == "Mining")
		{
			bonus = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits));
			line = Localization.Format("TOOLTIP_Skill_Camp_ResourcesBonus", bonus, Format("Quarry"));
			tooltip = $"{tooltip}\n\n{"• "}{line}";
		}
		else if (Skill.name == "Harvesting")
		{
			bonus = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits));
			line = Localization.Format("TOOLTIP_Skill_Camp_ResourcesBonus", bonus, Format("FruitsHarvesting", "Herbalist"));
			tooltip = $"{tooltip}\n\n{"• "}{line}";
		}
		else if (Skill.name == "Forestry")
		{
			bonus = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits));
			line = Localization.Format("TOOLTIP_Skill_Camp_ResourcesBonus", bonus, Format("Sawmill"));
			tooltip = $"{tooltip}\n\n{"• "}{line}";
		}
		else if (Skill.name == "Gardening")
		{
			bonus = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits));
			line = Localization.Format("TOOLTIP_Skill_Camp_PlowingBonus", bonus, Format("Crops"));
			tooltip = $"{tooltip}\n\n{"• "}{line}";

			bonus = TPHelpers.NguiFormattedSignedAndColoredFloatDisplay(GetDisplayActionModifier(character, traits));
			line = Localization.Format("TOOLTIP_Skill_Camp_ResourcesBonus", bonus, Format("Crops"));
			tooltip = $"{tooltip}\n{"• "}{line}";
		}

		// Recomputes the trait XP multiplier, reusing listedTraits so the trait names printed below
		// match this section rather than the modifier one.
		float traitsXpMultiplier = 1f;
		if (character != null)
		{
			// Same precedence as the modifier section, but for XP gain multipliers.
			traitsXpMultiplier = character._TraitsManager.GetXPGainMultiplier(out listedTraits, Skill.name);
		}
		else if (traits != null)
		{
			listedTraits = new List<DataTrait>();
			for (int j = 0; j < traits.Count; j++)
			{
				float traitXpMultiplier = 1f;
				if (traits[j]._XPGainMultipliers != null)
				{
					if (traits[j]._XPGainMultipliers.ContainsKey(Skill.name))
					{
						traitXpMultiplier *= traits[j]._XPGainMultipliers[Skill.name];
					}
					// A trait's "All" multiplier stacks with its skill-specific one unless the
					// skill is itself named "All", and a category multiplier stacks as well.
					// Example: 1.2 for the skill and 0.5 for All give 0.6. Only traits whose
					// combined multiplier differs from 1 are listed.
					if (Skill.name != "All" && traits[j]._XPGainMultipliers.ContainsKey("All"))
					{
						traitXpMultiplier *= traits[j]._XPGainMultipliers["All"];
					}
				}
				if (Skill != null && traits[j]._SkillCategoryXPGainMultipliers != null && traits[j]._SkillCategoryXPGainMultipliers.ContainsKey(Skill._Category.name))
				{
					traitXpMultiplier *= traits[j]._SkillCategoryXPGainMultipliers[Skill._Category.name];
				}
				if (traitXpMultiplier != 1f)
				{
					traitsXpMultiplier *= traitXpMultiplier;
					listedTraits.Add(traits[j]);
				}
			}
		}
		// Same Intelligence factor that AddToXp applies.
		float intelligenceXpMultiplier = 1f + ((character == null) ? intelligenceSkill.GetActionModifier(character, traits) : character.GetSkillActionModifier("Intelligence")) / 2f;
		if (traitsXpMultiplier != 1f || intelligenceXpMultiplier != 1f)
		{
			// Combined multiplier shown as a percentage change; traits 1.5 and Intelligence 1.2
			// give 1.8, shown as +80.
			formatted = TPHelpers.NguiFormattedSignedAndColoredIntDisplay(Mathf.RoundToInt(__MAX_VALUE * (traitsXpMultiplier * intelligenceXpMultiplier - 1f)), false, false, true);
			tooltip = $"{tooltip}\n\n{"• "}{Localization.Format("TOOLTIP_Skill_XPGainMultiplier", formatted)}";
			if (traitsXpMultiplier != 1f)
			{
				tooltip = $"{tooltip}\n{"    ◦ "}{Localization.Format("TOOLTIP_TraitsList", PrintTraitList(listedTraits, ", ", "[i]{0}[/i]"))}";
			}
		}

		if (character != null)
		{
			// Extra blank line keeps spacing when no trait sub-listedTraits was printed.
			if (listedTraits.Count == 0)
			{
				tooltip += "\n";
			}
			// Xp is rounded to two decimals (3.456 shows as 3.46) and shown against the threshold
			// for the current Value.
			string xpLine = Localization.Format("TOOLTIP_Level_XP", Mathf.Round(GetXp() * __MAX_VALUE) / __MAX_VALUE, GetXpThresholdForNextLevel());
			// Mirrors the cap check at the start of AddToXp when there are no pending levels.
			bool maxReached = GetBaseValue() >= __MAX_VALUE || GetOriginalValue(character, false, false, traits) >= __MAX_VALUE;
			tooltip = $"{tooltip}\n{"• "}{xpLine} {((!maxReached) ? string.Empty : Localization.Get("TOOLTIP_Skill_MaxReached"))}";
		}

		return tooltip;
	}

	/// <summary>
	/// Joins trait names, each passed through format, with separator; two traits with "[i]{0}[/i]"
	/// give "[i]A[/i], [i]B[/i]". Returns an empty string when the list is null or empty.
	/// </summary>
	protected string PrintTraitList(List<DataTrait> traits, string separator = ", ", string format = "{0}")
	{
		string printed = string.Empty;
		if (traits != null && traits.Count > 0)
		{
			printed = string.Format(format, traits[0]._Name);
			for (int i = 1; i < traits.Count; i++)
			{
				printed = $"{printed}{separator}{string.Format(format, traits[i]._Name)}";
			}
		}
		return printed;
	}

	/// <summary>
	/// Joins the localized names of camp entities, each in bold, with "/", looking each up under
	/// "Entity_Name_" plus its id. Returns null when no ids are given.
	/// </summary>
	protected string Format(params string[] campEntities)
	{
		if (campEntities != null && campEntities.Length > 0)
		{
			string names = $"[b]{Localization.Get("Entity_Name_" + campEntities[0])}[/b]";
			for (int i = 1; i < campEntities.Length; i++)
			{
				names = $"{names}/[b]{Localization.Get("Entity_Name_" + campEntities[i])}[/b]";
			}
			return names;
		}
		return null;
	}
}

/*
 * Holds the game's tuning numbers and fixed data tables in one static class, and routes id-based
 * lookups to the data classes that own each kind of data. Most values are compile-time constants
 * or readonly tables. Some are getters that start from a default and let the Logic singleton's
 * difficulty manager adjust it on each read. Others load an asset from Resources on first read and
 * keep it in a static field. Entity distributions come from one of two tables, picked on every
 * access by the singleton's endless-mode flag. Effect and condition lists are dispatched by id
 * prefix, and thirst levels map to and from dehydration trait ids through one shared array.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Random = UnityEngine.Random;

using CydaRex;

/// <summary>
/// A few constants and global functions
/// </summary>
public static class DataLookup
{
	/// <summary>
	/// injury/tiredness/whatever state takes values as int between 0 and this value
	/// </summary>
	public const int						__MAX_SEVERITY										= 9;

	/// <summary>
	/// Interval between map resets, depending on difficulty
	/// </summary>
	public static int						__LEVELRESET_INTERVAL
	{
		// Computed on every read and never cached, so a difficulty change takes effect on the next
		// access. Starts from 25, hands it by ref to the difficulty manager under
		// MapResetInterval, then floors the result to an int. For example, an unchanged 25 gives
		// 25, a modified 25.9 gives 25 and a modified 0.5 gives 0.
		get
		{
			// Default used when the difficulty manager leaves the value as it is. It has to be a
			// float local because C# needs the exact declared type for a ref argument.
			float interval = 25f;
			// Reaches through the Logic singleton on each read, so this property is only usable
			// once that singleton and its _DifficultyManager are set up. Reading it during early
			// static initialization depends on that order.
			TPSingleton<Logic>.Get()._DifficultyManager.GetDifficultyModifier(E_DifficultyModifierID.MapResetInterval, ref interval);
			// Mathf.FloorToInt rounds toward negative infinity rather than to nearest, so 24.99
			// becomes 24. Callers get an int even though the modifier works in floats.
			return Mathf.FloorToInt(interval);
		}
	}

	// Animosity
	/// <summary>
	/// Animosity is a float value in this Vector2 range.
	/// </summary>
	public static readonly Vector2			__ANIMOSITY_RANGE									= new Vector2(0f, __GARDEN_HARVESTING_BEST_GROWTH);

	/// <summary>
	///  Delay (in seconds) for an animosity flavor dialogue to happen after an action is done
	/// </summary>
	public static readonly Vector2			__ANIMOSITY_DIALOGUE_DELAY							= new Vector2(1f, 2f);

	// ---

	// Action Bonus
	/// <summary>
	/// Factor multiplied by an actor's skill-points for an action
	/// </summary>
    public const float						__ACTIONBONUS_SKILLS_FACTOR							= 1.33f;

	/// <summary>
	/// Factor multiplied by the skill-points difference between an actor and the other in the same action
	/// </summary>
    public const float						__ACTIONBONUS_OPINIONS_FACTOR						= 0.5f;

	/// <summary>
	/// Factor multiplied by the skill-points of other actors on the same action
	/// </summary>
    public const float						__ACTIONBONUS_NB_ACTORS_FACTOR						= 0.3f;

	/// <summary>
	/// min and max values of action bonus
	/// </summary>
    public static readonly Vector2			__ACTIONBONUS_CLAMP									= new Vector2(0f, 10f);

	/// <summary>
	/// Animosity remapping value for action bonus
	/// </summary>
	public static readonly Vector2			__ACTIONBONUS_ATTRITION_REMAP_RANGE 				= new Vector2(__SKILL_STATE_MALUS_MODIFIER, 1f);

	/// <summary>
	/// Animosity remapping inverted value for action bonus
	/// </summary>	
	public static readonly Vector2			__ACTIONBONUS_ATTRITION_INVERTED_REMAP_RANGE		= new Vector2(1f, 2.8f);

	/// <summary>
	/// Range of relationship threshold change for camp action bonus
	/// </summary>	
	public static readonly Vector2			__CAMPACTIONBONUS_RELATIONSHIP_THRESHOLD_CHANGE_TABLE = new Vector2(-30f, 30f);

	/// <summary>
	/// Factor multiplied to campentity attrition for campaction bonus
	/// </summary>
	public const float 						__ACTIONBONUS_CAMPENTITY_ATTRITION_FACTOR			= 0.01f;

	/// <summary>
	/// Base value of campentity attrition factor
	/// </summary>
	public const float						__ACTIONBONUS_CAMPENTITY_ATTRITION_FACTOR_BASE		=  1.0f;

	// ---

	// Effects Crit
	/// <summary>
	/// Threshold to qualify a float as 'big', and therefore eligible
	/// to being replaced by a matching discreet effect
	/// </summary>
	public const float						__EFFECTS_CRIT_FLOAT_THRESHOLD						= 0.05f;
	
	/// <summary>
	/// Offset for depressed crit for good actions
	/// </summary>
	public static float						__EFFECTS_CRIT_GOOD_DEPRESSION_OFFSET				{ get { return -__EFFECTS_CRIT_BAD_DEPRESSION_OFFSET; } }
	
	
	/// <summary>
	/// Offset for depressed crit for bad actions
	/// </summary>
	public static float						__EFFECTS_CRIT_BAD_DEPRESSION_OFFSET
	{
		// Returns the modified float as is, without flooring, so fractional offsets survive.
		// __EFFECTS_CRIT_GOOD_DEPRESSION_OFFSET negates this getter, so the two always mirror each
		// other. With the default 2 and no modifier, the bad offset is 2 and the good offset is
		// -2; a modifier setting 1.5 makes them 1.5 and -1.5.
		get
		{
			// Default depression offset before difficulty is applied. Changing it moves both the
			// bad offset and, through negation, the good offset.
			float offset = 2f;
			// Uses the CampActionCritDepressionEffect modifier id. Like the other difficulty
			// getters, this runs on every access, so the value can change mid-game if difficulty
			// settings change.
			TPSingleton<Logic>.Get()._DifficultyManager.GetDifficultyModifier(E_DifficultyModifierID.CampActionCritDepressionEffect, ref offset);
			// No clamp is applied here, so any value the difficulty manager writes, including a
			// negative one, flips the sign relationship between good and bad offsets.
			return offset;
		}
	}

	/// <summary>
	/// Convert an effect float value into a discreet usable item for crit action. Caution : may not work in 100% of cases.
	/// </summary>
	private static CydaRex.DataFloatToFloatTable	_effectsCritDiscreetThresholds; // Cache loading
	/// <summary>
	/// Public access to the cached table in the field above. Code should go through this property,
	/// because only this getter fills the field; reading the private field directly can yield null
	/// before the first load.
	/// </summary>
	public static CydaRex.DataFloatToFloatTable		__EFFECTS_CRIT_DISCREET_THRESHOLDS
	{
		// Lazy load on first use keeps the asset out of memory until a caller first needs crit
		// thresholds.
		get
		{
			// Null here means either not loaded yet or a previous load that found nothing.
			// Resources.Load returns null for a missing asset, so a missing asset causes a new
			// load attempt on every read instead of a single failure.
			if (_effectsCritDiscreetThresholds == null)
			{
				// The path is relative to a Resources folder and has no file extension. Moving or
				// renaming the asset makes this return null, and callers then receive null from
				// the property.
				_effectsCritDiscreetThresholds = Resources.Load<CydaRex.DataFloatToFloatTable>("Data/EffectDiscreetRangeToCritThresholdTable");
			}
			// Every later read returns the same cached instance, so all callers share one object
			// for the rest of the session.
			return _effectsCritDiscreetThresholds;
		}
	}

	// ---

	// Character Montage
	/// <summary>
	/// injury increase for character montag screen
	/// </summary>
	public const float						__STATE_INJURY_INCREASE_DUE_TO_PHYSICAL_SKILL_USE	= 1f;

	// ---

	// Skills
	/// <summary>
	/// Default value of an new skill character creation
	/// </summary>
	public const float						__SKILL_XP_STANDARD									= 8f;

	/// <summary>
	/// Factor of the skill-points subtracted to a skill when testing it, based on the sum of the states the skill is linked to
	/// </summary>
	public const float						__SKILL_STATE_MALUS_MODIFIER						= 0.33f;

	/// <summary>
	/// Factor of the skill-points subtracted to a skill when testing it, based on a fatigue malus
	/// </summary>
	public const float						__SKILL_FATIGUE_MALUS_MODIFIER						= 0.2f;

	/// <summary>
	/// Maximum variation for acquired skill generation
	/// </summary>
	public static int						__MAX_SKILL_RANDOM_VARIATION
	{
		// Same pattern as the map reset interval: default 10, adjusted by the
		// AcquiredSkillsVariability modifier on each read, then floored. For example, a modified
		// 7.8 yields 7, and a value left untouched yields 10.
		get
		{
			// Fallback variation used when difficulty does not override it.
			float variation = 10f; // Default
			// The ref local receives the difficulty override in place. No default is restored if
			// the manager writes something unexpected.
			TPSingleton<Logic>.Get()._DifficultyManager.GetDifficultyModifier(E_DifficultyModifierID.AcquiredSkillsVariability, ref variation);
			// Flooring means any fractional part from the modifier is dropped before callers see
			// it.
			return Mathf.FloorToInt(variation);
		}
	}

	/// <summary>
	/// The lower value of the experience needed for level up
	/// </summary>
	public const float						__CHARACTER_XP_STANDARD								= 0.75f;

	/// <summary>
	/// Offset experience needed for level up
	/// </summary>
	public const float						__CHARACTER_XP_BASE_THRESHOLD						= 2f;

	/// <summary>
	/// The maximum level a character can have
	/// </summary>
	public const int						__CHARACTER_MAX_LEVEL								= 99;

	/// <summary>
	/// ID of the DataTrait to replace when rerolling a bad trait
	/// </summary>
	public const string						__CHARACTER_REROLL_BADTRAIT_ID						= "RerollBadTrait";
	
	/// <summary>
	/// Per level, this is the number or rerolls you can get
	/// </summary>
	public const int 						__CHARACTER_REROLL_MAX_PER_LEVEL					= 5;

	/// <summary>
	/// Max thirst level for a character
	/// </summary>
	public const int 						__CHARACTER_MAX_THIRST								= 4;

	/// <summary>
	/// Bridge between skill values and colors
	/// </summary>
	private static DataFloatToColorTable	_skillValueToColor;
	/// <summary>
	/// Lazily loads and caches the skill-value colour table. Like the other cached assets, a
	/// missing asset leaves the field null and triggers a reload attempt on each access.
	/// </summary>
	public static DataFloatToColorTable		__SKILLVALUE_TO_COLOR
	{
		// Getter only; there is no setter, so the cache can only be filled from the Resources path
		// below.
		get
		{
			// First access, or still missing after an earlier failed load.
			if (_skillValueToColor == null)
			{
				// Loads the asset at Data/CharSkillsColors inside a Resources folder, typed as
				// DataFloatToColorTable. An asset of another type at that path also gives null.
				_skillValueToColor = Resources.Load<DataFloatToColorTable>("Data/CharSkillsColors");
			}
			// Returns the shared cached instance, or null if nothing was found.
			return _skillValueToColor;
		}
	}

	/// <summary>
	/// Bridge between state values and colors
	/// </summary>
	private static DataFloatToColorTable	_stateValueToColor;
	/// <summary>
	/// Lazily loads and caches the state-value colour table, in the same way as the skill colour
	/// table but from a separate asset and field.
	/// </summary>
	public static DataFloatToColorTable		__STATEVALUE_TO_COLOR
	{
		// Read-only property; the cache field is private and is only written below.
		get
		{
			// Null check doubles as the "not yet loaded" flag, so no separate boolean is kept.
			if (_stateValueToColor == null) 
			{
				// Loads the asset at Data/CharStatesColors; the path must stay in step with the
				// asset's location under Resources.
				_stateValueToColor = Resources.Load<DataFloatToColorTable>("Data/CharStatesColors");
			}
			// Shared instance returned to every caller after the first successful load.
			return _stateValueToColor;
		}
	}

	/// <summary>
	/// At game start, the number of bad traits to randomize for the player
	/// </summary>
	public static int						__CHARACTERS_TRAITS_GENERATION_BADTRAITS_COUNT
	{
		// Number of bad traits drawn at game start. It starts at 3, is passed to the
		// StartingBadTraitsCount difficulty modifier and is then floored, so a modified 2.6 gives
		// 2. It is recomputed on every read.
		get
		{
			// Local default count; the name is kept from the shared pattern of these difficulty
			// getters.
			float offset = 3f;
			// Difficulty can raise or lower this count; the getter itself puts no bounds on it.
			TPSingleton<Logic>.Get()._DifficultyManager.GetDifficultyModifier(E_DifficultyModifierID.StartingBadTraitsCount, ref offset);
			// Flooring turns the float count into an int; a modifier below 1 gives 0 bad traits.
			return Mathf.FloorToInt(offset);
		}
	}

	/// <summary>
	/// Number of traits offered for selection at level up. It starts at 5 and goes through the
	/// LevelUpTraitsSelectionCount difficulty modifier on each read, so it follows the current
	/// difficulty settings.
	/// </summary>
	public static int						__CHARACTERS_CUSTOMIZATION_TRAITSPERLEVELUP
	{
		// Recomputed per access and not stored.
		get
		{
			// Default selection count when the difficulty manager leaves it unchanged.
			float offset = 5f;
			// Like the other difficulty getters, this needs the Logic singleton to be ready when
			// the property is read.
			TPSingleton<Logic>.Get()._DifficultyManager.GetDifficultyModifier(E_DifficultyModifierID.LevelUpTraitsSelectionCount, ref offset);
			// Fractional results are floored, so 5.9 gives 5.
			return Mathf.FloorToInt(offset);
		}
	}

	// ---

	// Fire attributes
	/// <summary>
	/// Severity above which the fire has a chance to propagate to an adjacent room
	/// </summary>
	public const float						__FIRE_INTENSITY_CRITICAL_THRESHOLD	= 35f;

	// ---

	// Shelter attributes
	/// <summary>
	/// Multiplier to rain damage when protection is 100%
	/// </summary>
	public const float						__SHELTER_RAINPROTECTION_MULTIPLIER	= -0.5f;

	/// <summary>
	/// Multiplier to storm damage when protection is 100%
	/// </summary>
	public const float						__SHELTER_STORMPROTECTION_MULTIPLIER = -0.5f;

	// ---

	// Garden

	/// <summary>
	/// Random range of humidity/drought recovered by humidification/dryness
	/// </summary>
	public static readonly Vector2			__GARDEN_HUMIDIFY_RANGE								= new Vector2(10f, 20f);

	/// <summary>
	/// Random range of plow rate per plowing action
	/// </summary>
	public static readonly Vector2			__GARDEN_PLOW_RATE									= new Vector2(40f, 60f);

	/// <summary>
	/// Fertilizer type 1 multiplier
	/// </summary>
	public const float						__GARDEN_GROW_UPGRADE_FERTILIZER_1_MULT				= 1.25f;
	
	/// <summary>
	/// Max humidity malus over growth rate
	/// </summary>
	public const float						__GARDEN_GROW_MAX_HUMIDITY_MALUS					= 0.45f;
	
	/// <summary>
	/// Difference from best humidity for max malus
	/// </summary>
	public const float						__GARDEN_GROW_MAX_HUMIDITY_MALUS_DIFF				= 50f;
	
	/// <summary>
	/// Growth (in working seconds points) above which the plantation is considered harvestable
	/// </summary>
	public const float						__GARDEN_HARVESTING_HARVESTABLE_GROWTH 				= 80f;
	
	/// <summary>
	/// Growth (in working seconds points) of the best harvesting date. After that, it decays
	/// </summary>
	public const float						__GARDEN_HARVESTING_BEST_GROWTH 					= 100f;

	/// <summary>
	/// Growth (in working seconds points) of total plant destruction
	/// </summary>
	public const float						__GARDEN_HARVESTING_MAX_GROWTH 						= 180f;
	
	/// <summary>
	/// Value of harvest if recovered before best growth
	/// </summary>
	public static readonly Vector2			__GARDEN_HARVESTING_BEFORE_BEST_MULT_RANGE		 	= new Vector2(0.5f, 1f);
	
	/// <summary>
	/// Value of harvest if recovered after best growth
	/// </summary>
	public static readonly Vector2			__GARDEN_HARVESTING_AFTER_BEST_MULT_RANGE		 	= new Vector2(0f, 1f);

	/// <summary>
	/// Random range of malus applied to harvest due to plowing
	/// </summary>
	public static readonly Vector2			__GARDEN_HARVESTING_PLOWING_LOSS					= new Vector2(10f, 50f);

	// ---

	// Sheeps

	public const float						__PENS_WOOL_SHEAR_THRESHOLD							= 80f;
	/// <summary>
	/// The same 80 as the wool shear threshold above, but written as a separate literal, so the two
	/// thresholds can be tuned independently.
	/// </summary>
	public const float						__PENS_MILK_RECUPERATION_THRESHOLD					= 80f;

	/// <summary>
	/// Random range of the starting health of a sheep
	/// </summary>
	public static readonly Vector2			__PENS_SHEEP_START_HEALTH							= new Vector2(30f, 50f);

	/// <summary>
	/// Default amount of wool
	/// </summary>
	public const float						__PENS_SHEEP_START_WOOL								= 50f;

	/// <summary>
	/// How many days of overnight forced to live depending on age
	/// </summary>
	public static readonly float[]			__PENS_SHEEP_AGE_THRESHOLD							= new float[] {6f, 13f};

	/// <summary>
	/// Health gain/loss multiplier for pen work/overnight actions
	/// </summary>
	public static readonly float[]			__PENS_SHEEP_ACTIONS_AGE_MULTIPLIERS				= new float[] {0.75f, 1f, 0.5f};

	/// <summary>
	/// Health gain multiplier for pen work bonus
	/// </summary>
	public static readonly Vector2			__PENS_SHEEP_ACTIONS_HEALTH_MULTIPLIER_RANGE		= new Vector2(0.67f, __ACTIONBONUS_SKILLS_FACTOR);

	/// <summary>
	/// This group of sheep gain and loss pairs has no doc comments. In each Vector2 of this group x
	/// is below y; here x is 5 and y is 10 for the default milk gain.
	/// </summary>
	public static readonly Vector2			__PENS_SHEEP_MILK_DEFAULT_GAIN						= new Vector2(5f, 10f);
	/// <summary>
	/// Shear and slay gains use the same 8 to 12 pair but are separate fields, so changing one
	/// leaves the other as it is.
	/// </summary>
	public static readonly Vector2			__PENS_SHEEP_SHEAR_DEFAULT_GAIN						= new Vector2(8f, 12f);
	/// <summary>
	/// Slay gain pair, currently equal to the shear pair above.
	/// </summary>
	public static readonly Vector2			__PENS_SHEEP_SLAY_DEFAULT_GAIN						= new Vector2(8f, 12f);
	/// <summary>
	/// Heal gain pair, with the same 5 to 10 values as the default milk gain.
	/// </summary>
	public static readonly Vector2			__PENS_SHEEP_HEAL_HEALTH_GAIN						= new Vector2(5f, 10f);

	/// <summary>
	/// Overnight wool gain pair, 20 to 30, larger than the per-action shear pair of 8 to 12.
	/// </summary>
	public static readonly Vector2			__PENS_SHEEP_NIGHT_WOOL_GAIN						= new Vector2(20f, 30f);
	/// <summary>
	/// Overnight milk gain pair, 25 to 50; the widest spread in this overnight group.
	/// </summary>
	public static readonly Vector2			__PENS_SHEEP_NIGHT_MILK_GAIN						= new Vector2(25f, 50f);
	/// <summary>
	/// Pair for the maximum health loss tied to overnight milk, 10 to 20.
	/// </summary>
	public static readonly Vector2			__PENS_SHEEP_NIGHT_MILK_MAX_HEALTH_LOSS				= new Vector2(10f, 20f);
	/// <summary>
	/// Overnight health loss pair for fasting, 5 to 15.
	/// </summary>
	public static readonly Vector2			__PENS_SHEEP_NIGHT_FASTING_HEALTH_LOSS				= new Vector2(5f, 15f);
	/// <summary>
	/// Overnight health gain pair for a fed sheep, 5 to 10. It is a positive gain, unlike the loss
	/// pairs around it.
	/// </summary>
	public static readonly Vector2			__PENS_SHEEP_NIGHT_NOURRISHED_HEALTH_GAIN			= new Vector2(5f, 10f);
	/// <summary>
	/// Overnight health loss pair for old sheep, 10 to 30.
	/// __PENS_SHEEP_NIGHT_OLD_HEALTH_LOSS_UPGRADE_MULT is a separate 0.75 multiplier for this loss.
	/// </summary>
	public static readonly Vector2			__PENS_SHEEP_NIGHT_OLD_HEALTH_LOSS					= new Vector2(10f, 30f);

	/// <summary>
	/// Minimum health for breeding, 50. It matches __PENS_SHEEP_START_WOOL numerically, but the two
	/// constants are unrelated.
	/// </summary>
	public const float						__PENS_SHEEP_NIGHT_BREEDING_MIN_HEALTH				= 50f;
	/// <summary>
	/// Written as a fraction between 0 and 1, unlike the health and wool values, which are on a
	/// larger scale such as 50 or 80.
	/// </summary>
	public const float						__PENS_SHEEP_NIGHT_MATING_PROBABILITY				= 0.25f;
	/// <summary>
	/// Breeding health loss pair, 20 to 30.
	/// </summary>
	public static readonly Vector2			__PENS_SHEEP_NIGHT_BREEDING_HEALTH_LOSS				= new Vector2(20f, 30f);

	/// <summary>
	/// Work actions upgrade multipliers
	/// </summary>
	public const float						__PENS_SHEEP_SLAY_UPGRADE_MULT						= 1.25f;
	/// <summary>
	/// Milk upgrade multiplier, 1.25, the same value as the slay multiplier above; each is tuned
	/// separately.
	/// </summary>
	public const float						__PENS_SHEEP_MILK_UPGRADE_MULT						= 1.25f;
	/// <summary>
	/// Shear upgrade multiplier, 1.25.
	/// </summary>
	public const float						__PENS_SHEEP_SHEAR_UPGRADE_MULT						= 1.25f;
	/// <summary>
	/// Heal upgrade multiplier, 1.25. The same value is used by
	/// __GARDEN_GROW_UPGRADE_FERTILIZER_1_MULT, but there is no link between them.
	/// </summary>
	public const float						__PENS_SHEEP_HEAL_UPGRADE_MULT						= 1.25f;

	/// <summary>
	/// Overnight act upgrade multipliers
	/// </summary>
	public const float						__PENS_SHEEP_NIGHT_OLD_HEALTH_LOSS_UPGRADE_MULT 	= 0.75f;
	/// <summary>
	/// Named an offset rather than a multiplier, unlike the work upgrade constants above. It is
	/// 0.15, on the same 0 to 1 scale as the mating probability.
	/// </summary>
	public const float						__PENS_SHEEP_NIGHT_BREEDING_PROBABILITY_UPGRADE_OFFSET = 0.15f;

	/// <summary>
	/// Possible names of the sheep
	/// </summary>
	public static readonly string[]			__PENS_SHEEP_NAME_LIST								=
	{
		"Abel",
		"Adolphus",
		"Agata",
		"Agdis",
		"Karl",
		"Tanngrisnir",
		"Tanngnjostr",
		"Aldi",
		"Alff",
		"Andreas",
		"Anki",
		"Arnborg",
		"Aski",
		"Atla",
		"Hermundr",
		"Tomas",
		"Hepti",
		"Ingolfr",
		"Beggi",
		"Lofn",
		"Unna",
		"Hekkr",
		"Sigbrandr",
		"Inga",
		"Brana",
		"Hildeborg",
		"Gunnborga",
		"Sofie",
		"Dana",
		"Marta",
		"Magna",
		"Gefjon",
		"Nanna",
		"Runa",
		"Kalda",
		"Eyja",
		"Laufey",
		"Ragna",
		"Simeon",
		"Ebbe",
		"Hakon",
		"Paulus",
		"Ivan",
		"Orri",
		"Konrad"
	};

	// CampEntities
	/// <summary>
	/// Number of day before a campEntity condition declines over night
	/// </summary>
	public const float						__CAMPENTITY_CONDITION_DECREASE_OVERNIGHT			= 1f;

	/// <summary>
	/// Random range of condition decrease when using a campEntity
	/// </summary>
	public static readonly Vector2			__CAMPENTITY_CONDITION_DECREASE_PER_USE_BOUNDARIES	= new Vector2(0.5f, 3f);
	
	/// <summary>
	/// Condition decrease factor for campentity use, multiplied by the average day counter
	/// </summary>
	public const float						__CAMPENTITY_CONDITION_DECREASE_PER_USE_PER_DAY		= 0.02f;
	
	/// <summary>
	/// Percentage of decrease on campentity condition per use due to the upgrade 1 of the camp entity
	/// </summary>
	public const float						__CAMPENTITY_CONDITION_DECREASE_MULT_UPGRADE1		= -0.15f;

	/// <summary>
	/// Percentage of decrease on campentity condition per use due to the upgrade 2 of the camp entity
	/// </summary>
	public const float						__CAMPENTITY_CONDITION_DECREASE_MULT_UPGRADE2		= -0.15f;

	/// <summary>
	/// Attrition change after BADLY campentity use
	/// </summary>
	public const float						__CAMPENTITY_ATTRITION_CHANGE_PER_USE				= -1.3f;

	// Health Traits
	/// <summary>
	/// Clamps of a healtrait attrition based chance of removing
	/// </summary>
	public static readonly Vector2			__HEALTRAIT_REMOVE_CHANCES_BOUNDARIES				= new Vector2(1f, 95f);

	/// <summary>
	/// Skill bonuses offsets from healtraits
	/// </summary>
	public static readonly Vector2			__HEALTRAIT_SKILLBONUS_OFFSET_RANGE					= new Vector2(-20f, 30f);

	// ---

	// Dogs
	
	/// <summary>
	/// Min and max value of affection
	/// </summary>
	public static readonly Vector2			__DOG_AFFECTION_BOUNDARIES							= new Vector2(0f, __GARDEN_HARVESTING_BEST_GROWTH);

	/// <summary>
	/// Min and max value of energy
	/// </summary>
	public static readonly Vector2			__DOG_ENERGY_BOUNDARIES								= new Vector2(0f, __GARDEN_HARVESTING_BEST_GROWTH);

	// ---

	// Endlessmode
	/// <summary>
	/// Number of characters initially in the camp for endless mode
	/// </summary>
	public const int						__ENDLESSMODE_STARTCHARACTERSCOUNT					= 4;
	
	/// <summary>
	/// Skill points sum given to characters innate skills
	/// </summary>
	public const int						__CHARACTERS_SKILLS_GENERATION_TOTALINNATEPOINTS 	= 400;
	/// <summary>
	/// Skill points sum given to characters acquired skills
	/// </summary>
	public const int						__CHARACTERS_SKILLS_GENERATION_TOTALACQUIREDPOINTS	= 300;
	/// <summary>
	/// Range of skill points values a character gets per innate skill
	/// </summary>
	public static Vector2Int				__CHARACTERS_SKILLS_GENERATION_INNATESKILL_RANGE	= new Vector2Int(20, 80);
	/// <summary>
	/// Range of skill points values a character gets per acquired skill
	/// </summary>
	public static Vector2Int				__CHARACTERS_SKILLS_GENERATION_ACQUIREDSKILL_RANGE	= new Vector2Int(10, 40);

	/// <summary>
	/// Step size for innate skill values. The innate range 20 to 80 spans 60, which is six steps of
	/// 10, so stepping from either end lands on the other bound exactly.
	/// </summary>
	public const int						__CHARACTERS_SKILLS_GENERATION_INNATESKILL_INCREMENT= 10;
	/// <summary>
	/// Step size for acquired skill values. The acquired range 10 to 40 spans 30, which is three
	/// steps of 10.
	/// </summary>
	public const int						__CHARACTERS_SKILLS_GENERATION_ACQUIREDSKILL_INCREMENT= 10;

	/// <summary>
	/// This string is also used as the key of the bead entry in _items. Changing it renames both
	/// the constant and the table key together, and GetItem must then be called with the new text.
	/// </summary>
	public const string						__CHARACTERS_CUSTOMIZATION_ITEM						= "Orichalcum Bead";
	/// <summary>
	/// Number of these items spent per customization; it is an int, so no fractional costs.
	/// </summary>
	public const int						__CHARACTERS_CUSTOMIZATION_ITEMCOST					= 1;

	/// <summary>
	/// Step for skill changes during customization; 5, which is half the generation increments
	/// above.
	/// </summary>
	public const int						__CHARACTERS_SKILLS_CUSTOMIZATION_INCREMENT			= 5;

	/// <summary>
	/// Private cache for the Intelligence skill asset. It is filled only by the property below.
	/// </summary>
	private static DataSkill				_intelligenceDataSkill;
	/// <summary>
	/// Public accessor that lazily loads the Intelligence skill asset. Despite the leading
	/// underscore, it is the member callers use; the lower-case field is the cache.
	/// </summary>
	public static DataSkill					_IntelligenceDataSkill
	{
		// Getter only; no setter exists, so the asset can only come from Resources.
		get
		{
			// Null means either not yet loaded or a load that found no asset. In the second case
			// the load runs again on each read.
			if (_intelligenceDataSkill == null)
			{
				// Loads Data/Intelligence as a DataSkill from a Resources folder. A missing asset
				// or one of another type gives null.
				_intelligenceDataSkill = Resources.Load<DataSkill>("Data/Intelligence");
			}
			// Returns the cached DataSkill shared by all callers.
			return _intelligenceDataSkill;
		}
	}

	// ---

	// Room severity (fire) influence constants
	private static readonly DataRoomSeverityEffect[] _roomSeverityInfluence = new DataRoomSeverityEffect[10]
	{
		new DataRoomSeverityEffect(99f, 99f), // 0: Not on fire

		new DataRoomSeverityEffect(10f, 14f), // 1: Starting fire (Severity >= RoomBurningThreshold * 0.25f = 10)
		new DataRoomSeverityEffect(12f, 16f), // 2: Starting...
		new DataRoomSeverityEffect(14f, 18f), // 3: Starting...
		new DataRoomSeverityEffect(16f, 20f), // 4: Starting...

		new DataRoomSeverityEffect(25f, 30f), // 5: Fire (Severity >= RoomBurningThreshold = 40)
		new DataRoomSeverityEffect(30f, __FIRE_INTENSITY_CRITICAL_THRESHOLD), // 6: ^
		new DataRoomSeverityEffect(__FIRE_INTENSITY_CRITICAL_THRESHOLD, 40f), // 7: Strong fire (Severity >= __FIRE_INTENSITY_CRITICAL_THRESHOLD = 70% of Max Severity)
		new DataRoomSeverityEffect(40f, 45f), // 8: Terrible fire (Severity >= RoomBurningThreshold * 1.75f = 70)
		new DataRoomSeverityEffect(45f, 50f)  // 9: Very terrible fire (Severity >= RoomBurningThreshold * 2 = 80)
	};
	/// <summary>
	/// Maps a fire severity index directly to a slot in the ten-entry table above, with no
	/// interpolation. Valid indices are 0 through 9, matching __MAX_SEVERITY of 9. For example,
	/// severity 7 gives the entry built from __FIRE_INTENSITY_CRITICAL_THRESHOLD (35) and 40, and
	/// severity 0 gives the entry with 99 and 99.
	/// </summary>
	public static DataRoomSeverityEffect GetRoomSeverityEffect(int severity)
	{
		// Guards both ends of the array: a negative severity or one of 10 or more would otherwise
		// throw IndexOutOfRangeException.
		if (severity < 0 || severity >= _roomSeverityInfluence.Length)
		{
			// Out-of-range severities give null instead of an exception, so callers must check for
			// null before using the result.
			return null;
		}

		// Returns the shared table instance itself. Since DataRoomSeverityEffect is constructed
		// here with new, changes a caller makes to it would show up for every later lookup of that
		// severity.
		return _roomSeverityInfluence[severity];
	}

	// ---

	// Entities
	
	// GENERAL
	private static readonly Dictionary<string, DataEntityDistribution> _entitiesDistribution_Story = new Dictionary<string, DataEntityDistribution>
	{
		{ "Entity_Rune05",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Beach },
																			new int[9] { 0, 0, 0, 0, 1, 0, 0, 0, 0 }) },
		{ "Entity_Rune07",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Beach },
																			new int[9] { 0, 0, 0, 0, 0, 1, 0, 0, 0 }) },
		{ "Entity_Rune14",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Beach },
																			new int[9] { 0, 0, 0, 0, 0, 0, 1, 0, 0 }) },
		{ "Entity_Rune24",				 	new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Beach },
																			new int[9] { 0, 0, 0, 0, 0, 0, 0, 1, 0 }) },
		{ "Entity_StrandedBarrels",			new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Beach },
																			new int[9] { 1, 0, 0, 0, 1, 0, 0, 0, 0 }) },
		{ "Entity_StrandedBarrelsV2",		new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Beach },
																			new int[9] { 0, 0, 0, 0, 1, 0, 1, 0, 0 }) },
		{ "Entity_SunkenShipWreck",			new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Beach },
																			new int[9] { 0, 0, 1, 0, 0, 0, 1, 0, 0 }) },
		{ "Entity_Algae",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Beach },
																			new int[9] { 0, 0, 0, 1, 1, 1, 0, 0, 0 }) },
		{ "Entity_Shell",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Beach },
																			new int[9] { 0, 0, 0, 0, 1, 0, 1, 0, 0 }) },
		{ "Entity_Chest",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Beach },
																			new int[9] { 1, 0, 0, 0, 1, 0, 0, 1, 0 }) },
		{ "Entity_Clothes",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Beach },
																			new int[9] { 1, 0, 0, 0, 1, 1, 0, 0, 0 }) },
		{ "Entity_WhaleBones",				new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Beach },
																			new int[9] { 0, 0, 0, 1, 1, 0, 0, 0, 0 }) },
		{ "Entity_SalinaSwamp",				new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Beach },
																			new int[9] { 0, 0, 0, 0, 1, 1, 0, 1, 0 }) },
		{ "Entity_Seabirds",				new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Beach },
																			new int[9] { 0, 0, 0, 1, 0, 1, 0, 0, 0 }) },
		// ---
		{ "Entity_Rune16",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Lake },
																			new int[9] { 0, 0, 0, 0, 1, 0, 0, 0, 0 }) },
		{ "Entity_Rune19",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Lake },
																			new int[9] { 0, 0, 0, 0, 1, 0, 0, 0, 0 }) },
		{ "Entity_Rune21",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Lake },
																			new int[9] { 0, 0, 0, 0, 0, 0, 0, 1, 0 }) },
		{ "Entity_FishBank",				new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Lake },
																			new int[9] { 0, 0, 0, 1, 1, 2, 1, 0, 0 }) },
		{ "Entity_GlowUnderWater",			new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Lake },
																			new int[9] { 0, 0, 0, 1, 0, 1, 0, 0, 0 }) },
		{ "Entity_FloatingChest",			new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Lake },
																			new int[9] { 0, 1, 0, 0, 0, 1, 0, 0, 0 }) },
		{ "Entity_MonsterBack",				new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Lake },
																			new int[9] { 0, 0, 0, 0, 0, 1, 0, 0, 0 }) },

		// ---
		// Meadow
		{ "Entity_Freyja",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 0, 0, 1, 0, 0, 0, 0, 0, 0 }) },
		{ "Entity_WildSheep",				new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 0, 0, 0, 2, 2, 2, 0, 0, 0 }) },
		{ "Entity_BjornCamp",				new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 0, 0, 0, 0, 0, 0, 0, 0, 1 }) },
		{ "Entity_Loki",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 0, 0, 0, 0, 1, 0, 0, 0, 0 }) },

		{ "Entity_Rune01",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 0, 0, 0, 1, 0, 0, 0, 0, 0 }) },
		{ "Entity_Rune10",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 0, 0, 0, 0, 0, 0, 1, 0, 0 }) },
		{ "Entity_Rune12",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 0, 0, 0, 0, 0, 0, 0, 1, 0 }) },
		{ "Entity_Rune06",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 0, 0, 0, 0, 0, 0, 0, 1, 0 }) },

		{ "Entity_Svadilfari",				new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 0, 0, 0, 0, 1, 0, 0, 0, 0 }) },
		{ "Entity_Hemp",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 0, 0, 0, 0, 1, 1, 0, 0, 0 }) },
		{ "Entity_Wheat",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 1, 0, 0, 0, 1, 1, 0, 0, 0 }) },
		{ "Entity_MedicinalHerbs",			new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 0, 0, 0, 0, 1, 1, 0, 0, 0 }) },

		{ "Entity_Grave",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 0, 1, 0, 0, 0, 0, 1, 0, 0 }) },
		{ "Entity_AbandonedCart",			new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 0, 0, 0, 1, 0, 0, 0, 0, 0 }) },
		{ "Entity_HeadDevoured",			new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 0, 0, 0, 1, 0, 0, 0, 1, 0 }) },
		{ "Entity_BodyPiercedByArrows",		new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 0, 0, 0, 0, 0, 0, 1, 0, 0 }) },
		{ "Entity_AbandonedTent",			new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 0, 0, 0, 1, 0, 0, 0, 0, 0 }) },

        // ---
        // Forest
        { "Entity_Tomoe",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
							                                                new int[9] { 0, 1, 0, 0, 0, 0, 0, 0, 0 }) },
		{ "Entity_Angelico",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
                                                                            new int[9] { 0, 1, 0, 0, 0, 0, 0, 0, 0 }) },

        { "Entity_YaghoubParvaneh",				new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 1, 0, 0, 0, 0, 0, 0, 0 }) },
		{ "Entity_KnutSolveig",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
                                                                            new int[9] { 0, 1, 0, 0, 0, 0, 0, 0, 0 }) },
		{ "Entity_Eustache",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
                                                                            new int[9] { 0, 1, 0, 0, 0, 0, 0, 0, 0 }) },
		{ "Entity_Cisse",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
                                                                            new int[9] { 0, 1, 0, 0, 0, 0, 0, 0, 0 }) },
		{ "Entity_Gudrun",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 1, 0, 0, 0, 0, 0, 0, 0 }) },
		{ "Entity_Shanaw",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
                                                                            new int[9] { 0, 1, 0, 0, 0, 0, 0, 0, 0 }) },
		{ "Entity_Gwendolen",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 1, 0, 0, 0, 0 }) },
		{ "Entity_Njall",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 1, 0, 0, 0 }) },
		{ "Entity_Elof",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 1, 0, 0, 0, 0 }) },
		{ "Entity_Grim",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 1, 0, 0, 0, 0 }) },
		{ "Entity_Egill",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 1, 0, 0, 0 }) },
		{ "Entity_Tinder",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 1, 0, 0, 0, 1, 0, 1, 0, 0 }) },
		{ "Entity_Megingjord",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 1, 0, 0, 0, 0 }) },
		{ "Entity_GrimCave",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 1, 0, 0, 0 }) },
		{ "Entity_ElofCave",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 0, 1, 0, 0 }) },
		{ "Entity_HorseHead",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 1, 0, 0, 0 }) },
		{ "Entity_SwearWordMachine",			new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 1, 0, 0, 0 }) },
		{ "Entity_Rune20",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 0, 1, 0, 0 }) },
		{ "Entity_Rune17",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 0, 0, 1, 0 }) },
		{ "Entity_Rune18",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 0, 0, 1, 0 }) },
		{ "Entity_Rune15",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 1, 0, 0, 0, 0 }) },
		{ "Entity_Rune13",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 1, 0, 0, 0, 0, 0 }) },
		{ "Entity_Rune22",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 1, 0, 0, 0 }) },
		{ "Entity_Rune08",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 0, 0, 1, 0 }) },
		{ "Entity_Rune02",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 0, 0, 1, 0 }) },
		{ "Entity_Rune03",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 1, 0, 0, 0 }) },
		{ "Entity_Rune04",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 1, 0, 0, 0 }) },
		{ "Entity_GroveFruits",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 1, 0, 0, 0, 0, 1, 0, 0, 0 }) },
		{ "Entity_AbandonedCamp",               new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
                                                                            new int[9] { 0, 0, 0, 1, 0, 0, 1, 0, 0 }) },
		{ "Entity_Bones",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 1, 0, 1, 0, 0 }) },
		{ "Entity_Trap",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 1, 0, 1, 0, 0 }) },
		{ "Entity_HollowTree",                  new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
                                                                            new int[9] { 0, 0, 1, 0, 0, 0, 1, 0, 0 }) },
		{ "Entity_LittleAnimals",               new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
                                                                            new int[9] { 0, 0, 1, 0, 0, 0, 1, 0, 0 }) },
		{ "Entity_HangedMan",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 1, 0, 0, 0, 0 }) },
		{ "Entity_BeastSkins",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 1, 0, 0, 1, 0 }) },
		{ "Entity_Mushrooms",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 1, 0, 1, 0, 0, 1, 0 }) },
		{ "Entity_Hole",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 0, 0, 1, 0 }) },
		{ "Entity_AbandonedPurse",				new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 1, 0, 0, 1, 0, 0 }) },
		{ "Entity_TiedMan",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 0, 1, 0, 0 }) },
		{ "Entity_AbandonedBag",				new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 1, 1, 0, 0 }) },
		{ "Entity_Scrolls",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 1, 0, 1, 0 }) },
		{ "Entity_WebbedDarkHole",				new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 1, 0, 1, 0, 0, 0 }) },
		{ "Entity_AwakeSnake",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 1, 0, 0, 0 }) },
		{ "Entity_SleepingSnake",				new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 1, 0, 0, 0, 0, 0 }) },
		{ "Entity_Boar",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 1, 0, 1, 0, 0 }) },
		{ "Entity_WebbedBodies",				new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 1, 0, 0, 0, 0 }) },
		{ "Entity_Cauldron",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 1, 0, 0, 0 }) },
		{ "Entity_CursedTablet",				new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 0, 1, 0, 0 }) },

		// ---
		//Volcano
		{ "Entity_VolcanoEntrance",             new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Volcano },
																			new int[9] { 0, 0, 0, 0, 0, 0, 1, 0, 0 }) },
        { "Entity_Thor",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Volcano },
			                                                                new int[9] { 0, 0, 0, 0, 0, 1, 0, 0, 0 }) },
		{ "Entity_Mjollnir",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Volcano },
                                                                            new int[9] { 0, 0, 0, 0, 0, 1, 0, 0, 0 }) },
		{ "Entity_Rune09",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Volcano },
																			new int[9] { 0, 0, 0, 0, 0, 0, 1, 0, 0 }) },
		{ "Entity_Rune11",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Volcano },
																			new int[9] { 0, 0, 0, 0, 0, 1, 0, 0, 0 }) },
		{ "Entity_Rune23",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Volcano },
																			new int[9] { 0, 0, 0, 0, 0, 1, 0, 0, 0 }) },
		{ "Entity_RockPickaxe",               new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Volcano },
                                                                            new int[9] { 0, 0, 0, 0, 0, 1, 1, 0, 0 }) },
		{ "Entity_IronVein",                  new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Volcano },
                                                                            new int[9] { 0, 0, 0, 0, 0, 1, 1, 0, 0 }) },
		{ "Entity_VolcanoCave",                 new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Volcano },
                                                                            new int[9] { 0, 0, 0, 0, 0, 1, 0, 0, 0 }) },
        { "Entity_Ashes",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Volcano },
			                                                                new int[9] { 0, 0, 0, 0, 0, 3, 0, 0, 0 }) }
	};
	/// <summary>
	/// Distribution table used in endless mode. It repeats many story entries but leaves several
	/// names out, and some arrays differ; for example Entity_AbandonedCart has 1 in story and 2
	/// here. The collection initializer calls Dictionary.Add, so a duplicated key in either table
	/// throws when the class is first initialized and makes every member of DataLookup unusable.
	/// </summary>
	private static readonly Dictionary<string, DataEntityDistribution> _entitiesDistribution_Endless = new Dictionary<string, DataEntityDistribution>
	{
		{ "Entity_Rune05",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Beach },
																			new int[9] { 0, 0, 0, 0, 1, 0, 0, 0, 0 }) },
		{ "Entity_Rune07",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Beach },
																			new int[9] { 0, 0, 0, 0, 0, 1, 0, 0, 0 }) },
		{ "Entity_Rune14",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Beach },
																			new int[9] { 0, 0, 0, 0, 0, 0, 1, 0, 0 }) },
		{ "Entity_Rune24",				 	new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Beach },
																			new int[9] { 0, 0, 0, 0, 0, 0, 0, 1, 0 }) },
		{ "Entity_StrandedBarrels",			new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Beach },
																			new int[9] { 1, 0, 0, 0, 1, 0, 0, 0, 0 }) },
		{ "Entity_StrandedBarrelsV2",		new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Beach },
																			new int[9] { 0, 0, 0, 0, 1, 0, 1, 0, 0 }) },
		{ "Entity_SunkenShipWreck",			new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Beach },
																			new int[9] { 0, 0, 1, 0, 0, 0, 1, 0, 0 }) },
		{ "Entity_Algae",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Beach },
																			new int[9] { 0, 0, 0, 1, 1, 1, 0, 0, 0 }) },
		{ "Entity_Shell",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Beach },
																			new int[9] { 0, 0, 0, 0, 1, 0, 1, 0, 0 }) },
		{ "Entity_Chest",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Beach },
																			new int[9] { 1, 0, 0, 0, 1, 0, 0, 1, 0 }) },
		{ "Entity_Clothes",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Beach },
																			new int[9] { 1, 0, 0, 0, 1, 1, 0, 0, 0 }) },
		{ "Entity_WhaleBones",				new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Beach },
																			new int[9] { 0, 0, 0, 1, 1, 0, 0, 0, 0 }) },
		{ "Entity_SalinaSwamp",				new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Beach },
																			new int[9] { 0, 0, 0, 0, 1, 1, 0, 1, 0 }) },
		{ "Entity_Seabirds",				new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Beach },
																			new int[9] { 0, 0, 0, 1, 0, 1, 0, 0, 0 }) },
		// ---
		{ "Entity_Rune16",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Lake },
																			new int[9] { 0, 0, 0, 0, 1, 0, 0, 0, 0 }) },
		{ "Entity_Rune19",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Lake },
																			new int[9] { 0, 0, 0, 0, 1, 0, 0, 0, 0 }) },
		{ "Entity_Rune21",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Lake },
																			new int[9] { 0, 0, 0, 0, 0, 0, 0, 1, 0 }) },
		{ "Entity_FishBank",				new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Lake },
																			new int[9] { 0, 0, 0, 1, 1, 2, 1, 0, 0 }) },
		{ "Entity_GlowUnderWater",			new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Lake },
																			new int[9] { 0, 0, 0, 1, 0, 1, 0, 0, 0 }) },
		{ "Entity_FloatingChest",			new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Lake },
																			new int[9] { 0, 1, 0, 0, 0, 1, 0, 0, 0 }) },
		{ "Entity_MonsterBack",				new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Lake },
																			new int[9] { 0, 0, 0, 0, 0, 1, 0, 0, 0 }) },
		{ "Entity_WildSheep",				new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 0, 0, 0, 1, 1, 1, 0, 0, 0 }) },

		{ "Entity_Rune01",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 0, 0, 0, 1, 0, 0, 0, 0, 0 }) },
		{ "Entity_Rune10",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 0, 0, 0, 0, 0, 0, 1, 0, 0 }) },
		{ "Entity_Rune12",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 0, 0, 0, 0, 0, 0, 0, 1, 0 }) },
		{ "Entity_Rune06",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 0, 0, 0, 0, 0, 0, 0, 1, 0 }) },

		{ "Entity_Hemp",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 0, 0, 0, 0, 1, 1, 0, 0, 0 }) },
		{ "Entity_Wheat",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 1, 0, 0, 0, 1, 1, 0, 0, 0 }) },
		{ "Entity_MedicinalHerbs",			new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 0, 0, 0, 0, 1, 1, 0, 0, 0 }) },

		{ "Entity_Grave",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 0, 1, 0, 0, 0, 0, 1, 0, 0 }) },
		{ "Entity_AbandonedCart",			new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 0, 0, 0, 2, 0, 0, 0, 0, 0 }) },
		{ "Entity_HeadDevoured",			new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 0, 0, 0, 1, 0, 0, 0, 1, 0 }) },
		{ "Entity_BodyPiercedByArrows",		new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 0, 0, 0, 0, 0, 0, 1, 0, 0 }) },
		{ "Entity_AbandonedTent",			new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Meadow },
																			new int[9] { 0, 0, 0, 2, 0, 0, 0, 0, 0 }) },

		// ---
		// Forest
		{ "Entity_Tinder",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 1, 0, 0, 0, 1, 0, 1, 0, 0 }) },

		{ "Entity_Rune20",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 0, 1, 0, 0 }) },
		{ "Entity_Rune17",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 0, 0, 1, 0 }) },
		{ "Entity_Rune18",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 0, 0, 1, 0 }) },
		{ "Entity_Rune15",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 1, 0, 0, 0, 0 }) },
		{ "Entity_Rune13",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 1, 0, 0, 0, 0, 0 }) },
		{ "Entity_Rune22",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 1, 0, 0, 0 }) },

		{ "Entity_Rune08",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 0, 0, 1, 0 }) },
		{ "Entity_Rune02",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 0, 0, 1, 0 }) },
		{ "Entity_Rune03",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 1, 0, 0, 0 }) },
		{ "Entity_Rune04",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 1, 0, 0, 0 }) },
		{ "Entity_GroveFruits",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 2, 0, 0, 0, 0, 1, 0, 0, 0 }) },
		{ "Entity_AbandonedCamp",				new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 1, 0, 0, 1, 0, 0 }) },
		{ "Entity_Bones",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 1, 0, 1, 0, 0 }) },
		{ "Entity_Trap",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 1, 0, 1, 0, 0 }) },
		{ "Entity_HollowTree",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 1, 0, 0, 0, 1, 0, 0 }) },
		{ "Entity_LittleAnimals",				new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 2, 0, 0, 0, 1, 0, 0 }) },
		{ "Entity_HangedMan",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 2, 0, 0, 0, 0 }) },
		{ "Entity_BeastSkins",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 1, 0, 0, 1, 0 }) },
		{ "Entity_Mushrooms",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 1, 0, 1, 0, 0, 1, 0 }) },
		{ "Entity_Hole",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 0, 0, 2, 0 }) },
		{ "Entity_AbandonedPurse",				new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 2, 0, 0, 1, 0, 0 }) },
		{ "Entity_TiedMan",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 0, 2, 0, 0 }) },
		{ "Entity_AbandonedBag",				new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 1, 1, 0, 0 }) },
		{ "Entity_Scrolls",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 1, 0, 1, 0 }) },
		{ "Entity_WebbedDarkHole",				new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 1, 0, 1, 0, 0, 0 }) },
		{ "Entity_AwakeSnake",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 2, 0, 0, 0 }) },
		{ "Entity_SleepingSnake",				new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 2, 0, 0, 0, 0, 0 }) },
		{ "Entity_Boar",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 1, 0, 1, 0, 0 }) },
		{ "Entity_WebbedBodies",				new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 2, 0, 0, 0, 0 }) },
		{ "Entity_Cauldron",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Forest },
																			new int[9] { 0, 0, 0, 0, 0, 2, 0, 0, 0 }) },

		// ---
		//Volcano
		{ "Entity_Rune09",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Volcano },
																			new int[9] { 0, 0, 0, 0, 0, 0, 1, 0, 0 }) },
		{ "Entity_Rune11",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Volcano },
																			new int[9] { 0, 0, 0, 0, 0, 1, 0, 0, 0 }) },
		{ "Entity_Rune23",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Volcano },
																			new int[9] { 0, 0, 0, 0, 0, 1, 0, 0, 0 }) },
		{ "Entity_RockPickaxe",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Volcano },
																			new int[9] { 0, 0, 0, 0, 0, 1, 1, 0, 0 }) },
		{ "Entity_IronVein",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Volcano },
																			new int[9] { 0, 0, 0, 0, 0, 1, 1, 0, 0 }) },
		{ "Entity_VolcanoCave",					new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Volcano },
																			new int[9] { 0, 0, 0, 0, 0, 1, 0, 0, 0 }) },
		{ "Entity_Ashes",						new DataEntityDistribution(new List<E_RoomType>() { E_RoomType.Volcano },
																			new int[9] { 0, 0, 0, 0, 0, 3, 0, 0, 0 }) }
	};
	/// <summary>
	/// Picks between the two tables on every access by reading _EndlessMode from the Logic
	/// singleton, so a mode change redirects later lookups immediately. It returns the live
	/// dictionary, so writes through it change the shared static table for the rest of the session.
	/// </summary>
	public static Dictionary<string, DataEntityDistribution>	__EntitiesDistribution { get { return TPSingleton<Logic>.Get()._EndlessMode ? _entitiesDistribution_Endless : _entitiesDistribution_Story; } }

	/// <summary>
	/// Looks up an entity's distribution by its full key, such as "Entity_Shell", in whichever
	/// table the current mode selects. A name present only in the story table, such as
	/// "Entity_Thor", returns null in endless mode.
	/// </summary>
	public static DataEntityDistribution GetEntityDistribution(string entityName)
	{
		// TryGetValue avoids the KeyNotFoundException that the indexer would throw for an unknown
		// name. A null entityName still throws ArgumentNullException from the dictionary.
		if (!__EntitiesDistribution.TryGetValue(entityName, out DataEntityDistribution result))
		{
			// Unknown entity name: null tells the caller there is no distribution for it in the
			// current mode.
			return null;
		}

		// Returns the shared distribution object stored in the table.
		return result;
	}
	// ---

	/// <summary>
	/// The item table
	/// </summary>
	private static readonly Dictionary<string, DataItem> _items = new Dictionary<string, DataItem>
	{
		// Resources
		{ "Wood",				new DataItem("WOOD",				E_ItemType.Material,		"Items_Resources_Wood",				"Material")			},
		{ "Hemp",				new DataItem("HEMP",				E_ItemType.Material,		"Items_Resources_Hemp",				"Material")			},
		{ "Wool",				new DataItem("WOOL",				E_ItemType.Material,		"Items_Resources_Wool",				"Material")			},
		{ "Iron",				new DataItem("IRON",				E_ItemType.Material,		"Items_Resources_Iron",				"Material")			},
		{ "Stone",				new DataItem("STONE",				E_ItemType.Material,		"Items_Resources_Stone",			"Material")			},
		{ "Rotten Food",		new DataItem("ROTTEN_FOOD",			E_ItemType.Material,		"Items_Resources_Rotten Food",		"Material")			},
		{ "Healing Plants",		new DataItem("HEALING_PLANTS",		E_ItemType.Material,		"Items_Resources_Healing Plants",	"Material")			},
		{ "Seeds",				new DataItem("SEEDS",				E_ItemType.Material,		"Items_Resources_Seeds",				"Material")			},
		{ "Wheat",				new DataItem("WHEAT",				E_ItemType.Material,		"Items_Resources_Wheat",				"Material")			},
		{ "Rope",				new DataItem("ROPE",				E_ItemType.Material,		"Items_Resources_Rope",				"Material")			},
		{ "Salt",				new DataItem("SALT",				E_ItemType.Material,		"Items_Resources_Salt",				"Material")			},
		{ "Fish Bait",			new DataItem("FISH_BAIT",			E_ItemType.Material,		"Items_Resources_Fish Bait",			"Material")			},
		{ "Arrows",				new DataItem("ARROWS",				E_ItemType.Material,		"Items_Resources_Arrows",			"Material")			},
		{ "Traps",				new DataItem("TRAPS",				E_ItemType.Material,		"Items_Resources_Traps",				"Material")			},
		{ "Fabric",				new DataItem("FABRIC",				E_ItemType.Material,		"Items_Resources_Fabric",			"Material")			},
		{ "Tinder",				new DataItem("TINDER",				E_ItemType.Material,		"Items_Resources_Tinder",			"Material")			},
		{ "Fire Crystal",		new DataItem("FIRE_CRYSTAL",		E_ItemType.Material,		"Items_Resources_Fire Crystal",		"Material")			},
		{ "Pelts",				new DataItem("PELTS",				E_ItemType.Material,		"Items_Resources_Pelts",				"Material")			},
		{ "Wild Sheep",			new DataItem("WILD_SHEEP",			E_ItemType.Material,		"Items_Resources_Wild Sheep",		"Material")			},
		{ "Bones",				new DataItem("BONES",				E_ItemType.Material,		"Items_Resources_Bones",				"Material")			},
		{ "Leather Bottle",		new DataItem("LEATHER_BOTTLE",		E_ItemType.Material,		"Items_Resources_Leather Bottle",	"Material")			},
		{ "Ancient Knowledge",		new DataItem("ANCIENT_KNOWLEDGE",	E_ItemType.Material,		"Items_Usable_Ancient Knowledge",	"Material")			},

		// Healing
		{ "Beer",				new DataItem("BEER",				E_ItemType.Usable,			"Items_Usable_Beer",					"Healing")			},
		{ "Mead",				new DataItem("MEAD",				E_ItemType.Usable,			"Items_Usable_Mead",					"Healing")			},
		{ "Bandage",			new DataItem("BANDAGE",				E_ItemType.Usable,			"Items_Usable_Bandage",				"Healing")			},
		{ "Cure Potion",		new DataItem("CURE_POTION",			E_ItemType.Usable,			"Items_Usable_Cure Potion",			"Healing")			},
		{ "Celandine Powder",	new DataItem("CELANDINE_POWDER",	E_ItemType.Usable,			"Items_Usable_Celandine Powder",		"Healing")			},
		{ "Yarrow Powder",		new DataItem("YARROW_POWDER",		E_ItemType.Usable,			"Items_Usable_Yarrow Powder",		"Healing")			},
		{ "Angelica Powder",	new DataItem("ANGELICA_POWDER",		E_ItemType.Usable,			"Items_Usable_Angelica Powder",		"Healing")			},
		{ "Wormwood Powder",	new DataItem("WORMWOOD_POWDER",		E_ItemType.Usable,			"Items_Usable_Wormwood Powder",		"Healing")			},
		{ "Verbena Powder",		new DataItem("VERBENA_POWDER",		E_ItemType.Usable,			"Items_Usable_Verbena Powder",		"Healing")			},
		{ "Celandine Ointment",	new DataItem("CELANDINE_OINTMENT",	E_ItemType.Usable,			"Items_Usable_Celandine Ointment",	"Healing")			},
		{ "Yarrow Ointment",	new DataItem("YARROW_OINTMENT",		E_ItemType.Usable,			"Items_Usable_Yarrow Ointment",		"Healing")			},
		{ "Angelica Ointment",	new DataItem("ANGELICA_OINTMENT",	E_ItemType.Usable,			"Items_Usable_Angelica Ointment",	"Healing")			},
		{ "Wormwood Ointment",	new DataItem("WORMWOOD_OINTMENT",	E_ItemType.Usable,			"Items_Usable_Wormwood Ointment",	"Healing")			},
		{ "Verbena Ointment",	new DataItem("VERBENA_OINTMENT",	E_ItemType.Usable,			"Items_Usable_Verbena Ointment",		"Healing")			},
		{ "Celandine Potion",	new DataItem("CELANDINE_POTION",	E_ItemType.Usable,			"Items_Usable_Celandine Potion",		"Healing")			},
		{ "Yarrow Potion",		new DataItem("YARROW_POTION",		E_ItemType.Usable,			"Items_Usable_Yarrow Potion",		"Healing")			},
		{ "Angelica Potion",	new DataItem("ANGELICA_POTION",		E_ItemType.Usable,			"Items_Usable_Angelica Potion",		"Healing")			},
		{ "Wormwood Potion",	new DataItem("WORMWOOD_POTION",		E_ItemType.Usable,			"Items_Usable_Wormwood Potion",		"Healing")			},
		{ "Verbena Potion",		new DataItem("VERBENA_POTION",		E_ItemType.Usable,			"Items_Usable_Verbena Potion",		"Healing")			},
		{ "Kola Nuts",			new DataItem("KOLA_NUTS",			E_ItemType.Usable,			"Items_Usable_Kola Nuts",				"Healing")			},
		{ "Kola Potion",		new DataItem("KOLA_POTION",			E_ItemType.Usable,			"Items_Usable_Kola Potion",			"Healing")			},
		{ "Sage Powder",		new DataItem("SAGE_POWDER",			E_ItemType.Usable,			"Items_Usable_Sage Powder",			"Healing")			},
		{ "Sage Ointment",		new DataItem("SAGE_OINTMENT",		E_ItemType.Usable,			"Items_Usable_Sage Ointment",		"Healing")			},
		{ "Sage Potion",		new DataItem("SAGE_POTION",			E_ItemType.Usable,			"Items_Usable_Sage Potion",			"Healing")			},
		{ "Strange Mushrooms",		new DataItem("STRANGE_MUSHROOMS",	E_ItemType.Usable,			"Items_Usable_Strange Mushrooms",			"Healing")			},
		{ "Sea Weeds",			new DataItem("SEA_WEEDS",	E_ItemType.Usable,			"Items_Usable_Sea Weeds",			"Healing")			},
		{ "Foul Smelling Potion",		new DataItem("FOUL_SMELLING_POTION",	E_ItemType.Usable,			"Items_Usable_Foul Smelling Potion",			"Healing")			},
		{ "Worms Poultice",		new DataItem("WORMS_POULTICE",	E_ItemType.Usable,			"Items_Usable_Worms Poultice",			"Healing")			},

		// Fight
		{ "Wooden Weapon",		new DataItem("WOODEN_WEAPON",		E_ItemType.Usable,			"Items_Usable_Wooden Whetstone",	"Fight")			},
		{ "Stone Weapon",		new DataItem("STONE_WEAPON",		E_ItemType.Usable,			"Items_Usable_Stone Whetstone",		"Fight")			},
		{ "Iron Weapon",		new DataItem("IRON_WEAPON",			E_ItemType.Usable,			"Items_Usable_Iron Whetstone",		"Fight")			},
		{ "Steel Weapon",		new DataItem("STEEL_WEAPON",		E_ItemType.Usable,			"Items_Usable_Steel Whetstone",		"Fight")			},
		{ "Woolen Armor",		new DataItem("WOOLEN_ARMOR",		E_ItemType.Usable,			"Items_Usable_Woolen Armor",			"Fight")			},
		{ "Fur Armor",			new DataItem("FUR_ARMOR",			E_ItemType.Usable,			"Items_Usable_Fur Armor",			"Fight")			},
		{ "Iron Armor",			new DataItem("IRON_ARMOR",			E_ItemType.Usable,			"Items_Usable_Iron Armor",			"Fight")			},
		{ "Steel Armor",		new DataItem("STEEL_ARMOR",			E_ItemType.Usable,			"Items_Usable_Steel Armor",			"Fight")			},

		// Skill
		{ "Tyr Gauntlets",		new DataItem("TYR_GAUNTLETS",		E_ItemType.Usable,			"Items_Usable_Tyr Gauntlets",			"Skill")			},
		{ "Vidar Shoes",		new DataItem("VIDAR_SHOES",			E_ItemType.Usable,			"Items_Usable_Vidar Shoes",			"Skill")			},
		{ "Hoder Armor",		new DataItem("HODER_ARMOR",			E_ItemType.Usable,			"Items_Usable_Hoder Armor",			"Skill")			},
		{ "Loki Cape",			new DataItem("LOKI_CAPE",			E_ItemType.Usable,			"Items_Usable_Loki Cape",				"Skill")			},
		{ "Runic Tablets",		new DataItem("RUNIC_TABLETS",		E_ItemType.Usable,			"Items_Usable_Odin Crow",			"Skill")			},
		{ "Heimdall Necklace",	new DataItem("HEIMDALL_NECKLACE",	E_ItemType.Usable,			"Items_Usable_Heimdall Horn",		"Skill")			},
		{ "Baldr Crown",		new DataItem("BALDR_CROWN",			E_ItemType.Usable,			"Items_Usable_Baldr Crown",			"Skill")			},
		{ "Mimir Bracelet",		new DataItem("MIMIR_BRACELET",		E_ItemType.Usable,			"Items_Usable_Mimir Pendant",		"Skill")			},
		{ "Sif Golden Arrow",	new DataItem("SIF_GOLDEN_ARROW",	E_ItemType.Usable,			"Items_Usable_Ullr Golden Arrow",	"Skill")			},
		{ "Njord Nest",			new DataItem("NJORD_NEST",			E_ItemType.Usable,			"Items_Usable_Njord Fishnet",		"Skill")			},
		{ "Aromatic Salts",		new DataItem("AROMATIC_SALTS",		E_ItemType.Usable,			"Items_Usable_Aromatic Herbs",		"Skill")			},
		{ "Shepherd Crook",		new DataItem("SHEPHERD_CROOK",		E_ItemType.Usable,			"Items_Usable_Shepherd Crook",		"Skill")			},
		{ "Smelly Fertilizer",	new DataItem("SMELLY_FERTILIZER",	E_ItemType.Usable,			"Items_Usable_Smelly Fertilizer",	"Skill")			},
		{ "Healing Dust",		new DataItem("HEALING_DUST",		E_ItemType.Usable,			"Items_Usable_Healing Dust",			"Skill")			},
		{ "Weird Zooming Device",		new DataItem("WEIRD_ZOOMING_DEVICE",		E_ItemType.Usable,			"Items_Usable_Weird Zooming Device",	"Skill")			},
		{ "Saga Axe",		new DataItem("SAGA_AXE",		E_ItemType.Usable,			"Items_Usable_Saga Axe",	"Skill")			},
		{ "Dwarven Pickaxe",		new DataItem("DWARVEN_PICKAXE",		E_ItemType.Usable,			"Items_Usable_Dwarven Pickaxe",	"Skill")			},
		{ "Luck Stone",		new DataItem("LUCK_STONE",		E_ItemType.Usable,			"Items_Usable_Luck Stone",	"Skill")			},
		{ "Magic Pouch",		new DataItem("MAGIC_POUCH",		E_ItemType.Usable,			"Items_Usable_Magic Pouch",	"Skill")			},
		{ "Elven Hammer",		new DataItem("ELVEN_HAMMER",		E_ItemType.Usable,			"Items_Usable_Elven Hammer",	"Skill")			},

		// Food
		{ "Crap Meal",			new DataItem("CRAP_MEAL",			E_ItemType.Food,			"Items_Food_Crap Meal",				"Food")				},
		{ "Fresh Fruits",		new DataItem("FRESH_FRUITS",		E_ItemType.Food,			"Items_Food_Fresh Fruits",			"Food")				},
		{ "Milk",				new DataItem("MILK",				E_ItemType.Food,			"Items_Food_Milk",					"Food")				},
		{ "Raw Vegetables",		new DataItem("RAW_VEGETABLES",		E_ItemType.Food,			"Items_Food_Raw Vegetables",			"Food")				},
		{ "Raw Fish",			new DataItem("RAW_FISH",			E_ItemType.Food,			"Items_Food_Raw Fish",				"Food")				},
		{ "Raw Meat",			new DataItem("RAW_MEAT",			E_ItemType.Food,			"Items_Food_Raw Meat",				"Food")				},
		{ "Vegetable Soup",		new DataItem("VEGETABLE_SOUP",		E_ItemType.Food,			"Items_Food_Vegetable Soup",			"Food")				},
		{ "Fried Fish",			new DataItem("FRIED_FISH",			E_ItemType.Food,			"Items_Food_Fried Fish",				"Food")				},
		{ "Roasted Meat",		new DataItem("ROASTED_MEAT",		E_ItemType.Food,			"Items_Food_Roasted Meat",			"Food")				},
		{ "Cooked Meal",		new DataItem("COOKED_MEAL",			E_ItemType.Food,			"Items_Food_Cooked Meal",			"Food")				},
		{ "Tasty Vegetable Soup",	new DataItem("TASTY_VEGETABLE_SOUP",	E_ItemType.Food,			"Items_Food_Tasty Vegetable Soup",	"Food")				},
		{ "Tasty Fried Fish",		new DataItem("TASTY_FRIED_FISH",	E_ItemType.Food,			"Items_Food_Tasty Fried Fish",		"Food")				},
		{ "Tasty Roasted Meat",		new DataItem("TASTY_ROASTED_MEAT",	E_ItemType.Food,			"Items_Food_Tasty Roasted Meat",		"Food")				},
		{ "Tasty Cooked Meal",		new DataItem("TASTY_COOKED_MEAL",	E_ItemType.Food,			"Items_Food_Tasty Cooked Meal",		"Food")				},
		{ "Dry Fruits",			new DataItem("DRY_FRUITS",			E_ItemType.Food,			"Items_Food_Dry Fruits",				"Food")				},
		{ "Cheese",				new DataItem("CHEESE",				E_ItemType.Food,			"Items_Food_Cheese",					"Food")				},
		{ "Dried Meal",			new DataItem("DRIED_MEAL",			E_ItemType.Food,			"Items_Food_Dried Meal",				"Food")				},

		// Quest
		{ "Svadilfari Hair",	new DataItem("SVADILFARI_HAIR",		E_ItemType.Quest,			"Items_Quest_Svadilfari's Hair",	"Quest")			},
		{ "Strange Wheel",		new DataItem("STRANGE_WHEEL",		E_ItemType.Quest,			"Items_Quest_Strange Wheel",			"Quest")			},
		{ "Skull Key",			new DataItem("SKULL_KEY",			E_ItemType.Quest,			"Items_Quest_Skull Key",				"Quest")			},
		{ "Skull Ball",			new DataItem("SKULL_BALL",			E_ItemType.Quest,			"Items_Quest_Skull Ball",			"Quest")			},
		{ "Red Key",			new DataItem("RED_KEY",				E_ItemType.Quest,			"Items_Quest_Red Key",				"Quest")			},
		{ "Orichalcum Helmet",	new DataItem("ORICHALCUM_HELMET",	E_ItemType.Quest,			"Items_Quest_Orichalcum Helmet",		"Quest")			},
		{ "Orichalcum Greaves",	new DataItem("ORICHALCUM_GREAVES",	E_ItemType.Quest,			"Items_Quest_Orichalcum Greaves",	"Quest") 			},
		{ "Orichalcum Gauntlets",	new DataItem("ORICHALCUM_GAUNTLETS",	E_ItemType.Quest,			"Items_Quest_Orichalcum Gauntlets",	"Quest")			},
		{ "Orichalcum Breast Plate",	new DataItem("ORICHALCUM_BREASTPLATE",	E_ItemType.Quest,			"Items_Quest_Orichalcum Breast Plate","Quest")			},
		{ __CHARACTERS_CUSTOMIZATION_ITEM,	new DataItem("ORICHALCUM_BEAD",			E_ItemType.Quest,			"Items_Quest_Orichalcum Bead",		"Quest")			},
		{ "Ominous Book",		new DataItem("OMINOUS_BOOK",		E_ItemType.Quest,			"Items_Quest_Ominous Book",			"Quest")			},
		{ "Mysterious Package",	new DataItem("MYSTERIOUS_PACKAGE",	E_ItemType.Quest,			"Items_Quest_Mysterious Package",		"Quest")			},
		{ "Mjollnir",			new DataItem("MJOLLNIR",			E_ItemType.Quest,			"Items_Quest_Mjollnir",				"Quest")			},
		{ "Megingjord",			new DataItem("MEGINGJORD",			E_ItemType.Quest,			"Items_Quest_Megingjord",			"Quest")			},
		{ "Horse Head",			new DataItem("HORSE_HEAD",			E_ItemType.Quest,			"Items_Quest_Horse Head",				"Quest")			},
		{ "Green Key",			new DataItem("GREEN_KEY",			E_ItemType.Quest,			"Items_Quest_Green Key",				"Quest")			},
		{ "Blue Key",			new DataItem("BLUE_KEY",			E_ItemType.Quest,			"Items_Quest_Blue Key",				"Quest")			}
	};
	/// <summary>
	/// Fourteen daily transformations, each giving a source item name, a result item name and a
	/// Vector2 of bounds. Names must match keys of _items exactly. Entries form chains, for example
	/// Tasty Cooked Meal to Cooked Meal to Crap Meal to Rotten Food. Several bounds reuse
	/// __ACTIONBONUS_NB_ACTORS_FACTOR (0.3) and __SKILL_FATIGUE_MALUS_MODIFIER (0.2) as values, so
	/// retuning those constants also changes these bounds.
	/// </summary>
	public static readonly DataDailyItemTransformation[]					_DailyTransformedItems = new DataDailyItemTransformation[14]
	{
		new DataDailyItemTransformation("Crap Meal",		"Rotten Food",		new Vector2(0f, 0.5f)),
		new DataDailyItemTransformation("Fresh Fruits",		"Rotten Food",		new Vector2(0.1f, 0.4f)),
		new DataDailyItemTransformation("Milk",				"Rotten Food",		new Vector2(0f, __ACTIONBONUS_NB_ACTORS_FACTOR)),
		new DataDailyItemTransformation("Raw Vegetables",	"Rotten Food",		new Vector2(0f, __ACTIONBONUS_NB_ACTORS_FACTOR)),
		new DataDailyItemTransformation("Raw Fish",			"Rotten Food",		new Vector2(__SKILL_FATIGUE_MALUS_MODIFIER, 0.5f)),
		new DataDailyItemTransformation("Raw Meat",			"Rotten Food",		new Vector2(__SKILL_FATIGUE_MALUS_MODIFIER, 0.5f)),
		new DataDailyItemTransformation("Vegetable Soup",	"Crap Meal",		new Vector2(0f, __ACTIONBONUS_NB_ACTORS_FACTOR)),
		new DataDailyItemTransformation("Fried Fish",		"Crap Meal",		new Vector2(0.1f, 0.4f)),
		new DataDailyItemTransformation("Roasted Meat",		"Crap Meal",		new Vector2(0.1f, 0.4f)),
		new DataDailyItemTransformation("Cooked Meal",		"Crap Meal",		new Vector2(0.1f, 0.4f)),
		new DataDailyItemTransformation("Tasty Vegetable Soup",	"Vegetable Soup",	new Vector2(__SKILL_FATIGUE_MALUS_MODIFIER, 0.4f)),
		new DataDailyItemTransformation("Tasty Fried Fish",		"Fried Fish",		new Vector2(__SKILL_FATIGUE_MALUS_MODIFIER, 0.4f)),
		new DataDailyItemTransformation("Tasty Roasted Meat",	"Roasted Meat",		new Vector2(__SKILL_FATIGUE_MALUS_MODIFIER, 0.4f)),
		new DataDailyItemTransformation("Tasty Cooked Meal",	"Cooked Meal",		new Vector2(__SKILL_FATIGUE_MALUS_MODIFIER, 0.4f))
	};

	/// <summary>
	/// Readonly access to the item table
	/// </summary>
	public static Dictionary<string, DataItem>		_ItemsDic { get { return _items; } }

	/// <summary>
	/// Get the corresponding item data
	/// </summary>
	/// <returns>
	/// the data if found, null otherwise.
	/// </returns>
	public static DataItem GetItem(string itemId)
	{
		// Exact, case-sensitive key match against the display-style names such as "Wood" or "Fresh
		// Fruits", not the upper-case ids inside each DataItem. A null itemId throws
		// ArgumentNullException from the dictionary.
		if (!_items.TryGetValue(itemId, out DataItem result))
		{
			// Unknown names give null rather than an exception.
			return null;
		}

		// The shared DataItem from the static table is returned, so changes made to it by a caller
		// are seen by all later lookups.
		return result;
	}

	// ---
	
	public static string GetItemEffectsListId(string		itemId)
	{
		// checks if item exists
		if (!_items.TryGetValue(itemId, out _))
		{
			// An item name not in _items yields null, so no effects id is built for it.
			return null;
		}
		
		// Prefixes the item name as given, for example "Wood" becomes "ITEM_Wood" and "Cure
		// Potion" becomes "ITEM_Cure Potion". The prefix matches the ITEM_ branch of
		// GetEffectsList, so passing this id there reaches DataItemsEffects.
		return string.Format("{0}{1}", "ITEM_", itemId);
	}


	/// <summary>
	/// The trait stateNames for dehydration traits
	/// </summary>
	public static readonly string[]							_DehydrationTraits = new string[4] { "Dehydration 1", "Dehydration 2", "Dehydration 3", "Dehydration 4" };

	/// <summary>
	/// Get trait principal data
	/// </summary>
	/// <returns>
	/// the data if found, null otherwise.
	/// </returns>
	public static DataTrait GetTrait(string traitID, bool log = true)
	{
		// Battle traits are checked first, so if the same id exists in both lists, the battle
		// trait wins. Logging is turned off on both inner lookups so that only the single warning
		// below is emitted.
		DataTrait trait = DataBattleTraitsList.GetTrait(traitID, false);
		// Fall back to the general trait list only when the battle list has no match.
		if (trait == null)
		{
			// Second lookup with its own logging turned off as well.
			trait = DataTraitsList.GetTrait(traitID, false);
		}

		// The warning depends on the log argument, so callers probing for optional traits can pass
		// false and get a silent null.
		if (trait == null && log)
		{
			// Warns with the missing id in quotes. It only runs when neither list knows the id and
			// logging was requested.
			Debug.LogWarning(string.Format("traitID \"{0}\" doesn't exist", traitID));
		}

		// Either a trait from one of the two lists or null.
		return trait;
	}

	/// <summary>
	/// Get effects list
	/// </summary>
	/// <param name="listId">id of the list to find</param>
	/// <returns>
	/// the list if found, null otherwise.
	/// </returns>
	public static DataUsableItemEffectList GetEffectsList(string listId)
	{
		// Rejects null and "" before any prefix test, because calling StartsWith on null would
		// throw.
		if (string.IsNullOrEmpty(listId))
		{
			// Logs through TPDebug as an error, unlike GetTrait, which logs a warning through
			// Debug.
			TPDebug.LogError("DataLookup.GetEffectsList() => listId is null or empty! Aborting...");
			// Empty or null ids return null after logging.
			return null;
		}
		// Prefixes are tested in a fixed order with case-sensitive StartsWith, and the first match
		// wins. For example, "CAMP_X" goes to camp action effects, while "camp_X" falls through to
		// the misc table.
		if (listId.StartsWith("CAMP_"))
		{
			// Camp action ids keep their prefix when passed on, so the target table must store
			// keys with "CAMP_".
			return GetCampActionEffectsList(listId);
		}
		// Ids built by GetItemEffectsListId start with "ITEM_" and arrive here.
		if (listId.StartsWith("ITEM_"))
		{
			// Item effects are looked up with the full prefixed id, such as "ITEM_Wood".
			return GetItemEffectsList(listId);
		}
		// Entity effect ids are routed by the "ENTITY_" prefix.
		if (listId.StartsWith("ENTITY_"))
		{
			// Passed on unchanged, prefix included.
			return GetEntityEffectsList(listId);
		}
		// Dialogue effect ids use the "DIALOGUE_" prefix, which GetConditionList also uses for
		// dialogue conditions.
		if (listId.StartsWith("DIALOGUE_"))
		{
			// Dialogue effects table receives the full id.
			return GetDialogueEffectsList(listId);
		}

		// Any id without one of the four prefixes ends up in the misc table, so a mistyped prefix
		// is looked up there instead of failing early.
		return GetDataMiscEffectsList(listId);
	}

	/// <summary>
	/// Thin pass-through to DataCampActionsEffects. Being public, it can be called directly with an
	/// id that lacks the "CAMP_" prefix, which skips the routing in GetEffectsList.
	/// </summary>
	public static DataUsableItemEffectList GetCampActionEffectsList(string listId)
	{
		// Whatever DataCampActionsEffects returns for the id, including its handling of unknown
		// ids, is passed back unchanged.
		return DataCampActionsEffects.GetEffectsList(listId);
	}
	/// <summary>
	/// Pass-through to DataItemsEffects; ids come in the "ITEM_" plus item name form.
	/// </summary>
	public static DataUsableItemEffectList GetItemEffectsList(string listId)
	{
		// Result comes directly from the item effects table.
		return DataItemsEffects.GetEffectsList(listId);
	}
	/// <summary>
	/// Pass-through to DataEntitiesEffects for "ENTITY_" ids.
	/// </summary>
	public static DataUsableItemEffectList GetEntityEffectsList(string listId)
	{
		// No extra checks here; the id goes straight to the entity effects table.
		return DataEntitiesEffects.GetEffectsList(listId);
	}
	/// <summary>
	/// Pass-through to DataDialoguesEffects for "DIALOGUE_" ids.
	/// </summary>
	public static DataUsableItemEffectList GetDialogueEffectsList(string listId)
	{
		// Forwards the id unchanged.
		return DataDialoguesEffects.GetEffectsList(listId);
	}
	/// <summary>
	/// Pass-through to DataMiscEffects, which receives every id with none of the known prefixes.
	/// </summary>
	public static DataUsableItemEffectList GetDataMiscEffectsList(string listId)
	{
		// Forwards the id unchanged.
		return DataMiscEffects.GetEffectsList(listId);
	}

	/// <summary>
	/// Routes a condition list id by prefix to one of two tables. Only "CACTION_" and "DIALOGUE_"
	/// are recognized; every other id, including those starting with the "CAMP_" used by
	/// GetEffectsList, yields null.
	/// </summary>
	public static DataConditionList GetConditionList(string id)
	{
		// Null or empty ids skip the prefix tests and fall through to the null return below,
		// without any logging.
		if (!string.IsNullOrEmpty(id))
		{
			// Camp action conditions use "CACTION_", not the "CAMP_" prefix used for camp action
			// effects. The full id is passed on.
			if (id.StartsWith("CACTION_")) { return DataCActionsConditions.GetConditionList(id); }
			// Dialogue condition ids share the "DIALOGUE_" prefix with dialogue effect ids but go
			// to a separate table.
			if (id.StartsWith("DIALOGUE_")) { return DataDialogueConditions.GetConditionList(id); }
		}
		// Reached for empty ids and for any unrecognized prefix.
		return null;
	}
	/// <summary>
	/// Query the existence of a tuto
	/// </summary>
	/// <returns>true if tuto exist, false otherwise</returns>
	public static bool TutoExist(string	tutoId)
	{
		// Forwards to DataTutos, so the existence check is whatever that class does for the id.
		return DataTutos.TutoExist(tutoId);
	}

	/// <summary>
	/// Returns the tutorial title string for an id by delegating to DataTutos.
	/// </summary>
	public static string			GetTutoTitle(string id)
	{
		// No lookup or fallback is done here.
		return DataTutos.GetTutoTitle(id);
	}

	/// <summary>
	/// Returns the tutorial description by delegating to DataTutos.
	/// </summary>
	public static string			GetTutoDesc(string id)
	{
		// Result passed back unchanged.
		return DataTutos.GetTutoDesc(id);
	}

	/// <summary>
	/// Returns the tutorial's "important" text by delegating to DataTutos.
	/// </summary>
	public static string			GetTutoImportant(string id)
	{
		// Result passed back unchanged.
		return DataTutos.GetTutoImportant(id);
	}

	/// <summary>
	/// Builds a localization key from the state id and resolves it. For example, id "Injury" is
	/// looked up as "State_Name_Injury".
	/// </summary>
	public static string GetStateName(string id)
	{
		// String concatenation with a null id gives just "State_Name_", so a null id does not
		// throw here.
		return Localization.Get("State_Name_" + id);
	}

	/// <summary>
	/// Same key scheme as states, with a different prefix: id "Intelligence" is looked up as
	/// "Skill_Name_Intelligence".
	/// </summary>
	public static string			GetSkillName(string id)
	{
		// What a missing key returns depends on Localization.Get.
		return Localization.Get("Skill_Name_" + id);
	}

	/// <summary>
	/// Finds a skill category by linear search through the Logic singleton's _SkillCategories,
	/// comparing each object's name with id. It costs one pass per call, and the first match is
	/// returned if names repeat.
	/// </summary>
	public static DataSkillCategory	GetSkillCategory(string id)
	{
		// Iterates the singleton's list on every call; nothing is cached, so changes to that
		// collection are seen at once.
		foreach (DataSkillCategory item in TPSingleton<Logic>.Get()._SkillCategories)
		{
			// Plain string equality, so the match is case-sensitive and exact.
			if (item.name == id)
			{
				// First matching category ends the search.
				return item;
			}
		}
		// No category with that name: null.
		return null;
	}

	/// <summary>
	/// Converts a dehydration trait id to its thirst level, which is its array index plus one.
	/// "Dehydration 1" gives 1 and "Dehydration 4" gives 4, the same as __CHARACTER_MAX_THIRST.
	/// </summary>
	public static int			GetThirstForTraitID(string traitID)
	{
		// Linear scan over the four dehydration ids; fine for so few entries.
		for (int i = 0; i < _DehydrationTraits.Length; i++)
		{
			// Exact, case-sensitive match on the full trait id text.
			if (_DehydrationTraits[i] == traitID)
			{
				// Shifts from the 0-based index to a 1-based thirst level, so level 0 never maps
				// to a trait.
				return i+1;
			}
		}
		// Any other trait id, or null, returns -1, which no trait uses, so callers can tell it
		// apart from every valid level.
		return -1;
	}

	/// <summary>
	/// Inverse of GetThirstForTraitID: thirst level 1 to 4 gives the matching dehydration trait id,
	/// so GetTraitIDForThirst(GetThirstForTraitID(t)) gives back t for each dehydration id.
	/// </summary>
	public static string		GetTraitIDForThirst(int thirst)
	{
		// Levels 0 and below mean no dehydration trait, and levels above the array length have no
		// trait, so both give null. For example, 0 and 5 give null, and 4 is still valid.
		if (thirst <= 0 || thirst > _DehydrationTraits.Length)
		{
			// Null signals that no dehydration trait applies to this thirst value.
			return null;
		}
		// Subtracts one to undo the 1-based shift, so thirst 2 reads index 1, "Dehydration 2".
		return _DehydrationTraits[thirst-1];
	}
}

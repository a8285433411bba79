/*
 * Gathers the game's shared fixed values: delegate signatures, localization keys and prefixes,
 * sprite, prefab and path templates, achievement ids with thresholds, preference and save keys,
 * playlist indices, mixer names and layer numbers. Callers build keys in one of two ways: by
 * joining a prefix to an id, or by passing a template with {n} placeholders to string.Format,
 * which throws FormatException when given too few arguments. Const members are copied into each
 * user at compile time. Colors, tables, the character list, layers and the animator hash are
 * static readonly and set during type initialization, the last two in the static constructor. The
 * version property is recomputed on every read.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static, so it is never instantiated and every member is reached as Constants.Name. A const is
/// fixed at compile time. A static readonly field is assigned once at runtime, either by its
/// initializer or by the static constructor, and can hold values such as Color or List that cannot
/// be const.
/// </summary>
public static class Constants
{
	#region Delegates
	/// <summary>
	/// Signature for callbacks that take no arguments and return nothing; a multicast instance runs
	/// its subscribed methods in the order they were added.
	/// </summary>
	public delegate void BasicDelegate();

	/// <summary>
	/// Callback for one CharacterEntity; the list form below serves events that carry several
	/// characters at once.
	/// </summary>
	public delegate void CharacterTargetDelegate(CharacterEntity target);
	/// <summary>
	/// The List is passed as a reference, so every handler of a multicast call sees the same
	/// instance, and a change one handler makes to it is visible to the handlers after it.
	/// </summary>
	public delegate void CharacterTargetsDelegate(List<CharacterEntity> targets);
	#endregion
	
	#region Platforms
	// Game version
	private const string __GAME_VERSION_INTERNAL = "v1.4";
	/// <summary>
	/// A read-only property rather than a const because its text depends on a runtime lookup;
	/// nothing is cached, so each read repeats the TPSingleton&lt;BuildSettings&gt; lookup and the
	/// formatting.
	/// </summary>
	public static string __GAME_VERSION
	{
		get
		{
			// The instance fetched here serves only as the null test that chooses between the two
			// branches below.
			BuildSettings _buildSettings = TPSingleton<BuildSettings>.Get(true);
			// When a BuildSettings was found, the value comes from GetFormatedVersion on the
			// instance returned by a second Get call, given __GAME_VERSION_INTERNAL as input;
			// otherwise __GAME_VERSION_INTERNAL is returned unchanged.
			if (_buildSettings != null) return TPSingleton<BuildSettings>.Get(false).GetFormatedVersion(__GAME_VERSION_INTERNAL);
			else return __GAME_VERSION_INTERNAL;
		}
	}
	
	// Steam appid
	public const uint __STEAM_APPID = 0;

	// GOG client ID & client secret (for galaxy)
	public const string __GOG_CLIENTID = "YOUR_GOG_CLIENT_ID";
	public const string __GOG_CLIENTSECRET = "YOUR_GOG_CLIENT_SECRET";

	// Origin
	public const string __ORIGIN_CONTENTID = "YOUR_ORIGIN_CONTENT_ID";
	public const string __ORIGIN_TITLE = "Dead In Vinland";
	public const string __ORIGIN_OFFERID = "YOUR_ORIGIN_OFFER_ID";
	public const string __ORIGIN_ENTITLEMENTTAG = "DEAD_IN_VINLAND";
	public const string __ORIGIN_GROUP = "OPP";

	// DLCs
	public const string __STEAM_DLC_STOREURL = "https://store.steampowered.com/app/{0}";
	/// <summary>
	/// DLC identifiers kept as plain strings; a prefix joined to one, for example
	/// __LOC_DLC_NAME_PREFIX + __DLC_ID_01_DOG, gives "DlcName_DLC_01_Dog".
	/// </summary>
	public const string __DLC_ID_01_DOG = "DLC_01_Dog";
	public const string __DLC_ID_02_ENDLESS = "DLC_02_EndlessMode";
	public const string __DLC_ID_03_STORIES = "DLC_03_SideStories";
	public const string __LOC_DLC_NAME_PREFIX = "DlcName_";		// TO FORMAT
	public const string __LOC_DLC_STATUS_LOCKED = "DlcStatus_Locked";
	public const string __LOC_DLC_STATUS_ACTIVATED = "DlcStatus_Activated";
	#endregion
	
	#region Scene names
	// SCENES
	public const string __MAINMENU_SCENE_NAME = "MainMenu";
	/// <summary>
	/// Scene names kept as strings so every scene switch shares one spelling; note that
	/// __BATTLE_SCENE_NAME holds "Fight", and the value, not the field name, is what gets compared.
	/// </summary>
	public const string __INTRO_SCENE_NAME = "Intro";
	public const string __LOADING_SCENE_NAME = "LoadingScreen";
	public const string __GAME_SCENE_NAME = "Game";
	public const string __BATTLE_SCENE_NAME = "Fight";
	public const string __GAMEOVER_SCENE_NAME = "GameOver";
	public const string __CREDITS_SCENE_NAME = "Credits";
	#endregion
	
	#region Game Data
	// REQUIREMENTS STATE
	public readonly static Color __REQUIREMENT_GOOD = Color.white;
	/// <summary>
	/// Color is a struct, so these readonly fields cannot be changed in place: assigning to a
	/// component such as __REQUIREMENT_BAD.r does not compile, and reading the field yields a copy.
	/// Color.white is (1, 1, 1, 1) and Color.red is (1, 0, 0, 1).
	/// </summary>
	public readonly static Color __REQUIREMENT_BAD = Color.red;

	// Gameplay
	public const int __DIFFICULTY_MAX = 2;
	#endregion
	
	#region Localization
	/// <summary>
	/// static readonly rather than const, so users read this field at runtime instead of carrying a
	/// compiled-in copy of the text.
	/// </summary>
	public static readonly string __LOCALIZATION_FILENAME = "Loc_DiV - Loc";
	/// <summary>
	/// Message sent to the UI when the language changes; each OnLocalize method refreshes its text.
	/// </summary>
	public static readonly string __ON_LOCALIZE_STR = "OnLocalize";

	#region Steam Languages
	/// <summary>
	/// A rectangular [9, 2] table: GetLength(0) is 9 and GetLength(1) is 2, and row i pairs the
	/// language code at [i, 0] with the display name at [i, 1]. Both Chinese codes map to the same
	/// name, so a scan of column 1 starting at row 0 stops at "schinese" first. readonly fixes only
	/// the array reference; its elements can still be overwritten.
	/// </summary>
	public static readonly string[,] __STEAM_LANGUAGES_TO_INTERNAL_LANGUAGES =
	{
		{ "english", "English" },
		{ "french", "Français" },
		{"german", "Deutsch"},
		{"polish", "Polski"},
		{"schinese", "中文"},
		{"tchinese", "中文"},
		{"italian", "Italiano"},
		{"russian", "Русский"},
		{"spanish", "Español"}
	};
	#endregion
	#endregion
	
	#region Steam
	/// <summary>
	/// Statistic names; a stat is found by this text, so the exact spelling of each value is what
	/// matters, not the field name.
	/// </summary>
	public const string __STEAMSTAT_BATTLE_WON_COUNT = "BattlesWonCount";
	public const string __STEAMSTAT_UPGRADES_CRAFTED_COUNT = "UpgradesCraftedCound";
	public const string __STEAMSTAT_ITEMS_FORGED_COUNT = "ItemsForgedCount";

	#region Steam_Achievements
	// Combat
	public const string __STEAMACHIEVEMENT_COMBAT_01 = "Combat_01";
	/// <summary>
	/// Achievement ids: the strings are the identifiers. Each _THRESHOLD int placed just under an
	/// id holds the count tied to that achievement, and comparing a running count against it is
	/// left to callers; this class keeps no progress.
	/// </summary>
	public const string __STEAMACHIEVEMENT_COMBAT_02 = "Combat_02";
	public const string __STEAMACHIEVEMENT_COMBAT_03 = "Combat_01";
	public const string __STEAMACHIEVEMENT_COMBAT_04 = "Combat_04";
	public const string __STEAMACHIEVEMENT_COMBAT_05 = "Combat_05";
		/// <summary>
		/// Threshold of 3 for __STEAMACHIEVEMENT_COMBAT_05; as a const int, it is compiled into
		/// each comparison that reads it.
		/// </summary>
		public const int __STEAMACHIEVEMENT_COMBAT_05_THRESHOLD = 3;
	public const string __STEAMACHIEVEMENT_COMBAT_06 = "Combat_06";
	public const string __STEAMACHIEVEMENT_COMBAT_07 = "Combat_07";
		/// <summary>
		/// Threshold of 15 for __STEAMACHIEVEMENT_COMBAT_07, five times the Combat_05 value of 3.
		/// </summary>
		public const int __STEAMACHIEVEMENT_COMBAT_07_THRESHOLD = 15;
	
	// Fails
	public const string __STEAMACHIEVEMENT_FAILS_01 = "Fails_01";
	public const string __STEAMACHIEVEMENT_FAILS_02 = "Fails_02";
		/// <summary>
		/// Threshold of 10 tied to __STEAMACHIEVEMENT_FAILS_02.
		/// </summary>
		public const int __STEAMACHIEVEMENT_FAILS_02_THRESHOLD = 10;
	public const string __STEAMACHIEVEMENT_FAILS_03 = "Fails_03";
	public const string __STEAMACHIEVEMENT_FAILS_04 = "Fails_04";
	public const string __STEAMACHIEVEMENT_FAILS_05 = "Fails_05";
	
	// Exploration
	public const string __STEAMACHIEVEMENT_EXPLORATION_01 = "Exploration_01";
		/// <summary>
		/// The three exploration thresholds rise 10, 50, 100. If counts are checked with &gt;=, a
		/// count that reaches 100 has also passed the two lower ones, so one check of all three can
		/// report three achievements from a single count.
		/// </summary>
		public const int __STEAMACHIEVEMENT_EXPLORATION_01_THRESHOLD = 10;
	public const string __STEAMACHIEVEMENT_EXPLORATION_02 = "Exploration_02";
		public const int __STEAMACHIEVEMENT_EXPLORATION_02_THRESHOLD = 50;
	public const string __STEAMACHIEVEMENT_EXPLORATION_03 = "Exploration_03";
		public const int __STEAMACHIEVEMENT_EXPLORATION_03_THRESHOLD = 100;
	public const string __STEAMACHIEVEMENT_EXPLORATION_04 = "Exploration_04";
	public const string __STEAMACHIEVEMENT_EXPLORATION_05 = "Exploration_05";
	
	// Crafting  - comptabilise forge upgrade and craftings
	public const string __STEAMACHIEVEMENT_CRAFT_01 = "Craft_01";
	public const string __STEAMACHIEVEMENT_CRAFT_02 = "Craft_02";
	public const string __STEAMACHIEVEMENT_CRAFT_03 = "Craft_03";
	public const string __STEAMACHIEVEMENT_CRAFT_04 = "Craft_04";
	/// <summary>
	/// Threshold of 5 for Craft_04; unlike the others it is not indented under its id, but it pairs
	/// with that id by name in the same way.
	/// </summary>
	public const int __STEAMACHIEVEMENT_CRAFT_04_THRESHOLD = 5;
	
	// Story
	public const string __STEAMACHIEVEMENT_STORY_01 = "Story_01";
	public const string __STEAMACHIEVEMENT_STORY_02 = "Story_02";
	public const string __STEAMACHIEVEMENT_STORY_03 = "Story_03";
	public const string __STEAMACHIEVEMENT_STORY_04 = "Story_04";
	public const string __STEAMACHIEVEMENT_STORY_05 = "Story_05";
	public const string __STEAMACHIEVEMENT_STORY_06 = "Story_06";
	public const string __STEAMACHIEVEMENT_STORY_07 = "Story_07";
	public const string __STEAMACHIEVEMENT_STORY_08 = "Story_08";
	public const string __STEAMACHIEVEMENT_STORY_09 = "Story_09";
	public const string __STEAMACHIEVEMENT_STORY_11 = "Story_11";
	public const string __STEAMACHIEVEMENT_STORY_12 = "Story_12";
	public const string __STEAMACHIEVEMENT_STORY_13 = "Story_13";
	public const string __STEAMACHIEVEMENT_STORY_14 = "Story_14";
	public const string __STEAMACHIEVEMENT_STORY_15 = "Story_15";
	public const string __STEAMACHIEVEMENT_STORY_16 = "Story_16";
	public const string __STEAMACHIEVEMENT_STORY_17 = "Story_17";

	// Recruitment
	public const string __STEAMACHIEVEMENT_RECRUITEMENT_01 = "Recruitment_01";
	public const string __STEAMACHIEVEMENT_RECRUITEMENT_02 = "Recruitment_02";
	// Survivors >= 10
	public const string __STEAMACHIEVEMENT_RECRUITEMENT_03 = "Recruitment_03";
		public const int __STEAMACHIEVEMENT_RECRUITEMENT_03_THRESHOLD = 10;
	public const string __STEAMACHIEVEMENT_RECRUITEMENT_04 = "Recruitment_04";

	// Difficulty
	public const string __STEAMACHIEVEMENT_DIFFICULTY_01 = "Difficulty_01";
	public const string __STEAMACHIEVEMENT_DIFFICULTY_02 = "Difficulty_02";
	public const string __STEAMACHIEVEMENT_DIFFICULTY_03 = "Difficulty_03";
	public const string __STEAMACHIEVEMENT_DIFFICULTY_04 = "Difficulty_04";
	public const string __STEAMACHIEVEMENT_DIFFICULTY_05 = "Difficulty_05";
	
	// Levels
	public const string __STEAMACHIEVEMENT_LEVELS_01 = "Levels_01";
	public const string __STEAMACHIEVEMENT_LEVELS_02 = "Levels_02";
		/// <summary>
		/// Level thresholds step by 5: 5, 10 and 15 for Levels_02, Levels_03 and Levels_04, while
		/// Levels_01 has no threshold constant of its own.
		/// </summary>
		public const int __STEAMACHIEVEMENT_LEVELS_02_THRESHOLD = 5;
	public const string __STEAMACHIEVEMENT_LEVELS_03 = "Levels_03";
		public const int __STEAMACHIEVEMENT_LEVELS_03_THRESHOLD = 10;
	public const string __STEAMACHIEVEMENT_LEVELS_04 = "Levels_04";
		public const int __STEAMACHIEVEMENT_LEVELS_04_THRESHOLD = 15;
	#endregion
	#endregion

	#region Tags
	/// <summary>
	/// Tag value; a tag comparison matches only this exact text.
	/// </summary>
	public const string __TAG_SPRITE_DONT_FADE = "DontFade";
	#endregion
	#region Sprite Names
	public const string __SPRITENAME_UNKNOWN = "unknown";
	public const string __SPRITENAME_PLACEHOLDER = "placeholder";
	public const string __SPRITENAME_DEFAULT_CACTION_ICON = "ActionWheel_General_Action";

	/// <summary>
	/// Example: string.Format with "X", __SPRITENAME_PART_CHARACTER_PORTRAIT_SMALL and
	/// __SPRITENAME_PART_CHARACTER_PORTRAIT_FG gives "UI_CharacterPortrait_X_Small_Front".
	/// </summary>
	public const string __SPRITENAME_CHARACTER_PORTRAIT__TO_FORMAT = "UI_CharacterPortrait_{0}_{1}_{2}";	// Character name; format (small/big/bg); front or back
	public const string __SPRITENAME_PART_CHARACTER_PORTRAIT_SMALL = "Small";
	public const string __SPRITENAME_PART_CHARACTER_PORTRAIT_BIG = "Big";
	public const string __SPRITENAME_PART_CHARACTER_PORTRAIT_BG = "Back";
	public const string __SPRITENAME_PART_CHARACTER_PORTRAIT_FG = "Front";
	/// <summary>
	/// One placeholder: string.Format with "X" gives "Combat_UI_Turns_Portrait_X".
	/// </summary>
	public const string __SPRITENAME_BATTLE_CHARACTER_PORTRAIT_TURNORDER__TO_FORMAT = "Combat_UI_Turns_Portrait_{0}";	// Character name

	/// <summary>
	/// string.Format with __CHARACTER_STATE_ID_HUNGER and
	/// __SPRITENAME_PART_CHARACTER_STATE_ICON_MEDIUM gives
	/// "UI_CharacterCondition_Hunger_Icon_Medium"; the three size parts below are the values that
	/// fill {1}.
	/// </summary>
	public const string __SPRITENAME_CHARACTER_STATE_ICON__TO_FORMAT = "UI_CharacterCondition_{0}_Icon_{1}";	// State type, size suffix
	public const string __SPRITENAME_PART_CHARACTER_STATE_ICON_SMALL = "Small";
	public const string __SPRITENAME_PART_CHARACTER_STATE_ICON_MEDIUM = "Medium";
	public const string __SPRITENAME_PART_CHARACTER_STATE_ICON_BIG = "Big";

	/// <summary>
	/// {1} takes one of the two part constants below. The big part is an empty string, so that
	/// variant ends at the underscore written before {1}, while the small variant adds "_Small"
	/// after that underscore.
	/// </summary>
	public const string __SPRITENAME_CAMPENTITY_PORTRAIT__TO_FORMAT = "UI_EntityPortrait{0}_{1}";	// CampEntity importance, part
	public const string __SPRITENAME_PART_CAMPENTITY_PORTRAIT_SMALL = "_Small";
	public const string __SPRITENAME_PART_CAMPENTITY_PORTRAIT_BIG = "";

	/// <summary>
	/// string.Format with "X" gives "UI_ForgePortrait_X".
	/// </summary>
	public const string __SPRITENAME_FORGE_CATEGORY = "UI_ForgePortrait_{0}";	// category name

	/// <summary>
	/// The three DLC icon templates share one placeholder and differ only in the state text after
	/// it: with "X" they give "UI_MainMenu_X_Locked_Off", "UI_MainMenu_X_Locked_MouseOver" and
	/// "UI_MainMenu_X_Unlocked_Activated".
	/// </summary>
	public const string __SPRITENAME_DLCICON_LOCKED = "UI_MainMenu_{0}_Locked_Off";	// DLC term id
	public const string __SPRITENAME_DLCICON_LOCKED_HOVERED = "UI_MainMenu_{0}_Locked_MouseOver";	// DLC term id
	public const string __SPRITENAME_DLCICON_UNLOCKED = "UI_MainMenu_{0}_Unlocked_Activated";   // DLC term id
	#endregion
	
	#region Game Flags
	/// <summary>
	/// Flag prefixes are joined to an id: __GAMEFLAGS_QUEST_PREFIX + "7" gives "QUEST_7". The four
	/// prefixes begin with different letters, so flags from different families never produce the
	/// same string.
	/// </summary>
	public const string __GAMEFLAGS_CAMP_ENTITY_PREFIX = "CAMP_ENTITY_";	// id
	public const string __GAMEFLAGS_QUEST_PREFIX = "QUEST_";	// Quest ID
	public const string __GAMEFLAGS_DIALOGUE_PREFIX = "DIALOGUE_";	// Dialogue ID
	public const string __GAMEFLAGS_MISC_PREFIX = "MISC_";	// Misc custom flag ID

	/// <summary>
	/// A whole flag name rather than a prefix, written with a hyphen where the prefixes use
	/// underscores.
	/// </summary>
	public const string __GAMEFLAGS_GOODEND = "VOLCANO-DEAD";	// goodend flag 
	#endregion
	#region Strings
	/// <summary>
	/// string.Format with "x" gives "[b]x[/b]"; only the template is parsed for braces, so braces
	/// inside the argument are copied as they are.
	/// </summary>
	public const string __STRING_FORMAT_BOLD = "[b]{0}[/b]";
	/// <summary>
	/// Separators include their trailing space: string.Join(__STRING_COMMA_SEPARATOR, new[] { "a",
	/// "b" }) gives "a, b", with no separator after the last item.
	/// </summary>
	public const string __STRING_COMMA_SEPARATOR = ", ";
	public const string __STRING_DOT_SEPARATOR = ". ";

	// BBCODE Colors
	public const string __STRING_BBCODE_RED = "[FF0000]";
	/// <summary>
	/// Color tags in square brackets with six hex digits in red, green and blue pairs;
	/// __STRING_BBCODE_SOFTER_RED carries eight digits, with a fourth pair after the three color
	/// pairs.
	/// </summary>
	public const string __STRING_BBCODE_GREEN = "[00FF00]";
	public const string __STRING_BBCODE_DARK_GREEN = "[119000]";
	public const string __STRING_BBCODE_BLACK = "[000000]";
	public const string __STRING_BBCODE_WHITE = "[FFFFFF]";
	public const string __STRING_BBCODE_SOFTER_RED = "[FC3A3AFF]";

	/// <summary>
	/// Two-digit tags: FF is 255, the largest pair, and 66 is 102, so __STRING_BBCODE_ATTENUATED is
	/// 102/255, about 40% of __STRING_BBCODE_FULL_ALPHA.
	/// </summary>
	public const string __STRING_BBCODE_FULL_ALPHA = "[FF]";
	public const string __STRING_BBCODE_ATTENUATED = "[66]";
	public const string __STRING_BBCODE_RESET_COLOR = "[-]";

	public const string __STRING_UNKNOWN_OBJECT = "???";
	#endregion
	
	#region Craftable Informations
	/// <summary>
	/// Two craftable ids that differ only by the "Non" in front; a check with
	/// Contains("PotableWater") is true for both, so telling them apart needs an exact comparison.
	/// </summary>
	public const string __STRING_POTABLEWATER = "PotableWater";
	public const string __STRING_NONPOTABLEWATER = "NonPotableWater";
	#endregion
	
	#region Characters Informations
	/// <summary>
	/// Starts with a space, unlike __STRING_UNKNOWN_OBJECT, so it can be appended straight after a
	/// label without an extra separator.
	/// </summary>
	public const string __BIO_PART_LOCK_DEFAULT_TEXT = " ???";
	#endregion
	
	#region Menus
	public const string __LOC_MENU_CONFIRM_NEW_GAME_TITLE = "NewGame_caps";
	public const string __LOC_MENU_CONFIRM_NEW_GAME_DESC = "WarningDeleteProfile";
	public const string __LOC_MENU_CONFIRM_LOAD_CHECKPOINT_TITLE = "LoadCheckpoint_caps";
	public const string __LOC_MENU_CONFIRM_LOAD_CHECKPOINT_DESC = "WarningDeleteSaves";

	public const string __LOC_MENU_DAY_AND_SURVIVORS = "Day#AndSurvivors#";         // Day, Survivors
	public const string __LOC_MENU_SAVE_CORRUPTED_INFOS = "CorruptedSaveInfos";
	public const string __LOC_MENU_SURVIVORS = "Survivors#";             // Survivors
	public const string __LOC_MENU_SLOT_TO_FORMAT = "ProfileSlot";     // Slot index
	public const string __LOC_MENU_EMPTY = "Empty";
	public const string __LOC_MENU_NOSAVE = "NoSave";
	public const string __LOC_MENU_PROFILEERROR = "ProfileError";

	/// <summary>
	/// string.Format with "1" gives "GameDifficulty_1"; appending
	/// __LOC_MENU_DIFFICULTY_TOOLTIP_SUFFIX to that result gives "GameDifficulty_1_Tooltip".
	/// </summary>
	public const string __LOC_MENU_DIFFICULTY_TO_FORMAT = "GameDifficulty_{0}";
	public const string __LOC_MENU_DIFFICULTY_IRONMAN = "GameDifficulty_IronMan";
	public const string __LOC_MENU_DIFFICULTY_TOOLTIP_SUFFIX = "_Tooltip";
	public const string __LOC_MENU_OPENDIFFICULTYPOPUP = "OpenDifficultyPopup";
	/// <summary>
	/// __LOC_MENU_DIFFICULTY_TOOLTIP_MODIFIER_PREFIX + "X" +
	/// __LOC_MENU_DIFFICULTY_TOOLTIP_MODIFIER_GOOD_SUFFIXE gives "DifficultyModifier_X_Good"; the
	/// _Bad suffix gives the matching "DifficultyModifier_X_Bad".
	/// </summary>
	public const string __LOC_MENU_DIFFICULTY_TOOLTIP_MODIFIER_PREFIX = "DifficultyModifier_";	// FROM DIFFICULTY RESOURCE
	public const string __LOC_MENU_DIFFICULTY_TOOLTIP_TRAITSEFFECTS_TITLE = "DifficultyTooltip_Title_Traits";
	public const string __LOC_MENU_DIFFICULTY_TOOLTIP_OTHEREFFECTS_TITLE = "DifficultyTooltip_Title_Other";
	public const string __LOC_MENU_DIFFICULTY_TOOLTIP_OTHERMODIFIERS = "DifficultyTooltip_OtherModifiers";
	public const string __LOC_MENU_DIFFICULTY_TOOLTIP_MODIFIER_GOOD_SUFFIXE = "_Good";
	public const string __LOC_MENU_DIFFICULTY_TOOLTIP_MODIFIER_BAD_SUFFIXE = "_Bad";

	public const string __LOC_MENU_GAMEMODE_TOOLTIP_STORYMODE = "GameModeTooltip_StoryMode";
	public const string __LOC_MENU_GAMEMODE_TOOLTIP_ENDLESSMODE = "GameModeTooltip_EndlessMode";
	public const string __LOC_MENU_GAMEMODE_TOOLTIP_ENDLESSMODE_DISABLED = "GameModeTooltip_EndlessMode_Disabled";
	#endregion
	
	#region Localization Data
	/// <summary>
	/// Two separate prefixes for one modifier id: "X" gives "DifficultyModifierName_X" and
	/// "DifficultyModifierTooltip_X".
	/// </summary>
	public const string __LOC_DIFFICULTYMODIFIER_NAME_PREFIX = "DifficultyModifierName_";
	public const string __LOC_DIFFICULTYMODIFIER_TOOLTIP_PREFIX = "DifficultyModifierTooltip_";
	public const string __LOC_EFFECTS = "Effects_Title";
	public const string __LOC_ADDED_TO_CAMP = "AddedToTheCamp";
	public const string __LOC_MODIFIED_VALUE_COLON = "ModifiedValueColon";
	public const string __LOC_DUE_TO = "DueTo";
	public const string __LOC_XP = "XP";
	public const string __LOC_STOCK = "Stock_Title";
	public const string __LOC_TRAIT_ADDED = "TraitAdded";
	public const string __LOC_TRAIT_REMOVED = "TraitRemoved";
	public const string __LOC_TRAIT_HEAL_CHECK = "TraitHealCheck";
	public const string __LOC_MALE = "Male";
	public const string __LOC_FEMALE = "Female";
	public const string __LOC_VECTOR2_FORMAT = "Vector2_Format_x_To_y";

	public const string __LOC_LEVELUPPOPUP_LEVELUPTITLE = "LevelUpPopup_Title";
	public const string __LOC_LEVELUPPOPUP_CUSTOMIZATIONTITLE = "LevelUpPopup_CustomizationTitle";
	public const string __LOC_LEVELUPPOPUP_CHOICETITLE = "LevelUpPopup_ChoiceTitle";

	public const string __LOC_HUD_EFFICIENCY = "Efficiency";
	public const string __LOC_NEW_AREA = "NewAreaDiscovered";
	public const string __LOC_FIRE_INTENSITY_DISPLAY_TOOLTIP = "FireIntensityDisplay_Tooltip";
	public const string __LOC_WATER_STOCK_DISPLAY_TOOLTIP = "WaterStockDisplay_Tooltip";

	public const string __LOC_SKILLCHECK = "Skillcheck";
	public const string __LOC_USES_REMAINING = "UsesRemaining";
	public const string __LOC_RELATIONSHIP = "Relationship";
	public const string __LOC_DISPLAY_MODE_PREFIX = "DisplayMode_";
	public const string __STATISTIC_NAME_PREFIX = "Statistic_";	// Faire un str.ToLower avant
	public const string __LOC_YES = "Yes";
	public const string __LOC_NO = "No";
	public const string __LOC_AND = "And";
	public const string __LOC_IS = "Is";
	public const string __LOC_EVERYONE = "Everyone";
	public const string __LOC_REQUIREMENTS_NOTMET = "RequirementsNotMet";
	public const string __LOC_WATER_SUFFIX = "Water";

	public const string __LOC_WATERRATION_TOOLTIP_PART1 = "WaterRation_Tooltip_Part1";
	public const string __LOC_WATERRATION_TOOLTIP_PART2 = "WaterRation_Tooltip_Part2";

	public const string __LOC_COOKING_FIRECONSUMPTION = "Cooking_FireIntensityUsed";
	public const string __LOC_COOKING_HUD_COOKCHANCES = "CampEntity_Action_EstimatedResult_CookingPot_CookChances";
	public const string __LOC_COOKING_HUD_FIRECONSUMPTION = "CampEntity_Action_EstimatedResult_CookingPot_FireConsumption";
	public const string __LOC_ARH_NOTIF_CANT_EXECUTE_ACTION_TOOLTIP = "NotifCantExecuteAction";
	public const string __LOC_QUESTCATEGORY_PREFIX = "QuestCategory_";
	public const string __LOC_QUEST_DESCRIPTION_PREFIX = "Quest_Desc_";
	#endregion
	
	#region Left Sidebar Windows
	public const string __LOC_SHELTERPOPUP_WEATHERPROTECTION = "ShelterPopup_WeatherProtection";

	public const string __LOC_CHARACTERS_SIDEBAR_SORTING_DEFAULT = "SidebarSortingOptionsBtn_Default";
	public const string __LOC_CHARACTERS_SIDEBAR_SORTING_ASCENDING = "SortingAscending";
	public const string __LOC_CHARACTERS_SIDEBAR_SORTING_DESCENDING = "SortingDescending";
	public const string __LOC_CHARACTERS_SIDEBAR_SORTING_VALUEDISPLAY = "SortingOptionValueDisplay_Tooltip";
	public const string __LOC_RECRUITMENTPOPUP_SECONDARYTITLE_NEWGAME = "RecruitmentPopup_SecondaryTitle_NewGame";
	public const string __LOC_RECRUITMENTPOPUP_SECONDARYTITLE = "RecruitmentPopup_SecondaryTitle";
	public const string __LOC_WARNING_KICK_2 = "Warning_Kick_2";
	public const string __LOC_CHARACTERSHEET_CUSTOMIZATIONTITLE_PREFIX = "CharacterSheetPopup_CustomizationTitle_";   // Suivi de GP ou SKILL
	public const string __LOC_CHARACTERSHEET_SKILLCUSTOMIZATION_RANGE = "CharacterSheetPopup_SkillCustomizationRange";
	public const string __LOC_CHARACTERSHEET_CUSTOMIZEBUTTON_TOOLTIP_PREFIX = "CustomizeButtonTooltip_";
	public const string __LOC_CUSTOMROOMOPENER_TOOLTIP_PREFIX = "CustomRoomOpener_Tooltip_";
	#endregion
	
	#region Night Popup
	/// <summary>
	/// string.Format with "Night" gives "DayTime_Night".
	/// </summary>
	public const string __LOC_DAYTIME_TO_FORMAT = "DayTime_{0}";
	public const string __LOC_TRIBUTE_DAYSLEFT_GENERAL = "Tribute_RemainingTime_General";	// TO FORMAT
	public const string __LOC_TRIBUTE_DAYSLEFT_TOMORROW = "Tribute_RemainingTime_Tomorrow";
	public const string __LOC_TRIBUTE_DAYSLEFT_TODAY = "Tribute_RemainingTime_Today";

	public const string __LOC_NIGHT_WEATHEREFFECTS_TITLE = "Night_WeatherEffects";
	public const string __LOC_NIGHT_DAYEFFECTS_TITLE = "Night_DayEffects";
	public const string __LOC_NIGHT_SHARETHEWATER_TITLE = "ShareTheWater";
	public const string __LOC_NIGHT_SHARETHEFOOD_TITLE = "ShareTheFood";

	public const string __LOC_NIGHT_TRAITSEFFECTS_TITLE = "Night_TraitsEffects";
	public const string __LOC_NIGHT_NIGHTEFFECTS_TITLE = "Night_NightEffects";
	#endregion
	
	#region Distribution Popup
	public const string __LOC_INVENTORY_POPUP_TITLE_INVENTORY = "Inventory";
	public const string __LOC_INVENTORY_POPUP_TITLE_USABLE = "UsableItemsInventory";
	public const string __LOC_INVENTORY_POPUP_DESC_INVENTORY = "InventoryHeaderDesc";
	public const string __LOC_INVENTORY_POPUP_DESC_USABLE = "WillUseItem";

	public const string __LOC_INVENTORY_POPUP_FILTERBTN_TOOLTIP = "Inventory_FilterBtn_Tooltip_ToFormat"; // Format category
	public const string __LOC_INVENTORY_POPUP_FLAGBTN_ADD_TOOLTIP = "FlagForQuickViewBtn_Add_Tooltip";
	public const string __LOC_INVENTORY_POPUP_FLAGBTN_REMOVE_TOOLTIP = "FlagForQuickViewBtn_Remove_Tooltip";
	public const string __LOC_INVENTORY_POPUP_FLAGBTN_FULL_TOOLTIP = "FlagForQuickViewBtn_Full_Tooltip";

	public const string __LOC_QUICKVIEW_ENTRY_REMOVAL_TOOLTIP = "ItemQuickView_Entry_Removal_Tooltip";
	#endregion
	#region Death Popup
	/// <summary>
	/// One placeholder: "X" gives "Headers_Death_Desc_X".
	/// </summary>
	public const string __LOC_DEATH_DESC_SECOND_PART = "Headers_Death_Desc_{0}"; // Formatter avec la time of day correspondante
	/// <summary>
	/// The placeholder sits mid-key: "X" gives "Death_X_Desc".
	/// </summary>
	public const string __LOC_DEATH_ACTIVITYCOUNT_DESC = "Death_{0}_Desc";
	public const string __LOC_DEATH_ACTIVITIESCOUNT_EMPTY_DESC = "Death_NoActivities_Desc";

	/// <summary>
	/// Shares the "Death_" start with the template above but ends at the placeholder: "X" gives
	/// "Death_X". An argument "X_Desc" here therefore produces the same key, "Death_X_Desc", as "X"
	/// does above.
	/// </summary>
	public const string __LOC_CHARACTER_DEATH_OPINION = "Death_{0}"; // Formatter avec le causecateory

	// Death trait or sickness

	public const string __LOC_DEATH_TRAIT = "Death_Trait_{0}";
	/// <summary>
	/// Two placeholders: "A" and "B" give "Death_Trait_A_B_Desc", while the one-placeholder
	/// template above gives "Death_Trait_A".
	/// </summary>
	public const string __LOC_DEATH_TRAIT_ADDITIONAL_DESC = "Death_Trait_{0}_{1}_Desc";
	/// <summary>
	/// The template starts with its placeholder: "A" gives "A_Static_Death_Desc".
	/// </summary>
	public const string __LOC_DEATH_CHARACTER_STATIC_DESC = "{0}_Static_Death_Desc"; // Doesnt read either the trait or the state

	/// <summary>
	/// "X" gives "Death_SicknessDefault_X_Desc".
	/// </summary>
	public const string __LOC_DEATH_SICKNESS_DEFAULT = "Death_SicknessDefault_{0}_Desc";
	#endregion

	#region General Tooltips
	public const string __LOC_TOOLTIP_TRAITSLIST = "TOOLTIP_TraitsList";
	public const string __LOC_TOOLTIP_LEVEL_XPGAIN_SKILLLEVELUP = "TOOLTIP_Level_XPGains_SkillLevelUp";
	public const string __LOC_LEVEL = "Level_gauge";
	public const string __LOC_TOOLTIP_LEVEL_XP = "TOOLTIP_Level_XP";
	public const string __LOC_TOOLTIP_RELATIONSHIP_OPINION_ABOUT_OTHER = "TOOLTIP_Relationship_OpinionAboutOther";
	public const string __LOC_TOOLTIP_RELATIONSHIP_ACTIVITIES_BONUS = "TOOLTIP_Relationship_ActivitiesBonus";
	public const string __LOC_TOOLTIP_RELATIONSHIP_INCREASEONACTIVITIES = "TOOLTIP_Relationship_IncreaseOnActivities";
	public const string __LOC_TOOLTIP_SKILL_MAX_REACHED = "TOOLTIP_Skill_MaxReached";
	public const string __LOC_TOOLTIP_SKILL_BASE_VALUE = "TOOLTIP_Skill_BaseValue";
	public const string __LOC_TOOLTIP_SKILL_TRAIT_MODIFIER = "TOOLTIP_Skill_TraitModifier";
	public const string __LOC_TOOLTIP_SKILL_STATE_MODIFIER = "TOOLTIP_Skill_StateModifier";
	public const string __LOC_TOOLTIP_SKILL_BASED_EFFICIENCY = "TOOLTIP_Skill_SkillBasedEfficiency";
	public const string __LOC_TOOLTIP_SKILL_XP_GAIN_MULTIPLIER = "TOOLTIP_Skill_XPGainMultiplier";
	#endregion
	#region Traits Tooltips
	public const string __LOC_TOOLTIP_SKILL_CAMP_RESOURCES_BONUS = "TOOLTIP_Skill_Camp_ResourcesBonus";
	public const string __LOC_TOOLTIP_SKILL_CAMP_STATE_BONUS = "TOOLTIP_Skill_Camp_StateBonus";
	public const string __LOC_TOOLTIP_SKILL_XPGAINS_BONUS = "TOOLTIP_Skill_XpGainsBonus";
	public const string __LOC_TOOLTIP_SKILL_CAMP_HEAL_BONUS = "TOOLTIP_Skill_Camp_HealBonus";
	public const string __LOC_TOOLTIP_SKILL_CAMP_TRAITHEAL_BONUS = "TOOLTIP_Skill_Camp_TraitHealBonus";
	public const string __LOC_TOOLTIP_SKILL_CAMP_DEPRESSION_HEAL_BONUS = "TOOLTIP_Skill_Camp_DepressionHealBonus";

	public const string __LOC_TOOLTIP_SKILL_CAMP_CRAFTING_BONUS = "TOOLTIP_Skill_Camp_CraftingBonus";
	public const string __LOC_TOOLTIP_SKILL_CAMP_PLOWING_BONUS = "TOOLTIP_Skill_Camp_PlowingBonus";
	public const string __LOC_TOOLTIP_SKILL_CAMP_BEAST_HEAL_BONUS = "TOOLTIP_Skill_Camp_BeastHealBonus";
	public const string __LOC_TOOLTIP_SKILL_CAMP_ENCOUNTER_CHANCE_BONUS = "TOOLTIP_Skill_Camp_EncounterChanceBonus";
	public const string __LOC_TOOLTIP_SKILL_CAMP_EXPLORATION_BONUS = "TOOLTIP_Skill_Camp_ExplorationBonus";
	public const string __LOC_TOOLTIP_SKILL_CAMP_COOKING_BONUS = "TOOLTIP_Skill_Camp_CookingBonus";

	/// <summary>
	/// This key has no {n} of its own; string.Format on it returns it unchanged and ignores extra
	/// arguments, so the values listed in these trailing notes only show up through a text that
	/// contains placeholders.
	/// </summary>
	public const string __LOC_TOOLTIP_STATE_EFFECT_ON_SKILLCATEGORY = "TOOLTIP_State_EffectOnSkillCategory";	// TO FORMAT : SkillCategory + name
	public const string __LOC_TOOLTIP_STATE_EFFECT_ON_ALL_SKILLS = "TOOLTIP_State_EffectOnAllSkills";
	public const string __LOC_TOOLTIP_STATE_INCREASE_MULTIPLIER = "TOOLTIP_State_IncreaseMultiplier";
	public const string __LOC_TOOLTIP_STATE_DECREASE_MULTIPLIER = "TOOLTIP_State_DecreaseMultiplier";
	public const string __LOC_TOOLTIP_STATE_MULTIPLIER_CAUSE_WEATHER = "TOOLTIP_State_MultiplierCauseWeather"; // TO FORMAT : LIST OF WEATHER NAMES
	public const string __LOC_TOOLTIP_STATE_NIGHT_INCREASE_RANGE_TOTAL = "TOOLTIP_State_NightIncreaseRangeTotal";// TO FORMAT : Character Name + accroissement
	public const string __LOC_TOOLTIP_STATE_NIGHT_INCREASE_RANGE_DEFAULT = "TOOLTIP_State_NightIncreaseRangeDefault"; // TO FORMAT : accroissement,,,
	public const string __LOC_TOOLTIP_STATE_NIGHT_INCREASE_RANGE_WEATHER = "TOOLTIP_State_NightIncreaseRangeWeather";// TO FORMAT : Multipliers nommés, accroissement ,,,
	public const string __LOC_TOOLTIP_STATE_NIGHT_INCREASE_RANGE_TRAITS = "TOOLTIP_State_NightIncreaseRangeTraits"; // TO FORMAT : traits name, nombre total, accroissement
	public const string __LOC_TOOLTIP_TRAIT = "TOOLTIP_Trait";
	public const string __LOC_TOOLTIP_TRAIT_STATE_DECREASE_EVERYNIGHT = "TOOLTIP_Trait_StateDecreaseEveryNight";	// TO FORMAT : StateName, DecreaseValue
	public const string __LOC_TOOLTIP_TRAIT_STATE_INCREASE_EVERYNIGHT = "TOOLTIP_Trait_StateIncreaseEveryNight";	// TO FORMAT : StateName, IncreaseValue
	public const string __LOC_TOOLTIP_TRAIT_STATE_INCREASE_QUICKER = "TOOLTIP_Trait_StateIncreaseQuicker";	// TO FORMAT : State Name
	public const string __LOC_TOOLTIP_TRAIT_STATE_INCREASE_SLOWER = "TOOLTIP_Trait_StateIncreaseSlower";	// TO FORMAT : State Name
	public const string __LOC_TOOLTIP_TRAIT_STATE_DECREASE_QUICKER = "TOOLTIP_Trait_StateDecreaseQuicker"; // TO FORMAT : State Name
	public const string __LOC_TOOLTIP_TRAIT_STATE_DECREASE_SLOWER = "TOOLTIP_Trait_StateDecreaseSlower";	// TO FORMAT : State Name
	public const string __LOC_TOOLTIP_TRAIT_XP_MULT_UP_SKILLCAT = "TOOLTIP_Trait_XpMultUp_SkillCat"; // TO FORMAT : SkillCategory, value
	public const string __LOC_TOOLTIP_TRAIT_XP_MULT_DOWN_SKILLCAT = "TOOLTIP_Trait_XpMultDown_SkillCat"; // TO FORMAT : SkillCategory, value
	public const string __LOC_TOOLTIP_TRAIT_XP_MULT_UP_SKILL = "TOOLTIP_Trait_XpMultUp_Skill"; // TO FORMAT : Skill, value
	public const string __LOC_TOOLTIP_TRAIT_XP_MULT_DOWN_SKILL = "TOOLTIP_Trait_XpMultDown_Skill"; // TO FORMAT : Skill, value
	public const string __LOC_TOOLTIP_TRAIT_XP_MULT_UP_CHAR_LVL = "TOOLTIP_Trait_XpMultUp_CharLevel"; // TO FORMAT : character lvl, value
	public const string __LOC_TOOLTIP_TRAIT_XP_MULT_DOWN_CHAR_LVL = "TOOLTIP_Trait_XpMultDown_CharLevel"; // TO FORMAT : character lvl, value
	public const string __LOC_TOOLTIP_TRAIT_XP_MULT_UP_TRAITS = "TOOLTIP_Trait_XpMultUp_Traits"; // TO FORMAT : traits names, value
	public const string __LOC_TOOLTIP_TRAIT_XP_MULT_DOWN_TRAITS = "TOOLTIP_Trait_XpMultDown_Traits"; // TO FORMAT : traits names, value
	public const string __LOC_TOOLTIP_TRAIT_OPINION_INCREASE_QUICKER = "TOOLTIP_Trait_OpinionIncreaseFaster";
	public const string __LOC_TOOLTIP_TRAIT_OPINION_INCREASE_SLOWER = "TOOLTIP_Trait_OpinionIncreaseSlower";
	public const string __LOC_TOOLTIP_TRAIT_OPINION_DECREASE_QUICKER = "TOOLTIP_Trait_OpinionDecreaseQuicker";
	public const string __LOC_TOOLTIP_TRAIT_OPINION_DECREASE_SLOWER = "TOOLTIP_Trait_OpinionDecreaseSlower";
	#endregion
	public const string __LOC_TOOLTIP_SKIP_TUTO = "TOOLTIP_Option_Skip_Tuto";
	public const string __LOC_TOOLTIP_CACTION_SENDTOCAMPENTITY_NO_SLOT = "TOOLTIP_CAction_SendToCampEntity_NoSlotAvailable";
	public const string __LOC_TOOLTIP_DATACONDITION_TITLE = "TOOLTIP_DataCondition_Title";
	public const string __LOC_TOOLTIP_DATACONDITION_DEFAULT_MET = "TOOLTIP_DataCondition_Default_Met";	// TO Format (par défaut Otherwise display le message de non valeur remplie)
	public const string __LOC_TOOLTIP_DATACONDITION_DEFAULT_NOTMET = "TOOLTIP_DataCondition_Default_NotMet";	// TO Format (par défaut Otherwise display le message de non valeur remplie)
	public const string __LOC_TOOLTIP_DATACONDITION_RESOURCES = "TOOLTIP_DataCondition_Resources";	// TO FORMAT Cout description //if tooltip description is null on fait rien
	public const string __LOC_TOOLTIP_DATACONDITION_FIREINTENSITY = "TOOLTIP_DataCondition_FireIntensity";	// TO FORMAT Cout description //if tooltip description is null on fait rien
	public const string __LOC_TOOLTIP_DATACONDITION_AVAILABLESLOT = "TOOLTIP_DataCondition_AvailableSlot";
	public const string __LOC_TOOLTIP_REROLL = "RerollTooltip";
	#region Dynamic Log
	/// <summary>
	/// Bullet markers each end with one space: __BULLET_POINT_1 + "Item" gives "• Item".
	/// </summary>
	public const string __BULLET_POINT_1 = "• ";
	public const string __BULLET_POINT_2 = "◦ ";
	public const string __INDENT = "    ";
	/// <summary>
	/// __INDENT is four spaces, but this value has three spaces before its marker, so it is one
	/// character shorter than __INDENT + __BULLET_POINT_2.
	/// </summary>
	public const string __INDENTED_BULLET_POINT_2 = "   ◦ ";

	public const string __LOC_LOG_SKILL_OFFSET = "LOG_SkillOffset"; // TOA_SKILL
	public const string __LOC_LOG_SKILLCHECK = "LOG_SkillCheck";	// CorrespndingStat
	public const string __LOC_LOG_GROUP_SKILLCHECK = "LOG_GroupSkillCheck";	// CorrespndingStat
	public const string __LOC_LOG_LEVELUP = "LOG_LevelUp";
	public const string __LOC_LOG_CONTAMINATION = "LOG_Contamination";
	public const string __LOC_LOG_STATE_OFFSET = "LOG_StateOffset";
	public const string __LOC_LOG_OPINION_OFFSET = "LOG_OpinionOffset";
	public const string __LOC_LOG_FIRE_INTENSITY_INCREASED = "LOG_FireIntensityIncreased";
	public const string __LOC_LOG_FIRE_INTENSITY_DECREASED = "LOG_FireIntensityDecreased";
	public const string __LOC_LOG_FIRE_INTENSITY = "LOG_FireIntensity";
	public const string __LOC_LOG_FIRE_DIED = "LOG_FireDied";
	public const string __LOC_LOG_WATER_SUPPLIES_OFFSET = "LOG_WaterSuppliesOffset";
	public const string __LOC_LOG_NO_MORE_WATER = "LOG_NoMoreWater";
	public const string __LOC_LOG_A_NIGHT_WITHOUT_FIRE = "LOG_ANightWithoutFire";
	public const string __LOC_LOG_TRAIT_UNLOCKED = "LOG_TraitUnlocked";
	public const string __LOC_LOG_FOOD_DETERIORATION_TITLE = "LOG_FoodDeteriorationTitle";
	public const string __LOC_LOG_FOOD_DETERIORATION_CONTENT = "LOG_FoodDeteriorationContent";
	public const string __LOC_LOG_DRUNK = "LOG_Drunk";
	#endregion
	#region Character Skills
	/// <summary>
	/// __SKILLCATEGORY_NAME_PREFIX + __SKILLCATEGORY_PHYSICAL gives "SkillCategory_Physical", and
	/// __SKILLCATEGORY_ICON_PREFIX + the same id gives "UI_CharacterSheet_Physical"; the four
	/// category ids below can follow either prefix.
	/// </summary>
	public const string __SKILLCATEGORY_NAME_PREFIX = "SkillCategory_";
	public const string __SKILLCATEGORY_ICON_PREFIX = "UI_CharacterSheet_";
	public const string __SKILLCATEGORY_PHYSICAL = "Physical";
	public const string __SKILLCATEGORY_MENTAL = "Mental";
	public const string __SKILLCATEGORY_CONCENTRATION = "Concentration";
	public const string __SKILLCATEGORY_ENDURANCE = "Endurance";

	public const string __LOC_TOOLTIP_SKILLCATEGORY_TITLE = "TOOLTIP_SkillCategory_Title";
	public const string __LOC_TOOLTIP_SKILLCATEGORY_EFFECT_TOTAL = "TOOLTIP_SkillCategory_EffectTotal"; // Format : difficulty pour chaque skill test
	public const string __LOC_TOOLTIP_SKILLCATEGORY_EFFECT_STATE = "TOOLTIP_SkillCategory_EffectState"; // Format : difficulty par state, eg etat, difficulty
	public const string __LOC_TOOLTIP_SKILLCATEGORY_XP_GAIN_MULTIPLIER = "TOOLTIP_SkillCategory_XPGainMultiplier"; // Format : gain d'xp dans la category

	/// <summary>
	/// __SKILL_NAME_PREFIX + __SKILL_ID_CRAFTING gives "Skill_Name_Crafting".
	/// </summary>
	public const string __SKILL_NAME_PREFIX = "Skill_Name_";
	public const string __SKILL_ID_STRENGTH = "Strength";
	public const string __SKILL_ID_AGILITY = "Agility";
	public const string __SKILL_ID_CONSTITUTION = "Constitution";
	public const string __SKILL_ID_STEALTH = "Stealth";
	public const string __SKILL_ID_INTELLIGENCE = "Intelligence";
	public const string __SKILL_ID_COURAGE = "Courage";
	public const string __SKILL_ID_CHARISMA = "Charisma";
	public const string __SKILL_ID_WISDOM = "Wisdom";
	public const string __SKILL_ID_MEDECINE = "Medecine";
	public const string __SKILL_ID_CRAFTING = "Crafting";
	public const string __SKILL_ID_COOKING = "Cooking";
	public const string __SKILL_ID_FISHING = "Fishing";
	public const string __SKILL_ID_HUNTING = "Hunting";
	/// <summary>
	/// This id contains a space, so any key built from it does too: "Skill_Name_Beast Handling".
	/// </summary>
	public const string __SKILL_ID_BEAST_HANDLING = "Beast Handling";
	public const string __SKILL_ID_EXPLORATION = "Exploration";
	public const string __SKILL_ID_SCAVENGING = "Scavenging";
	public const string __SKILL_ID_GARDENING = "Gardening";
	public const string __SKILL_ID_HARVESTING = "Harvesting";
	public const string __SKILL_ID_FORESTRY = "Forestry";
	public const string __SKILL_ID_MINING = "Mining";
	public const string __SKILL_ID_DISCUSSION = "Discussion";
	public const string __SKILL_ID_FIGHTING = "Fighting";
	public const string __SKILL_ID_KNOWLEDGE = "Knowledge";
	#endregion
	#region Character States
	/// <summary>
	/// __CHARACTER_STATE_NAME_PREFIX + __CHARACTER_STATE_ID_HUNGER gives "State_Name_Hunger";
	/// __CHARACTER_STATE_DEATH_PREFIX + the same id gives "State_Kill_Desc_Hunger".
	/// </summary>
	public const string __CHARACTER_STATE_NAME_PREFIX = "State_Name_";
	public const string __CHARACTER_STATE_DEATH_PREFIX = "State_Kill_Desc_";
	/// <summary>
	/// Two placeholders with no separator between them: "A" and "Hunger" give
	/// "DeathCauseAHunger_Desc".
	/// </summary>
	public const string __CHARACTER_STATE_DEATH = "DeathCause{0}{1}_Desc";  // Char, state + Check if null
	public const string __CHARACTER_STATE_ID_HUNGER = "Hunger";
	public const string __CHARACTER_STATE_ID_FATIGUE = "Fatigue";
	public const string __CHARACTER_STATE_ID_SICKNESS = "Sickness";
	public const string __CHARACTER_STATE_ID_INJURY = "Injury";
	public const string __CHARACTER_STATE_ID_DEPRESSION = "Depression";
	#endregion
	#region Traits
	/// <summary>
	/// __TRAIT_NAME_PREFIX + "X" gives "Trait_Name_X"; the type icon prefix gives "UI_Traits_X" for
	/// the same id.
	/// </summary>
	public const string __TRAIT_NAME_PREFIX = "Trait_Name_";
	public const string __TRAIT_TYPEICON_PREFIX = "UI_Traits_";

	public const string __LOC_TOOLTIP_TRAIT_TITLE = "TOOLTIP_Trait_Title";
	public const string __LOC_TOOLTIP_TRAIT_SKILL_MODIFIER_TITLE = "TOOLTIP_Trait_SkillModifier_Title";
	public const string __LOC_TOOLTIP_TRAIT_SKILL_MODIFIER = "TOOLTIP_Trait_SkillModifier";	// Format : affected Skill name, modifier value
	public const string __LOC_TOOLTIP_TRAIT_XPGAIN_TITLE = "TOOLTIP_Trait_XPGain_Title";
	public const string __LOC_TOOLTIP_TRAIT_GLOBAL_XPGAIN_MULTIPLIER = "TOOLTIP_Trait_GlobalXPGainMultiplier"; // Format : modifier value
	public const string __LOC_TOOLTIP_TRAIT_XPGAIN_MULTIPLIER = "TOOLTIP_Trait_XPGainMultiplier";	// Format : affected Skill name, modifier value
	public const string __LOC_TOOLTIP_TRAIT_SKILLCATEGORY_XPGAIN_MULTIPLIER = "TOOLTIP_Trait_SkillCategoryXPGainMultiplier"; // Format : affected Skill category name, modifier value
	public const string __LOC_TOOLTIP_TRAIT_STATE_TITLE = "TOOLTIP_Trait_State_Title";
	public const string __LOC_TOOLTIP_TRAIT_STATEGAIN_MULTIPLIER = "TOOLTIP_Trait_StateGainMultiplier";	// Format : affected state name, modifier value
	public const string __LOC_TOOLTIP_TRAIT_STATELOSS_MULTIPLIER = "TOOLTIP_Trait_StateLossMultiplier"; // Format : affected state name, modifier value
	public const string __LOC_TOOLTIP_TRAIT_STATE_NIGHTOFFSET = "TOOLTIP_Trait_StateNightOffset";	// Format : affected state name, modifier value
	public const string __LOC_TOOLTIP_TRAIT_OPINION_TITLE = "TOOLTIP_Trait_Opinion_Title";
	public const string __LOC_TOOLTIP_TRAIT_OPINIONGAIN_MULTIPLIER = "TOOLTIP_Trait_OpinionGainMultiplier"; // Format : modifier value
	public const string __LOC_TOOLTIP_TRAIT_OPINIONLOSS_MULTIPLIER = "TOOLTIP_Trait_OpinionLossMultiplier";	// Format : modifier value
	public const string __LOC_TOOLTIP_TRAIT_BATTLE_TITLE = "TOOLTIP_Trait_Battle_Title";
	public const string __LOC_TOOLTIP_TRAIT_CHAIN_ENDED = "TOOLTIP_Trait_Chain_Ended";
	public const string __LOC_TOOLTIP_TRAIT_CHAIN_DAYFINISHED = "TOOLTIP_Trait_Chain_DayFinished";
	public const string __LOC_TOOLTIP_TRAIT_DEHYDRATION = "TOOLTIP_Trait_Dehydration";
	public const string __LOC_TOOLTIP_TRAIT_HEALPROBABILITY = "TOOLTIP_Trait_HealProbability";
	#endregion
	#region Entities
	/// <summary>
	/// __ENTITY_NAME_PREFIX + "Forge" gives "Entity_Name_Forge". __ENTITY_CHARACTER_PREFIX has no
	/// underscore, so __ENTITY_PREFIX + __ENTITY_CHARACTER_PREFIX gives "Entity_Character".
	/// </summary>
	public const string __ENTITY_NAME_PREFIX = "Entity_Name_";
	public const string __ENTITY_PREFIX = "Entity_";
	public const string __ENTITY_CHARACTER_PREFIX = "Character";
	public const string __LOC_CHARACTER_BIO_PREFIX = "CharacterBio_";
	public const string __LOC_CHARACTER_TITLE_PREFIX = "CharacterTitle_";
	/// <summary>
	/// These three both start and end with an underscore, so text placed on either side gets its
	/// separators from the constant: "Forge" + __ENTITY_CACTION_NAME_PREFIX + "X" gives
	/// "Forge_CAction_Name_X".
	/// </summary>
	public const string __ENTITY_CACTION_NAME_PREFIX = "_CAction_Name_";
	public const string __ENTITY_CACTION_DESC_PREFIX = "_CAction_Desc_";
	public const string __ENTITY_CACTION_TOOLTIP_PREFIX = "_CAction_Tooltip_";

	/// <summary>
	/// A slash-separated path, not a key prefix; it has no trailing slash, so a sub-path needs its
	/// own separator when joined to it.
	/// </summary>
	public const string __ENTITY_CACTION_DIALOGUE_PATH = "VALIDATED/RoomEntities";

	// Characters
	/// <summary>
	/// Override du nom du speaker quand il est affiché en tant que choix 'personnage' choix du dialogue
	/// Format : Character Name
	/// </summary>
	public const string __DIALOGUE_SPEAKERNAMEOVERRIDE_TO_FORMAT = "Dialogue_SpeakerNameOverride_{0}";	// Character name
	/// <summary>
	/// Character ids; each value is the text used in keys, and __ENTITY_CHARACTER_ID_TOMOE holds
	/// "LadyTomoe", so keys built from it carry that longer form.
	/// </summary>
	public const string __ENTITY_CHARACTER_ID_ANGELICO = "Angelico";
	public const string __ENTITY_CHARACTER_ID_BLODEUWEDD = "Blodeuwedd";
	public const string __ENTITY_CHARACTER_ID_CISSE = "Cisse";
	public const string __ENTITY_CHARACTER_ID_EIRIK = "Eirik";
	public const string __ENTITY_CHARACTER_ID_EUSTACHE = "Eustache";
	public const string __ENTITY_CHARACTER_ID_GUDRUN = "Gudrun";
	public const string __ENTITY_CHARACTER_ID_KARI = "Kari";
	public const string __ENTITY_CHARACTER_ID_KNUT = "Knut";
	public const string __ENTITY_CHARACTER_ID_MOIRA = "Moira";
	public const string __ENTITY_CHARACTER_ID_PARVANEH = "Parvaneh";
	public const string __ENTITY_CHARACTER_ID_SHANAW = "Shanaw";
	public const string __ENTITY_CHARACTER_ID_SOLVEIG = "Solveig";
	public const string __ENTITY_CHARACTER_ID_YAGHOUB = "Yaghoub";
	public const string __ENTITY_CHARACTER_ID_TOMOE = "LadyTomoe";

	/// <summary>
	/// Built from the 14 id constants above, in their declaration order. readonly fixes only the
	/// reference: Add, Remove or Sort on this list still work and change it for every reader while
	/// the type stays loaded.
	/// </summary>
	public readonly static List<string> __ENTITY_ALLCHARACTERS_IDS = new List<string>
	{
		__ENTITY_CHARACTER_ID_ANGELICO,
		__ENTITY_CHARACTER_ID_BLODEUWEDD,
		__ENTITY_CHARACTER_ID_CISSE,
		__ENTITY_CHARACTER_ID_EIRIK,
		__ENTITY_CHARACTER_ID_EUSTACHE,
		__ENTITY_CHARACTER_ID_GUDRUN,
		__ENTITY_CHARACTER_ID_KARI,
		__ENTITY_CHARACTER_ID_KNUT,
		__ENTITY_CHARACTER_ID_MOIRA,
		__ENTITY_CHARACTER_ID_PARVANEH,
		__ENTITY_CHARACTER_ID_SHANAW,
		__ENTITY_CHARACTER_ID_SOLVEIG,
		__ENTITY_CHARACTER_ID_YAGHOUB,
		__ENTITY_CHARACTER_ID_TOMOE
	};

	// Death causes
	public const string __DEATHCAUSE_KICKED = "Kicked";
	public const string __DEATHCAUSE_MURDERED = "Murdered";
	public const string __DEATHCAUSE_EIRIKASSASSINATED = "EirikAssassinated";
	#endregion
	#region Camp Entities
	/// <summary>
	/// "CampEntity_Action_Name_" + "Forge" gives "CampEntity_Action_Name_Forge"; the efficiency and
	/// estimated-result prefixes build their keys the same way.
	/// </summary>
	public const string __ENTITY_CAMP_ACTION_PREFIX = "CampEntity_Action_Name_";	// CAMPENTITY NAME + TOA_CAMPENTITYTYPE
	public const string __ENTITY_CAMP_ACTION_EFFICIENCY_PREFIX = "CampEntity_Action_Efficiency_";	// CAMPENTITY NAME + TOA_CAMPENTITYTYPE
	public const string __ENTITY_CAMP_ACTION_CUSTOM_ESTIMATED_RESULT_PREFIX = "CampEntity_Action_EstimatedResult_"; // CAMPENTITY NAME + TOA_CAMPENTITYTYPE;  // Ne doit exister que pour les effetcs *sauf wreck (ajout de materiaux) si besoin et cooking on donne le simulated result direct *
	#region CampEntities_Ids
	public const string __ENTITY_CAMP_MEDICALTENT = "MedicalTent";
	/// <summary>
	/// Built by const concatenation at compile time, so the value is "MedicalTent_Medic", and it
	/// follows any change to __ENTITY_CAMP_MEDICALTENT.
	/// </summary>
	public const string __ENTITY_CAMP_MEDICALTENT_MEDIC = __ENTITY_CAMP_MEDICALTENT + "_Medic";
	public const string __ENTITY_CAMP_RESTAREA = "RestArea";
	public const string __ENTITY_CAMP_SHIPWRECK = "ShipWreck";
	public const string __ENTITY_CAMP_WORKSHOP = "Workshop";
	public const string __ENTITY_CAMP_FORGE = "Forge";
	public const string __ENTITY_CAMP_TAVERN = "Tavern";
	public const string __ENTITY_CAMP_WATERSUPPLIES = "WaterSupplies";
	public const string __ENTITY_CAMP_SHELTER = "Shelter";
	public const string __ENTITY_CAMP_COOKINGPOT = "CookingPot";
	public const string __ENTITY_CAMP_MEATDRYER = "MeatDryer";
	public const string __ENTITY_CAMP_FRUITSHARVESTING = "FruitsHarvesting";
	public const string __ENTITY_CAMP_HERBALIST = "Herbalist";
	public const string __ENTITY_CAMP_CROPS = "Crops";
	public const string __ENTITY_CAMP_PENS = "Pens";
	public const string __ENTITY_CAMP_FISHING = "Fishing";
	public const string __ENTITY_CAMP_HUNTING = "Hunting";
	public const string __ENTITY_CAMP_EXPLORATION = "Exploration";
	public const string __ENTITY_CAMP_QUARRY = "Quarry";
	public const string __ENTITY_CAMP_SAWMILL = "Sawmill";
	/// <summary>
	/// The field and its value differ: this id is "NightFireCamp".
	/// </summary>
	public const string __ENTITY_CAMP_FIRECAMP = "NightFireCamp";
	#endregion
	// Dog
	public const string __ENTITY_CAMP_DOG = "Dog";
	/// <summary>
	/// A second set of requirement colors next to __REQUIREMENT_GOOD and __REQUIREMENT_BAD; the
	/// _WHITEBG variant is black where the plain OK color is white.
	/// </summary>
	public readonly static Color __REQUIRMENT_OK = Color.white;
	public readonly static Color __REQUIRMENT_OK_WHITEBG = Color.black;
	/// <summary>
	/// Color components are floats from 0 to 1. Here red and alpha are 1 and green equals blue,
	/// which gives an opaque red that is less saturated than Color.red.
	/// </summary>
	public readonly static Color __REQUIRMENT_NOTOK = new Color(1.0f, 0.18431373f, 0.18431373f, 1.0f);

	// CampEntity Attrition
	// Format : characterName, restingStateLoss
	public const string __LOC_ENTITY_ATTRITION_OVERNIGHTCHANGE = "CampEntityAttrition_OvernightChange";
	// Format : characterName, loss of state, other loss of state
	public const string __LOC_ENTITY_ATTRITION_USECHANGE = "CampEntityAttrition_UseChange";
	// Format : OtherStateImpacted, change
	public const string __LOC_ENTITY_ATTRITION_STATEEFFECT = "CampEntityAttrition_StateEffectChange";

	#region DataUI Effects
	/// <summary>
	/// List id prefixes. __DATAUIE_LIST_DIALOGUE_PREFIX has the same value, "DIALOGUE_", as
	/// __GAMEFLAGS_DIALOGUE_PREFIX and __DATACONDITION_LIST_DIALOGUECHOICE_PREFIX, so the same id
	/// placed after any of them gives the same string.
	/// </summary>
	public const string __DATAUIE_LIST_CAMP_PREFIX = "CAMP_";
	public const string __DATAUIE_LIST_ITEM_PREFIX = "ITEM_";
	public const string __DATAUIE_LIST_DIALOGUE_PREFIX = "DIALOGUE_";
	public const string __DATAUIE_LIST_ENTITY_PREFIX = "ENTITY_";
	public const string __DATAUIE_LIST_QUICKSTART = "QuickstartEffects";
	public const string __DATAUIE_LIST_NEWGAME_STORY = "NewGameEffects_Story";
	public const string __DATAUIE_LIST_NEWGAME_ENDLESS = "NewGameEffects_Endless";

	/// <summary>
	/// Target selector values; "All" is also the value of __ITEM_TAG_ALL, so the two compare equal
	/// as strings.
	/// </summary>
	public const string __DATAUIE_TARGETS_ALL = "All";
	public const string __DATAUIE_TARGET_CURRENT_ACTOR = "CurrentActor";

	public const string __DATAUIE_EFFECT_ID_FIREINTENSITY = "FireIntensity";
	#endregion
	#region DataCondition
	public const string __DATACONDITION_LIST_CACTION_PREFIX = "CACTION_";   // Is appended with other data depending on prefix
	public const string __DATACONDITION_LIST_DIALOGUECHOICE_PREFIX = "DIALOGUE_";   // Is appended with other data depending on prefix
	#endregion
	#endregion
	
	#region Weather
	/// <summary>
	/// Two icon prefixes: "X" gives "UI_Weather_X" or "UI_Weather_Small_X". The small prefix begins
	/// with the plain one, so StartsWith(__WEATHER_ICON_PREFIX) is also true for small icon names.
	/// </summary>
	public const string __WEATHER_ICON_PREFIX = "UI_Weather_";
	public const string __WEATHER_ICON_SMALL_PREFIX = "UI_Weather_Small_";
	public const string __WEATHER_PORTRAIT_PREFIX = "UI_WeatherPopUp_Portrait_";
	public const string __WEATHER_DISEASE_EFFECTLIST_ID_PREFIX = "Weather_Night_Disease_";
	public const string __LOC_WEATHER_TOOLTIP_PREFIX = "Weather_Tooltip_";

	public const string __LOC_WEATHER_POPUP_FATIGUE_GAINS = "WeatherPopup_FatigueGains";
	public const string __LOC_WEATHER_POPUP_DEPRESSION_GAINS = "WeatherPopup_DepressionGains";
	public const string __LOC_WEATHER_POPUP_WATER_GAINS = "WeatherPopup_WaterGains";

	public const string __LOC_WEATHER_POPUP_FATIGUE_INCREASE = "WeatherPopup_FatigueIncrease";
	public const string __LOC_WEATHER_POPUP_DEPRESSION_INCREASE = "WeatherPopup_DepressionIncrease";
	public const string __LOC_WEATHER_POPUP_FIRE_DECREASE = "WeatherPopup_FireDecrease";

	public const string __LOC_WEATHER_POPUP_GARDEN_EFFECTS = "WeatherPopup_GardenEffects";
	public const string __LOC_WEATHER_POPUP_CONDITION_EFFECTS = "WeatherPopup_ConditionEffects";
	public const string __LOC_WEATHER_POPUP_DRYER_EFFECTS = "WeatherPopup_DryerEffects";
	#endregion
	#region Quests
	/// <summary>
	/// The value is "Quest_", which is also the start of __LOC_QUEST_DESCRIPTION_PREFIX, so
	/// __QUEST_DESC_PREFIX + "Desc_X" and __LOC_QUEST_DESCRIPTION_PREFIX + "X" are the same string.
	/// </summary>
	public const string __QUEST_DESC_PREFIX = "Quest_";
	#endregion
	#region Items
	/// <summary>
	/// Five item key prefixes that share "Item_": "X" gives "Item_Name_X", "Item_Desc_X" and so on,
	/// and __LOC_ITEM_TAG_PREFIX + __ITEM_TAG_FOOD gives "Item_Tag_Food".
	/// </summary>
	public const string __LOC_ITEM_NAME_PREFIX = "Item_Name_";
	public const string __LOC_ITEM_DESC_PREFIX = "Item_Desc_";
	public const string __LOC_ITEM_EFFECTS_PREFIX = "Item_Effects_";
	public const string __LOC_ITEM_TYPE_PREFIX = "Item_Type_";
	public const string __LOC_ITEM_TAG_PREFIX = "Item_Tag_";

	/// <summary>
	/// __ITEM_TAG_SKILLS below holds the singular "Skill", and keys built from it use that text.
	/// </summary>
	public const string __ITEM_TAG_ALL = "All";
	public const string __ITEM_TAG_MATERIAL = "Material";
	public const string __ITEM_TAG_FOOD = "Food";
	public const string __ITEM_TAG_QUEST = "Quest";
	public const string __ITEM_TAG_HEALING = "Healing";
	public const string __ITEM_TAG_SKILLS = "Skill";
	public const string __ITEM_TAG_FIGHT = "Fight";

	// Items names
	public const string __ITEM_ID_RAW_MEAT = "Raw Meat"; // in L_Ressources, simulates item
	/// <summary>
	/// Item ids can contain spaces, as in "Raw Fish" and "Fresh Fruits", and any key built from
	/// them keeps the space.
	/// </summary>
	public const string __ITEM_ID_RAW_FISH = "Raw Fish";	// in L_Ressources, simulates item
	public const string __ITEM_ID_FRESH_FRUIT = "Fresh Fruits";
	#endregion
	#region Crafting
	/// <summary>
	/// "Craftable_Name_" + "X" gives "Craftable_Name_X"; the description and effects prefixes work
	/// the same way.
	/// </summary>
	public const string __CRAFTABLE_ELEM_NAME_PREFIX = "Craftable_Name_";
	public const string __CRAFTABLE_ELEM_DESC_PREFIX = "Craftable_Desc_";
	public const string __CRAFTABLE_ELEM_EFFECTSDESC_PREFIX = "Craftable_EffectsDesc_";
	public const string __CRAFTABLE_ELEM_LOCKED_TOOLTIP = "Craftable_LockedTooltip";
	/// <summary>
	/// Although "ToFormat" appears in its text, this key has no {n}, so string.Format leaves the
	/// key itself unchanged.
	/// </summary>
	public const string __CRAFTING_TIER_TOOLTIP_TO_FORMAT = "Crafting_Tier_Tooltip_ToFormat";


	/// <summary>
	/// "X" gives "Forge_Category_Name_X"; __SPRITENAME_FORGE_CATEGORY also takes a category name,
	/// in its case to build a sprite name.
	/// </summary>
	public const string __LOC_FORGE_CATEGORY = "Forge_Category_Name_{0}";
	#endregion
	#region Interface
	/// <summary>
	/// A step number fills the placeholder: 2 gives "DryerSlotTooltip_2", and the hunting trap
	/// template gives "HuntingTrapTooltip_2".
	/// </summary>
	public const string __LOC_TOOLTIP_DRYERSLOT__TO_FORMAT = "DryerSlotTooltip_{0}";  // format step
	public const string __LOC_TOOLTIP_HUNTINGTRAPSLOT__TO_FORMAT = "HuntingTrapTooltip_{0}"; // format step
	#endregion
	#region Gameplay CampEntities
	public const string __LOC_GARDEN_POPUP_PARCEL_GROWTH = "GardenPopup_Parcel_Growth";     // Progression globale de la parcelle (Irriguée ou non)
	public const string __LOC_GARDEN_POPUP_PARCEL_HUMIDITY = "GardenPopup_Parcel_Humidity";     // Humidité de base de la parcelle
	public const string __LOC_GARDEN_POPUP_PARCEL_PLOWING = "GardenPopup_Parcel_Plowing";    // Si la parcelle est labourée
	public const string __LOC_GARDEN_POPUP_PARCEL_TITLE = "GardenPopup_Parcel_Title";
	public const string __LOC_GARDEN_POPUP_PARCEL_HUMIDIFY_INFO = "GardenPopup_Parcel_HumidifyInfo";
	public const string __LOC_GARDEN_POPUP_PARCEL_STATE_PLOWING = "GardenPopup_Parcel_State_Plowing";
	public const string __LOC_GARDEN_POPUP_PARCEL_STATE_PLOWED = "GardenPopup_Parcel_State_Plowed";
	public const string __LOC_GARDEN_POPUP_TOOLTIP_GROWTH = "GardenPopup_Parcel_Tooltip_Growth";   // (formatter avec la progression de la parcelle)
	public const string __LOC_GARDEN_POPUP_TOOLTIP_GROWTH_HUMIDITY_MALUS = "GardenPopup_Parcel_Tooltip_Growth_HumidityMalus"; // (formatter avec la valeur du malus d'hydratation)
	public const string __LOC_GARDEN_POPUP_TOOLTIP_HUMIDITY = "GardenPopup_Parcel_Tooltip_Humidity"; // (Formatter avec la valeur d'humidité)
	public const string __LOC_GARDEN_POPUP_TOOLTIP_PLOWING = "GardenPopup_Parcel_Tooltip_Plowing";
	public const string __LOC_GARDEN_SEED_TOOLTIP = "GardenSeed_Tooltip";    // Avec juste le nom de la plante(plante et final genitif dans une token string)
	public const string __LOC_GARDEN_SEED_PLANT_NAME_PREFIX = "GardenSeed_PlantName_";

	public const string __LOC_PENS_POPUP_PEN_TITLE = "PensPopup_Pen_Title";  // 0 : indice de l'enclos 
	public const string __LOC_PENS_POPUP_PEN_HEALTH = "PensPopup_Pen_Health"; // 0 : nb de moutons vivants dans l'enclos
	public const string __LOC_PENS_POPUP_PEN_MILK = "PensPopup_Pen_Milk"; // 0 : quantité courante de lait
	public const string __LOC_PENS_POPUP_PEN_WOOL = "PensPopup_Pen_Wool"; // 0 : quantité courante de laine
	public const string __LOC_PENS_POPUP_PEN_EMPTY = "PensPopup_Pen_Empty"; // L'enclos n'a aucun mouton dedans 
	public const string __LOC_PENS_POPUP_PEN_AGE_PREFIX = "PensPopup_Pen_Sheep_";   // Pour afficher le status du mouton dans l'enclos | 0 : indice du mouton
	public const string __LOC_PENS_POPUP_TOOLTIP_HEALTH_NIGHT_EVOLUTION = "PensPopup_Pen_Tooltip_Health"; // 0 : nb de moutons vivants restants dans l'enlcos,  1 : nb de moutons perdus pendant la nuit,      2 : nb de moutons survivants mais malades,      3 : évolution de la nourriture dans le stock du camp,          4 : nb de moutons en bonne santé dans le stock
	public const string __LOC_PENS_POPUP_TOOLTIP_NIGHT_EVOLUTION = "PensPopup_Pen_Tooltip_NightEvolution";
	public const string __LOC_PENS_POPUP_TOOLTIP_SHEAR_THRESHOLD = "PensPopup_Pen_Tooltip_ShearThreshold";    // 0 : % de laine actuelle sur la laine requise
	public const string __LOC_PENS_POPUP_TOOLTIP_MILK_THRESHOLD = "PensPopup_Pen_Tooltip_MilkThreshold"; // 0 : % de lait actuelle sur le lait requis
	public const string __LOC_PENS_POPUP_TOOLTIP_NOTIFICATION_DEATH = "PensPopup_Pen_Tooltip_Notification_SheepDied";
	public const string __LOC_PENS_POPUP_TOOLTIP_NOTIFICATION_BIRTH = "PensPopup_Pen_Tooltip_Notification_SheepBorn_1.2";
	public const string __LOC_PENS_POPUP_TOOLTIP_FOOD_STOCK = "PensPopup_Tooltip_FoodStock";
	public const string __LOC_PENS_POPUP_BREEDING_TOOLTIP_BASE = "PensPopup_Breeding_Tooltip_Base";
	public const string __LOC_PENS_POPUP_BREEDING_TOOLTIP_NEEDPEN = "PensPopup_Breeding_Tooltip_NeedPen";
	public const string __LOC_PENS_POPUP_BREEDING_TOOLTIP_NEEDSHEEPS = "PensPopup_Breeding_Tooltip_NeedSheeps";
	public const string __LOC_PENS_POPUP_BREEDING_TOOLTIP_CHANCESNOADULT = "PensPopup_Breeding_Tooltip_ChancesNoAdult";
	public const string __LOC_PENS_POPUP_BREEDING_TOOLTIP_CHANCESSINGLEADULT = "PensPopup_Breeding_Tooltip_ChancesSingleAdult";
	public const string __LOC_PENS_POPUP_BREEDING_TOOLTIP_CHANCESMANYADULTS = "PensPopup_Breeding_Tooltip_ChancesManyAdults";
	#endregion
	#region Tutorial
	/// <summary>
	/// Three prefixes for one tutorial id: "X" gives "Tuto_Title_X", "Tuto_Desc_X" and
	/// "Tuto_Important_X".
	/// </summary>
	public const string __TUTO_TITLE_PREFIX = "Tuto_Title_";
	public const string __TUTO_DESC_PREFIX = "Tuto_Desc_";
	public const string __TUTO_IMPORTANT_PREFIX = "Tuto_Important_";
	#endregion
	#region Battle
	/// <summary>
	/// Folder paths ending with a slash, so a prefab name is appended directly:
	/// __BATTLE_CHARACTER_PC_RESOURCE_PATH + "X" gives "Prefabs/Battle/Characters/PC/X".
	/// </summary>
	public const string __BATTLE_CHARACTER_PC_RESOURCE_PATH = "Prefabs/Battle/Characters/PC/";
	public const string __BATTLE_CHARACTER_NPC_RESOURCE_PATH = "Prefabs/Battle/Characters/NPC/";
	/// <summary>
	/// "X" formatted into this template gives "BattleCharacter_Name_X", while the title prefix +
	/// "X" gives "BattleCharacter_Title_X".
	/// </summary>
	public const string __BATTLE_CHARACTER_NAME__TO_FORMAT = "BattleCharacter_Name_{0}";
	public const string __LOC_BATTLE_CHARACTER_TITLE_PREFIX = "BattleCharacter_Title_";

	public const string __BATTLECLASS_ICON_SPRITENAME_PREFIX = "UI_Combat_ClassSymbols_";
	public const string __LOC_BATTLECLASS_DESCRIPTION_PREFIX = "BattleClass_Description_";

	public const string __BATTLEPASSIVE_ICON_SPRITENAME_PREFIX = "UI_Combat_PassiveSymbols_";
	public const string __LOC_BATTLEPASSIVE_DESCRIPTION_PREFIX = "BattlePassive_Description_";
	public const string __BATTLE_NOT_CURRENT_CHARACTER_SIGN = "NotCurrentCharacterSign";
	public const string __LOC_BATTLESTAT_HIT = "BattleStat_Hit";
	public const string __LOC_BATTLESTAT_DMG = "BattleStat_Dmg";
	public const string __LOC_BATTLESTAT_CRIT = "BattleStat_Crit";
	/// <summary>
	/// "BattleStat_" is also the start of the stat keys above and of __LOC_BATTLESTAT_BUFF_PREFIX,
	/// so __LOC_BATTLESTAT_PREFIX + "Hit" equals __LOC_BATTLESTAT_HIT.
	/// </summary>
	public const string __LOC_BATTLESTAT_PREFIX = "BattleStat_";
	public const string __LOC_BATTLESTAT_BUFF_PREFIX = "BattleStat_Buff_";
	#region Strategies
	// BattleStrategyInfos
	public const string __BATTLE_STRAT_INFO_AP = "ap";
	/// <summary>
	/// Strategy information key names, all in lower camel case; a lookup by name matches only the
	/// exact spelling, including the plural forms "alliesCounts" and "charCounts".
	/// </summary>
	public const string __BATTLE_STRAT_INFO_HP = "hp";
	public const string __BATTLE_STRAT_INFO_ROW = "row";
	public const string __BATTLE_STRAT_INFO_PREFEREDROW = "preferedRow";
	public const string __BATTLE_STRAT_INFO_CORNERED = "cornered";
	public const string __BATTLE_STRAT_INFO_ALLIESCOUNT = "alliesCounts";
	public const string __BATTLE_STRAT_INFO_CHARCOUNT = "charCounts";
	public const string __BATTLE_STRAT_INFO_GUARDED = "guarded";
	public const string __BATTLE_STRAT_INFO_BUFFSCOUNT = "buffsCount";
	public const string __BATTLE_STRAT_INFO_DEBUFFSCOUNT = "debuffsCount";
	#endregion
	#region Skills
	public const string __BATTLE_SKILL_NAME__TO_FORMAT = "BattleSkill_Name_{0}";
	/// <summary>
	/// Two placeholders: "A" and "B" give "UI_Combat_Icons_A_Skill_B".
	/// </summary>
	public const string __BATTLE_SKILL_ICON_SPRITENAME__TO_FORMAT = "UI_Combat_Icons_{0}_Skill_{1}";

	public const string __LOC_BATTLESKILL_SOURCEROW_CONDITION_PREFIX = "BattleSkillSourceRowCondition_";
	public const string __LOC_BATTLESKILL_SOURCEROW_CONDITION_CANTBEUSED = "BattleSkillSourceRowCondition_CantBeUsed";

	public const string __LOC_BATTLESKILLTARGETING_TITLE = "BattleSkillTargeting";
	public const string __LOC_BATTLESKILLTARGETING_SELF = "BattleSkillTargeting_Self";
	/// <summary>
	/// Two placeholders: "A" and "B" give "BattleLaneTargeting_A_B".
	/// </summary>
	public const string __LOC_BATTLESKILLTARGETING_LANE_FORMAT = "BattleLaneTargeting_{0}_{1}"; // faction, lane
	public const string __LOC_BATTLESKILLTARGETING_EXCEPTSELF = "BattleSkillTargeting_ExceptSelf_Modifier";
	public const string __LOC_BATTLESKILLTARGETING_ROW_PREFIX = "BattleRowTargeting_";

	public const string __LOC_BATTLESKILLATTACK_TITLE = "BattleSkillAttack_Title";
	public const string __LOC_BATTLESKILLATTACK_INFO_FORMAT = "BattleSkillAttack_Info_Format"; //   Attack         2x / { HIT: DMG:  CRIT: } [BUFF/DEBUFF] infatui / [BUFFS/DEBUFFS] Attack Buff/Debuff


	public const string __LOC_BATTLESKILLEFFECT_TITLE = "BattleSkillEffect_Title";
	public const string __LOC_BATTLESKILLEFFECT_TARGETING_PREFIX = "BattleSkillEffectTargeting_";
	public const string __LOC_BATTLESKILLEFFECT_EMPTYAP_DESC = "BattleSkillEffect_EmptyAp";
	public const string __LOC_BATTLESKILLEFFECT_PURGE_DESC_PREFIX = "BattleSkillEffect_Purge_";
	public const string __LOC_BATTLESKILLEFFECT_GUARD_DESC = "BattleSkillEffect_Guard";
	public const string __LOC_BATTLESKILLEFFECT_SWAPROW_DESC = "BattleSkillEffect_SwapRow";
	public const string __LOC_BATTLESKILLEFFECT_MOVETOROW_DESC_PREFIX = "BattleSkillEffect_MoveToRow_";

	public const string __LOC_BUFF = "Buff";
	public const string __LOC_DEBUFF = "Debuff";
	public const string __LOC_BUFFS = "Buffs";
	public const string __LOC_DEBUFFS = "Debuffs";
	public const string __LOC_GUARD = "Guarded";
	#endregion
	#region Interface
	public const string __LOC_BATTLESTAT_TRAITS_MODIFIER = "BattleStat_Traits_Modifier";
	public const string __LOC_BATTLESTAT_EFFECTS_MODIFIER = "BattleStat_Effects_Modifier";
	public const string __LOC_BATTLESTAT_PERMANENTBUFF_TITLE = "BattleStat_PermanentBuff_Title";
	public const string __LOC_BATTLESTAT_PERMANENTDEBUFF_TITLE = "BattleStat_PermanentDebuff_Title";
	public const string __LOC_BATTLESTAT_PERMANENTBUFF_FORMAT = "BattleStat_PermanentBuff_Format";  // X turns / 1 use
	public const string __LOC_GUARD_TOOLTIP = "Guard_Tooltip";

	public const string __LOC_BATTLECHARACTERSCHOICEPOPUP_TITLE = "BattleCharactersChoicePopup_Title";

	// Battle End
	public const string __SPRITENAME_BATTLEENDPOPUP_PORTRAIT = "UI_Combat_Portrait_";	// suffix : bg_img / fg_img
	/// <summary>
	/// Joined with __VICTORY or __DEFEAT, these prefixes give keys such as
	/// "BattleEndPopup_Title_Victory" and "BattleEndPopup_Loot_Defeat".
	/// </summary>
	public const string __LOC_BATTLEENDPOPUP_TITLE_PREFIX = "BattleEndPopup_Title_";
	public const string __LOC_BATTLEENDPOPUP_LOOT_PREFIX = "BattleEndPopup_Loot_";
	public const string __VICTORY = "Victory";
	public const string __DEFEAT = "Defeat";

	public const string __LOC_BATTLEENDPOPUP_INJURY_DESCRIPTION = "BattleEndPopup_InjuryDescription";
	#endregion
	#endregion
	#region Gameplay Entities
	#region Dog
	public const string __LOC_DOG_NAME = "Dog_Name";
	/// <summary>
	/// Two placeholders written back to back with no separator: "A" and "B" give "Idle_AB", so any
	/// separator has to come from the arguments.
	/// </summary>
	public const string __DOG_ANIM_ID_TO_FORMAT = "Idle_{0}{1}";    // Affection Level (small / verySmall), face to the side
	public const string __LOC_DOG_ENERGY_TOOLTIP = "Dog_Energy_Tooltip";
	public const string __LOC_DOG_AFFECTION_TOOLTIP = "Dog_Affection_Tooltip";
	public const string __LOC_DOG_LOCKACTION_TOOLTIP = "DogPopup_LockActionBtn_Tooltip";
	// Actions
	public const string __LOC_DOG_ACTION_NAME_PREFIX = "DogAction_Name_";
	/// <summary>
	/// Dog action sprite prefixes: "X" gives "UI_DLC_01_Actions_X" and "DLC_01_Box_Icon_X".
	/// </summary>
	public const string __SPRITENAME_DOG_ACTION_BACKGROUND_PREFIX = "UI_DLC_01_Actions_";
	public const string __SPRITENAME_DOG_ACTION_ARH_ICON_PREFIX = "DLC_01_Box_Icon_";
	public const string __LOC_DOG_ACTIONTYPE_DESC_PREFIX = "DogActionType_Desc_";
	public const string __LOC_DOG_ACTION_LOCKED_TOOLTIP = "DogAction_Locked_Tooltip";
	public const string __LOC_DOG_ACTION_GIVE_TRAIT_CHARACTER_ABSENT = "DogAction_GiveTrait_CharacterAbsent";
	// Upgrades
	public const string __LOC_DOG_UPGRADE_NAME_PREFIX = "DogUpgrade_Name_";
	public const string __LOC_DOG_UPGRADE_DESC_PREFIX = "DogUpgrade_Desc_";
	public const string __LOC_LOCKED = "Locked";
	public const string __LOC_DOG_UPGRADE_NEED_PREVIOUS = "DogUpgrade_NeedPrevUpgrade";
	public const string __LOC_DOG_UPGRADE_NEED_AFFECTION = "DogUpgrade_NeedAffection";
	public const string __SPRITENAME_DOG_UPGRADE_ICON_PREFIX = "UI_DLC_01_Train_Icon_";
	#endregion
	#endregion
	#region Player Prefs
	/// <summary>
	/// Preference keys hold only the key text; the type of the stored value is chosen by whatever
	/// reads or writes it.
	/// </summary>
	public const string __PLAYER_PREF_LOAD_CHECKPOINT_INDEX = "LoadCheckpointIndex";
	public const string __PLAYER_PREF_LOAD_PROFILE_INDEX = "LoadProfileIndex";

	// Audio
	public const string __PLAYER_PREF_MASTER_VOLUME = "MasterVolume";
	/// <summary>
	/// __PLAYER_PREF_MASTER_VOLUME has the same text as __AUDIOMIXER_PARAM_MASTER_VOLUME below, but
	/// they are independent constants, so changing one does not change the other.
	/// </summary>
	public const string __PLAYER_PREF_MUSIC_VOLUME = "MusicVolume";
	public const string __PLAYER_PREF_UI_VOLUME = "UiVolume";
	public const string __PLAYER_PREF_AMBIENT_VOLUME = "AmbientVolume";

	public const string __PLAYER_PREF_LANGUAGE = "Language";
	public const string __PLAYER_PREF_DISPLAY_MODE = "DisplayMode";

	// DLE
	public const string __PLAYER_PREF_DLE_SPEED = "DleSpeed";
	public const string __PLAYER_PREF_DLE_SKIPANIMS = "DleSkipAnims";

	// Camera
	public const string __PLAYER_PREF_CAM_INPUTSCROLL_SPEED = "CamInputScrollSpeed";
	public const string __PLAYER_PREF_CAM_SEQUENCE_SPEED = "CamSequenceSpeed";
	public const string __PLAYER_PREF_CAM_PARALLAX_ENABLED = "ParallaxEnabled";

	// Battle
	public const string __PLAYER_PREF_BATTLE_FEEDBACKS_SPEED = "BattleFeedbacksSpeed";
	public const string __PLAYER_PREF_BATTLE_CAM_HANDHELD_ENABLED = "HandheldEnabled";
	public const string __PLAYER_PREF_BATTLE_STICKY_CHARINFO = "StickyBattleCharInfo";

	// Dialogues
	public const string __PLAYER_PREF_DIALOGUE_INSTANT_SUBTITLE = "InstantDialogueSubtitle";
	// Random alt
	public const string __PLAYER_PREF_RANDOM_USE_ALTERNATIVE = "UseAlternativeRandom";
	public const string __PLAYER_PREF_RANDOM_USE_ALTERNATIVE_BOOL = "UseAlternativeBoolRandom";

	// Sidebar
	public const string __PLAYER_PREF_SIDEBAR_PINNED = "SidebarPinned";

	public const string __PLAYER_PREF_QUESTS_HIDECOMPLETED = "HideCompletedQuests";

	// Tuto
	public const string __PLAYER_PREF_SKIPTUTO = "SkipTuto";
	public const string __PLAYER_PREF_SKIPINTRO = "SkipIntro";

	// Dog
	public const string __PLAYER_PREF_ENABLE_DOG = "EnableDog";

	// Scene loading
	public const string __PLAYER_PREF_SCENE_TO_LOAD = "SceneToLoad";
	#endregion
	#region Save
	/// <summary>
	/// The profile count as an int const; a loop from 0 while the index is less than it visits 4
	/// slots, 0 through 3.
	/// </summary>
	public const int __MAX_NB_PROFILES = 4;

	#region Tags
      // Main Tag
      public const string __SAVE_TAG_SAVEVERSION = "SaveVersion";

      /// <summary>
      /// The text, not the field name, is what a keyed lookup matches, so a value has to stay the
      /// same for data stored under it to be found again.
      /// </summary>
      public const string __SAVE_TAG_PROFILES = "Profiles";
      public const string __SAVE_TAG_CUSTOMDIFFICULTY = "CustomDifficulty";
      public const string __SAVE_TAG_GAMEFLAGS = "GameFlags";
      public const string __SAVE_TAG_INVENTORY = "Inventory";
      public const string __SAVE_TAG_ROOMS = "Rooms";
      public const string __SAVE_TAG_CURRENT_EXPLORED_ROOM = "CurrentlyExploredRoom";
      public const string __SAVE_TAG_EXPLORATION_COUNTER = "ExplorationCounter";
      public const string __SAVE_TAG_ENTITIES_DISTRIBUTION = "EntitiesDistribution";
      public const string __SAVE_TAG_DIALOGUES = "Dialogues";
      public const string __SAVE_TAG_CRAFT = "Craft";
      public const string __SAVE_TAG_CHARACTERS = "Characters";

		// Main Camp
		public const string __SAVE_TAG_CURRENT_QUEST = "CurrentQuestIndex";
		public const string __SAVE_TAG_CURRENT_DAY = "CurrentDay";
		public const string __SAVE_TAG_CURRENT_TIME_OF_DAY = "CurrentTimeOfDay";
		public const string __SAVE_TAG_WEATHER = "Weather";
		public const string __SAVE_TAG_TRIBUTE_COUNTER = "TributeCounter";
		public const string __SAVE_TAG_TRIBUTE_GENERATED = "GeneratedTribute";
		/// <summary>
		/// __SAVE_TAG_WATERSUPPLIES and __ENTITY_CAMP_WATERSUPPLIES both hold "WaterSupplies", and
		/// __SAVE_TAG_FIREINTENSITY matches __DATAUIE_EFFECT_ID_FIREINTENSITY, so each pair
		/// compares equal as strings although they are separate constants.
		/// </summary>
		public const string __SAVE_TAG_WATERSUPPLIES = "WaterSupplies";
		public const string __SAVE_TAG_REMAINING_PLANE_USES = "RemainingPlaneUses";
		public const string __SAVE_TAG_FIREINTENSITY = "FireIntensity";

			// Camp Entities
			public const string __SAVE_TAG_CAMPENTITIES = "CampEntities";
			public const string __SAVE_TAG_PENS_FOODQUANTITY = "Pens_FoodQuantity";
			public const string __SAVE_TAG_PENS_SHEEPS = "Pens_Sheeps";
			public const string __SAVE_TAG_GARDEN_PARCELS = "Garden_Parcels";
			public const string __SAVE_TAG_COOKING_FOODTOBECOOKED = "Cooking_FoodToBeCooked";
			public const string __SAVE_TAG_HUNTING_TRAPSTATES = "Hunting_TrapStates";
			public const string __SAVE_TAG_DRYER_DRYERSLOTS = "Dryer_DryerSlots";

			public const string __SAVE_TAG_ANIMOSITY = "Animosity";
			public const string __SAVE_TAG_TIMER = "Timer";
			public const string __SAVE_TAG_ITEMS_QUICKVIEW_OPEN = "ItemsQuickViewOpen";
			public const string __SAVE_TAG_ITEMS_QUICKVIEW_CONTENT = "ItemsQuickViewContent";
			public const string __SAVE_TAG_DOG = "Dog";
			public const string __SAVE_TAG_GAMEOVERINFOS = "GameOverInfos";

      // Profile
      public const string __SAVE_TAG_PLAYED_DIALOGUES = "PlayedDialogues";
		public const string __SAVE_TAG_ALREADYSEEN_INFOS = "AlreadySeenInfos";

		public const string __SAVE_TAG_NB_SURVIVORS = "Nb_Survivors";
		public const string __SAVE_TAG_QUEST_ID = "QuestId";

      // Main Menu
      public const string __SAVE_TAG_TIMESTAMP = "Timestamp";
      public const string __SAVE_TAG_DIFFICULTY = "Difficulty";
      #endregion
    #endregion
	#region Musics & Sounds
	#region Musics
	// Index playlists
	public const int __MUSIC_PLAYLIST_INDEX_DAY = 0;
	/// <summary>
	/// Six consecutive playlist indices from 0 to 5; used as positions in a collection, they need
	/// at least six entries, and 5 is the last.
	/// </summary>
	public const int __MUSIC_PLAYLIST_INDEX_NIGHT = 1;
	public const int __MUSIC_PLAYLIST_INDEX_NEW_GAME = 2;
	public const int __MUSIC_PLAYLIST_INDEX_FIGHT = 3;
	public const int __MUSIC_PLAYLIST_INDEX_DIALOGUES = 4;
	public const int __MUSIC_PLAYLIST_INDEX_GAMEOVER = 5;
	#endregion
	/// <summary>
	/// Snapshot names can contain spaces, as in "No Ambient" and "No UI", and each value is kept
	/// exactly as written.
	/// </summary>
	public const string __AUDIOMIXER_SNAPSHOT_NORMAL = "Normal";    // Toutes les bandes audios sont au max
	public const string __AUDIOMIXER_SNAPSHOT_NOAMBIENT = "No Ambient";
	public const string __AUDIOMIXER_SNAPSHOT_NOUI = "No UI";
	public const string __AUDIOMIXER_SNAPSHOT_SCREENSAVER = "ScreenSaverOnly";

	/// <summary>
	/// __AUDIOMIXER_PARAM_UI_VOLUME is "UIVolume" while __PLAYER_PREF_UI_VOLUME is "UiVolume", so
	/// the two strings are not equal and cannot stand in for each other.
	/// </summary>
	public const string __AUDIOMIXER_PARAM_MASTER_VOLUME = "MasterVolume";
	public const string __AUDIOMIXER_PARAM_MUSIC_VOLUME = "MusicVolume";
	public const string __AUDIOMIXER_PARAM_UI_VOLUME = "UIVolume";
	public const string __AUDIOMIXER_PARAM_DLE_VOLUME = "DLEVolume";
	public const string __AUDIOMIXER_PARAM_AMBIENT_VOLUME = "AmbientVolume";

	public const string __AUDIOMIXER_PARAM_THUNDER_SENDLVL_ATTENUATION = "ThunderSendLvlAttenuation";
	#endregion
	#region Prefabs & Data paths
	/// <summary>
	/// Path templates: "X" gives "Prefabs/Characters/X" here, and "Data/Characters/XInfos" for the
	/// data path below, where "Infos" follows the placeholder directly.
	/// </summary>
	public const string __PREFABPATH_CHARACTERS_ENTITIES = "Prefabs/Characters/{0}"; // Character name
	public const string __DATAPATH_CHARACTERSINFOS = "Data/Characters/{0}Infos";    // Character name

	/// <summary>
	/// A prefix with no placeholder: appending "X" gives a path ending in "FightIllustration_X".
	/// </summary>
	public const string __PREFABPATH_CHARSHEET_FIGHTPAGE_ILLUS_PREFIX = "Prefabs/Interface/CharSheetFightPageIllus/FightIllustration_";    // Completed with CharacterName

	/// <summary>
	/// These two put a file name template inside a folder path: "X" gives paths ending in
	/// "UI_CharacterPortrait_Big_X" and "UI_Bios_Portrait_X".
	/// </summary>
	public const string __SPRITEPATH_CHARACTER_PORTRAIT_BIG = "Textures/Characters/Portraits/Big/UI_CharacterPortrait_Big_{0}";	// Character name
	public const string __SPRITEPATH_CHARACTER_BIOPORTRAIT = "Textures/Characters/BioPortraits/UI_Bios_Portrait_{0}";	// Character name

	public const string __PREFABPATH_ROOMS_TEMPLATES = "Prefabs/Rooms/RoomsTemplates/{0}"; // Formater avec le nom du template
	public const string __PREFABPATH_ROOM_CONTENTTEMPLATE = "Prefabs/Rooms/RoomsContentTemplates/{0}";
	public const string __PREFABPATH_ROOM_ENTITIES = "Prefabs/RoomEntities/{0}";
	public const string __PREFABPATH_MINIMAP_TILE = "Prefabs/Minimap/Tile";
	public const string __PREFABPATH_DYNAMIC_LOGS = "Prefabs/Interface/DynamicLogs/{0}"; // Log entry prefab name
	/// <summary>
	/// Ends with a slash, unlike the {0} templates above, so a face name is concatenated rather
	/// than formatted in.
	/// </summary>
	public const string __PREFABPATH_DIALOGUES_FACES = "Prefabs/Interface/Dialogues/Faces/";

	/// <summary>
	/// "X" gives "Prefabs/Interface/Crafting/Pages/CraftingRecipes_X"; the forging template builds
	/// its path the same way under the Forge folder.
	/// </summary>
	public const string __PREFABPATH_CRAFTING_CATEGORY_PAGE = "Prefabs/Interface/Crafting/Pages/CraftingRecipes_{0}";	// Category Prefab Name
	public const string __PREFABPATH_FORGING_CATEGORY_PAGE = "Prefabs/Interface/Forge/Pages/ForgingRecipes_{0}";	// Category Prefab Name

	// Interface
	public const string __PREFABPATH_INTERFACE_NOTIFS = "Prefabs/Interface/Notifications/{0}"; // Notif prefab name

		// Dog
		public const string __PREFABPATH_DOG_VISUALSLOADER = "Prefabs/Dog/DogVisualsLoader";
		#region Stories & Events
		/// <summary>
		/// A folder prefix ending in a slash; an image name is appended directly.
		/// </summary>
		public const string __PREFABPATH_EVENTS_2DSPRITES = "Textures/Events/"; // Event image
		#endregion
		#endregion
		#region Layers & SortingLayers
			// Sorting Layers
			public const string __SORTINGLAYERNAME_CONTENT = "Room_Content";
			/// <summary>
			/// Sorting layer names are separate from the layer names below: "Camp_Slots" here is a
			/// different string from the "CampSlots" held by __LAYERNAME_CAMP_SLOTS.
			/// </summary>
			public const string __SORTINGLAYERNAME_SLOTS = "Camp_Slots";

			// Layers
			public const string __LAYERNAME_ENTITY = "Entity";
			/// <summary>
			/// __LAYERNAME_LUT_MASK holds "Mask", so its field name and the layer it names differ.
			/// </summary>
			public const string __LAYERNAME_DONT_BLUR = "DontBlur";
			public const string __LAYERNAME_LUT_MASK = "Mask";

			public const string __LAYERNAME_CAMP_SLOTS = "CampSlots";
			public const string __LAYERNAME_CAMP_BG = "CampBG";

			// Are set in static constructor
			public readonly static int __LAYER_DEFAULT; 
			/// <summary>
			/// Layer numbers are set once by the static constructor from the names above; because
			/// they are readonly, nothing else can assign them after it finishes.
			/// </summary>
			public readonly static int __LAYER_ENTITY;
			public readonly static int __LAYER_DONT_BLUR;
			public readonly static int __LAYER_LUT_MASK; 
			public readonly static int __LAYER_CAMP_SLOTS;
			public readonly static int __LAYER_CAMP_BG;
		#endregion
		#region Animator
			// Hash
			public readonly static int __ANIMATOR_HASH_DISPLAYED;
    #endregion

	/// <summary>
	/// Runs once, before the first use of any static field or property of Constants. Const members
	/// are copied into callers, so code that reads only consts never triggers it. Static field
	/// initializers, such as the Color and List fields, run just before this body. An exception
	/// thrown here surfaces as TypeInitializationException and leaves the type unusable for the
	/// rest of the run.
	/// </summary>
	static Constants()
	{
		// LayerMask.NameToLayer returns the index of the named layer, or -1 when no layer has that
		// name, so any of these fields can end up as -1; "Default" is Unity's built-in layer 0.
		__LAYER_DEFAULT = LayerMask.NameToLayer("Default");
		__LAYER_ENTITY = LayerMask.NameToLayer(__LAYERNAME_ENTITY);
		__LAYER_DONT_BLUR = LayerMask.NameToLayer(__LAYERNAME_DONT_BLUR);
		__LAYER_CAMP_SLOTS = LayerMask.NameToLayer(__LAYERNAME_CAMP_SLOTS);
		__LAYER_CAMP_BG = LayerMask.NameToLayer(__LAYERNAME_CAMP_BG);
		__LAYER_LUT_MASK = LayerMask.NameToLayer(__LAYERNAME_LUT_MASK);
		// Animator.StringToHash turns the parameter name "Displayed" into an int once here, so
		// callers can pass the int instead of hashing the string on every use.
		__ANIMATOR_HASH_DISPLAYED = Animator.StringToHash("Displayed");
	}
}

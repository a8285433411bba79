/*
 * Holds save-format constants: float version markers, file-name patterns and a tag suffix. Two
 * static flags decide which file of each pair is treated as primary. Game saves are currently at
 * version 1.05, and files down to 0.4 are marked as supported. Global saves use 0.3 as both the
 * current and the minimum version. The version of the last loaded file starts at the error value
 * -1.
 */
using UnityEngine;

public static class SaveHelper
{
    #region Constants

    #region File Naming

    public const float __VERSION_ERROR = -1f;

    public const float __VERSION_0_1 = 0.1f;
    public const float __VERSION_0_2 = 0.2f;
    public const float __VERSION_0_3 = 0.3f;
    public const float __VERSION_0_4 = 0.4f;
    public const float __VERSION_0_5 = 0.5f;
    public const float __VERSION_0_6 = 0.6f;
    public const float __VERSION_0_7 = 0.7f;
    public const float __VERSION_0_8 = 0.8f;
    public const float __VERSION_0_9 = 0.9f;
    public const float __VERSION_1_0 = 1f;
    public const float __VERSION_1_01 = 1.01f;
    public const float __VERSION_1_02 = 1.02f;
    public const float __VERSION_1_03 = 1.03f;
    public const float __VERSION_1_04 = 1.04f;
    public const float __VERSION_1_05 = 1.05f;

    public const float __LAST_SUPPORTED_VERSION = __VERSION_0_4;
    public const float __CURRENT_VERSION = __VERSION_1_05;

    public const float __LAST_SUPPORTED_GLOBAL_VERSION = __VERSION_0_3;
    public const float __CURRENT_GLOBAL_VERSION = __VERSION_0_3;

    public const string __SAVE_GLOBALDATA_FILENAME_TO_FORMAT = "Global{0}.dis";
    /// <summary>
    /// Returns empty when secondary matches the flag and "(1)" otherwise: with the flag false the
    /// primary gets "" and the secondary "(1)", and one switch swaps them without renaming
    /// anything.
    /// </summary>
    public static string GetCurrentSaveFileSuffix(bool secondary) { return (secondary == _useSecondaryCurrentSaveFileAsPrimary) ? string.Empty : "(1)"; }
    public static void SwitchPrimaryCurrentSaveFile() { _useSecondaryCurrentSaveFileAsPrimary = !_useSecondaryCurrentSaveFileAsPrimary; }
    public static string GetGlobalSaveFileSuffix(bool secondary) { return (secondary == _useSecondaryGlobalSaveFileAsPrimary) ? string.Empty : "(1)"; }
    public static void SwitchPrimaryGlobalSaveFile() { _useSecondaryGlobalSaveFileAsPrimary = !_useSecondaryGlobalSaveFileAsPrimary; }
    public const string __SAVE_PROFILEFOLDER_TO_FORMAT = "Profile{0}";
    public const string __SAVE_PROFILEDATA_FILENAME = "Profile.dis";

    public const string __SAVE_GAMEDATA_FILENAME_TO_FORMAT = "DeadInSave{0}.dis";
    public const string __SAVE_GAMEOVER_FILENAME = "GameOverSave.dis";
    public const string __SAVE_CUSTOMDIFFICULTY_FILENAME = "CustomDifficulty.dis";


    /// <summary>
    /// Process-wide flags toggled only by the Switch methods; they start false, so the unsuffixed
    /// file starts out as primary.
    /// </summary>
    private static bool _useSecondaryCurrentSaveFileAsPrimary = false;
    private static bool _useSecondaryGlobalSaveFileAsPrimary = false;

    #endregion

    #region Tags

    public const string __TAG_SUFFIX = "?tag=";

    #endregion

    #endregion

    #region Variables

    public static float CurrentlyLoadedFileVersion = __VERSION_ERROR;

    #endregion
}

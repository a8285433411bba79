using System;
using System.Collections.Generic;

/// <summary>
/// What the GameOver scene shows of a finished run: how it ended, the day it ended on and, for a
/// bad end, its cause, with the characters' saved data (their statistics and endings), the
/// difficulty and the Iron Man setting. Logic fills it, SaveManager writes it to the game-over save
/// and GameOverManager reads it back.
/// </summary>
[Serializable]
public class DataGameOverInfos
{
    #region Structures
    public enum E_GameOverType
    {
        BadEnd,
        NeutralEnd,
    }
    #endregion

    #region Fields
    public E_GameOverType GameOverType;
    public int DaySurvived;
    /// <summary>
    /// Only meaningful for a bad end ("AllCharactersDead", "Demo", ...).
    /// </summary>
    public string BadEndingCause = string.Empty;
    /// <summary>
    /// The character whose death ended the run, for a main character's death; empty otherwise.
    /// </summary>
    public string DeadMainCharacter = string.Empty;
    public Dictionary<string, SavedData_Character> CharactersSavedData = new Dictionary<string, SavedData_Character>();
    public int Difficulty;
    public bool IronMan;
    #endregion

    #region Factories
    public static DataGameOverInfos CreateBadGameOverInfos(int daySurvived, string badEndingCause)
    {
        DataGameOverInfos gameOverInfos = new DataGameOverInfos();
        gameOverInfos.GameOverType = E_GameOverType.BadEnd;
        gameOverInfos.DaySurvived = daySurvived;
        gameOverInfos.BadEndingCause = badEndingCause;

        return gameOverInfos;
    }

    /// <summary>
    /// The run ends badly when the main character dies; the cause is "MainCharacterDead".
    /// </summary>
    public static DataGameOverInfos CreateMainCharacterDeadGameOverInfos(int daySurvived, string mainCharacterID)
    {
        DataGameOverInfos gameOverInfos = CreateBadGameOverInfos(daySurvived, __MAIN_CHARACTER_DEAD_CAUSE);
        gameOverInfos.DeadMainCharacter = mainCharacterID;

        return gameOverInfos;
    }

    public const string __MAIN_CHARACTER_DEAD_CAUSE = "MainCharacterDead";
    #endregion
}

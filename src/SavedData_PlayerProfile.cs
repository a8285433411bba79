/*
 * Saved player profile settings. Difficulty defaults to 1 and DefaultGeneration to true, and the
 * remaining bools default to false.
 */
using UnityEngine;

[System.Serializable]
public class SavedData_PlayerProfile
{
    public string Name;
    public int Difficulty = 1;
    public bool DefaultGeneration = true;
    public bool IronMan;
    public bool UseAlternativeRandom;
    public bool UseAlternativeBoolRandom;
    public E_GameMode GameMode;
    public DataDifficultySettings CustomDifficultySettings;

    public SavedData_PlayerProfile()
    {
    }
}

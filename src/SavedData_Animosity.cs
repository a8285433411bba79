/*
 * Saved animosity value, with a delay and an int dialogue queue initialised empty.
 */
using System.Collections.Generic;

[System.Serializable]
public class SavedData_Animosity
{
    public float Value;
    public List<int> AnimosityDialoguesQueue = new List<int>();
    public int AnimationDialogueDelay;

    public SavedData_Animosity()
    {
    }
}

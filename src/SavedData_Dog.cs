/*
 * Saved dog state. Affection and Energy start at -1, the name and action ID start empty, and
 * upgrade states are keyed by string.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SavedData_Dog
{
    public float Affection = -1;
    public float Energy = -1;
    public bool ActionLockEnabled;
    public string CurrentActionId = string.Empty;
    public Dictionary<string, bool> UpgradesState = new Dictionary<string, bool>();
    public string CustomName = string.Empty;

    public SavedData_Dog()
    {
    }
}

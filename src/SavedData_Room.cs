/*
 * Saved room state: visit status, exploration progress, contents and map icon, plus per-action use
 * counts keyed by owner entity, parent slot and action index.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SavedData_Room
{
    public bool HasBeenVisitedOnce;
    public int Severity;
    public float ExplorationNeededValue = -1;
    public float ExploredValue = -1;
    public string RoomContentTemplateID = string.Empty;
    public List<string> EntitiesNames = new List<string>();
    public Dictionary<string, int> EntitiesCActionsNbUses = new Dictionary<string, int>();
    public string CustomMapIconId = string.Empty;
    public E_RoomType RoomType = E_RoomType.Error;

    public SavedData_Room()
    {
    }

    public void UpdateEntityCActionNbUses(string key, int val)
    {
        // The indexer adds a new key or overwrites an existing one.
        this.EntitiesCActionsNbUses[key] = val;
    }

    public void UpdateEntityCActionNbUses(CAction action, int val)
    {
        string key = GetEntityCActionId(action);
        UpdateEntityCActionNbUses(key, val);
    }

    /// <summary>
    /// The key is the owner's name, then its parent transform's name after RemoveFirstOccurrence
    /// with "Slot", then the action index, joined by "|". Two actions sharing all three parts share
    /// one count.
    /// </summary>
    public static string GetEntityCActionId(CAction action)
    {
        return string.Format("{0}|{1}|{2}",
            action._OwnerEntity.name,
            TPHelpers.RemoveFirstOccurrence(action._OwnerEntity._transform.parent.name, "Slot"),
            action.Index);
    }
}

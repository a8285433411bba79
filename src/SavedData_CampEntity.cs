/*
 * Saved camp entity state: current action index, per-action use counts, condition and attrition.
 * Each starts at -1, except the use counts, which start as a single -2 entry.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SavedData_CampEntity
{
    public int CurrentActionIndex;
    public List<int> ActionsNbUse;
    public float Condition;
    public float Attrition;

    public SavedData_CampEntity()
    {
        CurrentActionIndex = -1;
        ActionsNbUse = new List<int>() { -2 };
        Condition = -1;
        Attrition = -1;
    }

    public void UpdateCurrentActionIndex(int index)
    {
        if (index < 0)
            CurrentActionIndex = -1;
        else
        {
            // Pads with -2 until the index fits. Example: index 3 on the initial one-entry list
            // adds three entries, giving four.
            while (index >= ActionsNbUse.Count)
                ActionsNbUse.Add(-2);
            CurrentActionIndex = index;
        }
    }

    public void UpdateCurrentActionNbUse(int nbUse)
    {
        if (ActionsNbUse != null)
        {
            // With no current action, the count goes into slot 0; an index past the end of the
            // list is ignored.
            if (CurrentActionIndex < 0)
                ActionsNbUse[0] = nbUse;
            else if (CurrentActionIndex < ActionsNbUse.Count)
                ActionsNbUse[CurrentActionIndex] = nbUse;
        }
    }
}

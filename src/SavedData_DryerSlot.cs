/// <summary>
/// Saved dryer slot state: its slot state, assigned item ID and dryness.
/// </summary>
[System.Serializable]
public class SavedData_DryerSlot
{
    public E_DryerSlotState State;
    public string AssignedItemId = string.Empty;
    public float Dryness;

    public SavedData_DryerSlot()
    {
    }
}

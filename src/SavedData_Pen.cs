/// <summary>
/// Saved state of one sheep pen; SheepAge starts at -1 and the name starts empty.
/// </summary>
[System.Serializable]
public class SavedData_Pen
{
    public float SheepAge = -1;
    public float SheepHealth;
    public float SheepWool;
    public float SheepMilk;
    public string SheepName = string.Empty;
    public int SheepColor;

    public SavedData_Pen()
    {
    }
}

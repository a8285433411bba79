/// <summary>
/// Saved shared pen food quantity and the array of individual pens.
/// </summary>
[System.Serializable]
public class SavedData_Pens
{
    public int FoodQuantity;
    public SavedData_Pen[] Pens;

    public SavedData_Pens()
    {
    }
}

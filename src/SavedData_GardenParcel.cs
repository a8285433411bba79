/// <summary>
/// Saved garden parcel state: the seed used, defaulting to None, plus growth, humidity and plowing.
/// </summary>
[System.Serializable]
public class SavedData_GardenParcel
{
    public E_GardenSeed UsedSeed = E_GardenSeed.None;
    public float Growth;
    public float Humidity;
    public float Plowing;

    public SavedData_GardenParcel()
    {
    }
}

/// <summary>
/// The seed planted in a garden parcel, saved as its index in the parcel's seed types.
/// None (-1, outside every index) marks a parcel with nothing planted.
/// </summary>
public enum E_GardenSeed
{
    None = -1
}

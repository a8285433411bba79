/// <summary>
/// Summary of one save slot: day, time of day, survivors and timestamp are fixed at construction,
/// and CheckpointIndex is set later by the loader.
/// </summary>
public class SaveSlotData
{
  public SaveSlotData(int days, int timeOfDay, int survivors, string timestamp)
  {
    _Days = days;
    _TimeOfDay = timeOfDay;
    _Survivors = survivors;
    _Timestamp = timestamp;
  }

  public int CheckpointIndex;
  public readonly int _Days;
  public readonly int _TimeOfDay;
  public readonly int _Survivors;
  public readonly string _Timestamp;
}

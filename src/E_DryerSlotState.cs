/// <summary>
/// The state of one dryer slot. Error is the value before the slot is first initialised.
/// </summary>
public enum E_DryerSlotState
{
    Error,
    Empty,
    Drying,
    Dried,
    Rotten,
    Stolen
}

/// <summary>
/// What happens to a character's trait, and so which of its chained traits may follow. The value
/// indexes DataTrait's chained traits array.
/// </summary>
public enum E_TraitEvent
{
    New,
    DayFinished,
    Ended,
    Expired,
    Removed,
}

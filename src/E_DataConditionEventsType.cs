/// <summary>
/// How a DataCondition learns that its answer may have changed: None, it does not listen;
/// Static, it listens to the events that are set once; Dynamic, it also follows the events of the
/// things it watches while they change. None is the default of a new condition.
/// </summary>
public enum E_DataConditionEventsType
{
    None,
    Static,
    Dynamic,
}

/// <summary>
/// Whether an effect's roll was a critical one: None (0, the default of an effect that did not
/// crit), Good or Bad.
/// </summary>
public enum E_CritType
{
    None = 0,
    Good,
    Bad
}

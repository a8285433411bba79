namespace CydaRex
{
    /// <summary>
    /// How a DataFloatToGenericTable treats a key outside its first and last thresholds: Strict
    /// fails, Clamped pulls the key to the nearest bound. Error means "not set": the table's own
    /// setting is used.
    /// </summary>
    public enum E_Bounds
    {
        Error,
        Strict,
        Clamped,
    }
}

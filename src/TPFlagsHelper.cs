using System;

/// <summary>
/// Bit operations on [Flags] enums held in fields, such as TPBehavior._cacheMask.
/// </summary>
public static class TPFlagsHelper
{
    #region Flags

    /// <summary>
    /// Turns on the bits of flag in mask, leaving its other bits as they are.
    /// </summary>
    public static void Set<TEnum>(ref TEnum mask, TEnum flag) where TEnum : struct, Enum
    {
        mask = (TEnum)Enum.ToObject(typeof(TEnum), Convert.ToInt64(mask) | Convert.ToInt64(flag));
    }

    /// <summary>
    /// Clears every bit of mask.
    /// </summary>
    public static void SetToZero<TEnum>(ref TEnum mask) where TEnum : struct, Enum
    {
        mask = default(TEnum);
    }

    #endregion
}

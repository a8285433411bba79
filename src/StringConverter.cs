using System.Collections.Generic;

/// <summary>
/// Several <see cref="StringConverter"/> child classes.
/// <see cref="StringConverter"/> contains every standard types'
/// conversion, but you can return their value to another type if you want.
/// Enumerations have their own (eh no, you don't have to declare it)
/// </summary>
public abstract class StringConverter
{
    /// <summary>
    /// Used by console to set or execute something
    /// </summary>
    /// <param name="value"></param>
    /// <param name="result"></param>
    /// <returns></returns>
    public abstract bool TryConvert(string value, out object result);

    /// <summary>
    /// Used by console to automatically complete arguments
    /// </summary>
    /// <param name="argument"></param>
    /// <returns></returns>
    public virtual List<string> GetAutoCompleteTexts(string argument)
    {
        // No proposals by default; converters override this to offer values.
        return new List<string>();
    }
}

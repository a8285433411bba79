using System;

/// <summary>
/// Options of a DevConsoleCommandAttribute. ForceStatic runs an instance member on the type's
/// TPSingleton instance; CanRead and CanWrite say whether a property command may be read and set.
/// </summary>
[Flags]
public enum DevConsoleCommandOptions
{
    ForceStatic = 1 << 0,
    CanRead = 1 << 1,
    CanWrite = 1 << 2,
}

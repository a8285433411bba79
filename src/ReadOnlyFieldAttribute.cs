using System;
using UnityEngine;

/// <summary>
/// Shows a field or property in the inspector without letting it be edited. Always keeps it
/// read-only outside play mode too.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
public class ReadOnlyFieldAttribute : PropertyAttribute
{
    public bool Always;
}

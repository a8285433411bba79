using System;
using UnityEngine;

/// <summary>
/// Hides a field in the inspector while the field named by _ConditionalSourceField is unset
/// (false or null).
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
public class ConditionalHideAttribute : PropertyAttribute
{
    public readonly string _ConditionalSourceField;

    public ConditionalHideAttribute(string conditionalSourceField)
    {
        _ConditionalSourceField = conditionalSourceField;
    }
}

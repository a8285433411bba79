using System;

/// <summary>
/// Use this to tell which StringConverter you want to use with your class•enum•param
/// Note : converter type has to exist or else it won't work (=converter won't be reachable)
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum | AttributeTargets.Parameter, AllowMultiple = false)]
public class CustomStringConverterAttribute : Attribute
{
    private Type _converterType;
    public Type _ConverterType { get { return _converterType; } }

    public CustomStringConverterAttribute(Type converterType)
    {
        // A type not derived from StringConverter is stored as null, so the default converter is
        // used instead of throwing.
        _converterType = converterType.IsSubclassOf(typeof(StringConverter)) ? converterType : null; //Do not throw, tho' there may be an error
    }
}

/// <summary>
/// Other converters are already defined in conversions by default.
/// You can also implement those for a kind of static object you want like a Spawner, a CrazyRigidbody, a CameraSlave
/// Advantage : each implementation can have a different functionality so you can really specialize your converters and use more arguments
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class CanConvertToAttribute : Attribute
{
    /// <summary>
    /// Type this converter class can produce; several may be declared on one converter.
    /// </summary>
    private System.Type _convertibleToType;
    public System.Type _ConvertibleToType { get { return _convertibleToType; } }

    /// <summary>
    /// Whether the converter also applies to subclasses of the target type.
    /// </summary>
    public bool CanConvertSubClass;

    public CanConvertToAttribute(Type convertibleToType)
    {
            _convertibleToType = convertibleToType;
    }
}

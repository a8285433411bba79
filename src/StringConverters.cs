/*
 * Finds and builds StringConverter instances for a target type from classes marked with
 * CanConvertToAttribute. Converter types are gathered lazily into a static list, by reflection
 * over an assembly or one type at a time. GetConverter picks an exact type match or else the
 * closest accepted base type, and CreateConverter closes generic converters over the target.
 */
using System;
using System.Reflection;
using System.Collections.Generic;

public static class StringConverters
{
    private static List<Type> _converterTypes;

    #region INITIALIZATION
    public static void Init()
    {
        _converterTypes = new List<Type>();

        // GetCallingAssembly is the assembly of Init's caller, so when GetConverter triggers Init
        // the scan covers the assembly holding this class.
        Type[] calledAssemblyTypes = Assembly.GetCallingAssembly().GetTypes();
        for (int i = 0; i < calledAssemblyTypes.Length; i++)
            if (calledAssemblyTypes[i].IsClass)
                TryAddConverter(calledAssemblyTypes[i]);
    }
    #endregion INITIALIZATION

    #region METHODS
    public static void TryAddConverter(Type converterType)
    {
        if (_converterTypes == null)
            _converterTypes = new List<Type>();

        object[] customAttribute = converterType.GetCustomAttributes(false);
        // A type is added at most once, and only when it carries the attribute and derives from
        // StringConverter.
        for (int j = 0; j < customAttribute.Length; j++)
            if (customAttribute[j] is CanConvertToAttribute && converterType.IsSubclassOf(typeof(StringConverter)) && !_converterTypes.Contains(converterType))
                _converterTypes.Add(converterType);
    }

    public static StringConverter GetConverter(Type typeToConvert)
    {
        if (_converterTypes == null)
            Init();

        Type converterType = null;
        CanConvertToAttribute converterAttribute = null;

        for (int i = 0; i < _converterTypes.Count; i++)
        {
            foreach (CanConvertToAttribute converterResult in _converterTypes[i].GetCustomAttributes(typeof(CanConvertToAttribute), false))
            {
                if (converterResult._ConvertibleToType == typeToConvert)
                {
                    converterType = _converterTypes[i];
                    return CreateConverter(converterType, typeToConvert);
                }
                else if (converterResult.CanConvertSubClass && typeToConvert.IsSubclassOf(converterResult._ConvertibleToType))
                {
                    // Among subclass matches the most derived accepted base wins: for a
                    // MonoBehaviour target, a converter for Behaviour would replace one for
                    // Component.
                    if (converterType == null || converterResult._ConvertibleToType.IsSubclassOf(converterAttribute._ConvertibleToType))
                    {
                        converterType = _converterTypes[i];
                        converterAttribute = converterResult;
                    }
                }
            }
        }

        return CreateConverter(converterType, typeToConvert);
    }

    public static StringConverter CreateConverter(Type converterType, Type typeToConvert = null)
    {
        if (converterType != null)
            if (converterType.IsSubclassOf(typeof(StringConverter)))
                if (!converterType.IsGenericTypeDefinition || typeToConvert != null)
                    return (StringConverter)Activator.CreateInstance(converterType.IsGenericTypeDefinition ? converterType.MakeGenericType(typeToConvert) : converterType);
        return null;
    }
    #endregion METHODS
}

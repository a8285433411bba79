/*
 * Turns reflected methods and properties into console commands and keeps one shared record per
 * declaring class. Both command kinds read the argument array the same way: index 0 is the name,
 * then the specifier if the command has one, then an instance string unless the member is static
 * or ForceStatic is set, then the values. The instance and each value go through a StringConverter
 * chosen from a CustomStringConverterAttribute, or else from StringConverters.GetConverter. Count
 * and conversion failures return a red-tagged error string rather than throwing.
 * DevConsoleCommandClass.Get hands out the class record that the base command stores in Class.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;

#region Command implementations
/// <summary>
/// Runs a method. Execute converts the instance and each typed argument, fills omitted optional
/// parameters with their defaults, and returns what the method returns or an error string.
/// </summary>
public class DevConsoleCommand_Method : DevConsoleCommand
{
    protected MethodInfo _methodInfo;

    public DevConsoleCommand_Method(MethodInfo methodInfo, DevConsoleCommandAttribute attribute) : base(methodInfo, attribute)
    {
        _methodInfo = methodInfo;
    }

    public override string GetHelp()
    {
        // static marks a static method. forcedstatic marks an instance method flagged ForceStatic,
        // which is run without an instance argument.
        StringBuilder s = new StringBuilder(_methodInfo.IsStatic ? $"<color={DevConsoleCommandHelpers.__KeywordColor}>static</color> " : ForcedStatic ? $"<color={DevConsoleCommandHelpers.__KeywordColor}>forcedstatic</color> " : string.Empty);
        s.Append(_methodInfo.ReturnType.RichTextColoredToString());
        s.Append(" ");
        s.Append(GetName());
        s.Append("(");
        ParameterInfo[] parameters = _methodInfo.GetParameters();
        // The first parameter is written apart only so that later ones get a leading comma.
        // Optional ones show their default in the default-value color, e.g. int Add(int a, int b =
        // 2).
        if (parameters.Length > 0)
        {
            if (parameters[0].IsOptional)
            {
                s.AppendFormat("{0} {1} = <color={3}>{2}</color>", parameters[0].ParameterType.RichTextColoredToString(), parameters[0].Name, parameters[0].DefaultValue, DevConsoleCommandHelpers.__DefaultValueColor);
            }
            else
            {
                s.AppendFormat("{0} {1}", parameters[0].ParameterType.RichTextColoredToString(), parameters[0].Name);
            }
            for (int i = 1; i < parameters.Length; i++)
            {
                s.Append(", ");
                if (parameters[i].IsOptional)
                {
                    s.AppendFormat("{0} {1} = <color={3}>{2}</color>", parameters[i].ParameterType.RichTextColoredToString(), parameters[i].Name, parameters[i].DefaultValue, DevConsoleCommandHelpers.__DefaultValueColor);
                }
                else
                {
                    s.AppendFormat("{0} {1}", parameters[i].ParameterType.RichTextColoredToString(), parameters[i].Name);
                }
            }
        }
        s.Append(")");
        return s.ToString();
    }

    protected override List<string> GetParameterAutoCompleteTexts(string[] arguments, int argumentIndex)
    {
        List<string> res = new List<string>();
        // paramIndex is the first slot after the name and specifier. Example: an instance method
        // with specifier --1, typed as 'Heal --1 player 5', gives paramIndex 2 (the instance,
        // player) and firstArgument 3 (the value, 5). A static method with no specifier gets 1 for
        // both.
        int paramIndex = string.IsNullOrEmpty(Specifier) ? 1 : 2;
        int firstArgument = !_methodInfo.IsStatic && !ForcedStatic ? paramIndex + 1 : paramIndex;
        ParameterInfo[] parameters = _methodInfo.GetParameters();

        //Get parameter from instance (=args[1] or [2]) (if not static, obviously) <- You can only access one command param at this moment
        if (!_methodInfo.IsStatic && !ForcedStatic && argumentIndex == paramIndex)
        {
            // For the instance, only the declaring type's own attribute is read. Its
            // _ConverterType is null when the attribute named a type not derived from
            // StringConverter, and StringConverters.GetConverter is used instead.
            CustomStringConverterAttribute[] customAttrib = (CustomStringConverterAttribute[])_methodInfo.DeclaringType.GetCustomAttributes(typeof(CustomStringConverterAttribute), false);
            Type converterType = customAttrib.Length > 0 ? customAttrib[0]._ConverterType : null;
            StringConverter converter = converterType != null ? StringConverters.CreateConverter(converterType, _methodInfo.DeclaringType) : StringConverters.GetConverter(_methodInfo.DeclaringType);
            if (converter != null)
            {
                // When the cursor starts a new, untyped argument, arguments is shorter than
                // argumentIndex, so the converter is asked with an empty string.
                res.AddRange(converter.GetAutoCompleteTexts(arguments.Length > argumentIndex ? arguments[argumentIndex] : string.Empty));
            }
        }
        //Get parameters from command (if fit)
        else if (argumentIndex >= firstArgument && argumentIndex - firstArgument < parameters.Length)
        {
            // For a parameter, an attribute on the parameter wins over one on its type. Without
            // either, GetConverter is used. Indices past the last parameter get no proposals.
            CustomStringConverterAttribute[] customAttrib = (CustomStringConverterAttribute[])parameters[argumentIndex - firstArgument].GetCustomAttributes(typeof(CustomStringConverterAttribute), false);
            Type converterType = customAttrib.Length > 0 ? customAttrib[0]._ConverterType : null;
            if (converterType == null) //Using ParameterType attribute
            {
                customAttrib = (CustomStringConverterAttribute[])parameters[argumentIndex - firstArgument].ParameterType.GetCustomAttributes(typeof(CustomStringConverterAttribute), false);
                converterType = customAttrib.Length > 0 ? customAttrib[0]._ConverterType : null;
            }
            StringConverter converter = converterType != null ? StringConverters.CreateConverter(converterType, parameters[argumentIndex - firstArgument].ParameterType) : StringConverters.GetConverter(parameters[argumentIndex - firstArgument].ParameterType);
            if (converter != null)
            {
                res.AddRange(converter.GetAutoCompleteTexts(arguments.Length > argumentIndex ? arguments[argumentIndex] : string.Empty));
            }
        }
        return res;
    }

    public override object Execute(string[] arguments)
    {
        object instance = null;
        if (!_methodInfo.IsStatic) //No need to check if forced static too since we ignore instance and use "arguments[2 instead of 3]" in that case
        {
            //Instantiate (access) the instance (maybe null)
            if (!ForcedStatic && arguments.Length < (string.IsNullOrEmpty(Specifier) ? 2 : 3)) //No instance was given : command-line was incomplete
            {
                // Reached when the line stops before the instance slot: fewer than 2 entries
                // without a specifier, or fewer than 3 with one.
                return $"<color=red>Error</color> : an instance of <b>{_methodInfo.DeclaringType}</b> is needed";
            }
            // Under ForceStatic no argument is taken for the instance. The converter is handed
            // null, and whatever TryConvert produces from it becomes the target.
            string stringInstance = ForcedStatic ? null : arguments[string.IsNullOrEmpty(Specifier) ? 1 : 2];
            CustomStringConverterAttribute[] customAttrib = (CustomStringConverterAttribute[])_methodInfo.DeclaringType.GetCustomAttributes(typeof(CustomStringConverterAttribute), false);
            Type converterType = customAttrib.Length > 0 ? customAttrib[0]._ConverterType : null;
            StringConverter converter = converterType != null ? StringConverters.CreateConverter(converterType, _methodInfo.DeclaringType) : StringConverters.GetConverter(_methodInfo.DeclaringType);
            if (converter == null) //Instance's type has no converter
            {
                return $"<color=red>Error</color> : there is no converter to <b>{_methodInfo.DeclaringType}</b> (target)";
            }
            else if (!converter.TryConvert(stringInstance, out instance)) //Give instance or null if forced static
            {
                return $"<color=red>Error</color> : target <b>{(stringInstance != null ? stringInstance.ToString() : "<ForcedStaticDefault>")}</b> cannot be converted to <b>{_methodInfo.DeclaringType}</b>";
            }
        }

        //Preparing the parameters
        ParameterInfo[] parameters = _methodInfo.GetParameters();

        //What about the specifier and the instance
        //Note : if instance exist and commandline is incomplete, the instance convertion check earlier returned error
        int firstArgument = string.IsNullOrEmpty(Specifier) && (_methodInfo.IsStatic || ForcedStatic) ? 1 : !string.IsNullOrEmpty(Specifier) && !_methodInfo.IsStatic && !ForcedStatic ? 3 : 2;

        //Acceptable parameters count
        int minimumParameters = 0;
        // firstArgument above is 1 for a static or forced-static command without a specifier, 3
        // for an instance command with one, and 2 otherwise. Only non-optional parameters count
        // toward the minimum. For static void Add(int a, int b = 2) with no specifier, 'Add 1'
        // gives 1 value, which lies inside 1..2.
        for (int i = 0; i < parameters.Length; i++) if (!parameters[i].IsOptional) minimumParameters++;

        //Argument count
        if (arguments.Length - firstArgument < minimumParameters || arguments.Length - firstArgument > parameters.Length)
        {
            return $"<color=red>Error</color> : parameters' count is <b>{arguments.Length - firstArgument}</b> but the function need between <b>{minimumParameters}</b> and <b>{parameters.Length}</b>";
        }

        //Convert parameters
        object[] objParams = new object[parameters.Length];
        // Values not typed leave the remaining parameters at their DefaultValue. In C# optional
        // parameters come last, so after the count check every unfilled one is optional.
        for (int i = 0; i < parameters.Length; i++)
        {
            //Not typed : use default value
            if (i + firstArgument >= arguments.Length)
            {
                objParams[i] = parameters[i].DefaultValue;
            }
            //Else...
            else
            {
                // The lookup order is the same as for auto-completion: the parameter's attribute,
                // then its type's attribute, then GetConverter.
                CustomStringConverterAttribute[] customAttrib = (CustomStringConverterAttribute[])parameters[i].GetCustomAttributes(typeof(CustomStringConverterAttribute), false);
                Type converterType = customAttrib.Length > 0 ? customAttrib[0]._ConverterType : null;
                if (converterType == null) //Using ParameterType attribute
                {
                    customAttrib = (CustomStringConverterAttribute[])parameters[i].ParameterType.GetCustomAttributes(typeof(CustomStringConverterAttribute), false);
                    converterType = customAttrib.Length > 0 ? customAttrib[0]._ConverterType : null;
                }
                StringConverter converter = converterType != null ? StringConverters.CreateConverter(converterType, parameters[i].ParameterType) : StringConverters.GetConverter(parameters[i].ParameterType);
                if (converter == null)
                {
                    return $"<color=red>Error</color> : there is no converter to <b>{parameters[i].ParameterType}</b> (parameter {i})";
                }
                else if (!converter.TryConvert(arguments[i + firstArgument], out objParams[i]))
                {
                    return $"<color=red>Error</color> : parameter <b>{arguments[i + firstArgument]}</b> cannot be converted to <b>{parameters[i].ParameterType}</b>";
                }
            }
        }
        // Returns the method's result, or null for a void method. Exceptions thrown by the method
        // are not caught here; they reach the caller wrapped in a TargetInvocationException by
        // reflection.
        return _methodInfo.Invoke(instance, objParams);
    }

    /// <summary>
    /// ForceStatic in Options lets an instance method run with no instance argument in the command
    /// line.
    /// </summary>
    private bool ForcedStatic { get { return (Options & DevConsoleCommandOptions.ForceStatic) != 0; } }
}

/// <summary>
/// Reads or writes a property. No value after the instance slot reads it through the getter, and
/// one value writes it through the setter. The CanRead and CanWrite flags in Options gate each
/// direction, on top of the accessor existing.
/// </summary>
public class DevConsoleCommand_Property : DevConsoleCommand
{
    private PropertyInfo _propertyInfo;

    public DevConsoleCommand_Property(PropertyInfo propertyInfo, DevConsoleCommandAttribute attribute) : base(propertyInfo, attribute)
    {
        _propertyInfo = propertyInfo;
    }

    public override string GetHelp()
    {
        StringBuilder s = new StringBuilder(_IsStatic ? $"<color={DevConsoleCommandHelpers.__KeywordColor}>static</color> " : _ForcedStatic ? $"<color={DevConsoleCommandHelpers.__KeywordColor}>forcedstatic</color> " : string.Empty);
        s.Append(_propertyInfo.PropertyType.RichTextColoredToString());
        s.Append(" ");
        s.Append(GetName());
        s.Append(" { ");
        // An accessor is listed only if its option flag is set and the accessor exists.
        // GetGetMethod(true) and GetSetMethod(true) also find non-public accessors.
        if (_CanRead && _propertyInfo.GetGetMethod(true) != null)
        {
            s.AppendFormat("<color={0}>get</color>; ", DevConsoleCommandHelpers.__KeywordColor);
        }
        if (_CanWrite && _propertyInfo.GetSetMethod(true) != null)
        {
            s.AppendFormat("<color={0}>set</color>; ", DevConsoleCommandHelpers.__KeywordColor);
        }
        s.Append("}");
        return s.ToString();
    }

    protected override List<string> GetParameterAutoCompleteTexts(string[] arguments, int argumentIndex)
    {
        List<string> res = new List<string>();
        int paramIndex = string.IsNullOrEmpty(Specifier) ? 1 : 2;
        int firstArgument = !_IsStatic && !_ForcedStatic ? paramIndex + 1 : paramIndex;

        //Get parameter from instance (=args[1] or [2]) (if not static, obviously) <- You can only access one command param at this moment
        if (!_IsStatic && !_ForcedStatic && argumentIndex == paramIndex)
        {
            CustomStringConverterAttribute[] customAttrib = (CustomStringConverterAttribute[])_propertyInfo.DeclaringType.GetCustomAttributes(typeof(CustomStringConverterAttribute), false);
            Type converterType = customAttrib.Length > 0 ? customAttrib[0]._ConverterType : null;
            StringConverter converter = converterType != null ? StringConverters.CreateConverter(converterType, _propertyInfo.DeclaringType) : StringConverters.GetConverter(_propertyInfo.DeclaringType);
            if (converter != null)
            {
                res.AddRange(converter.GetAutoCompleteTexts(arguments.Length > argumentIndex ? arguments[argumentIndex] : string.Empty));
            }
        }
        //Get parameters from command (if fit)
        else if (_CanWrite && argumentIndex == firstArgument)
        {
            // Only the value slot gets proposals, and only when CanWrite is set. They come from
            // the setter's first parameter, using the same converter lookup order as the method
            // command.
            MethodInfo setter = _propertyInfo.GetSetMethod(true);
            if (setter != null)
            {
                ParameterInfo[] parameters = setter.GetParameters();
                CustomStringConverterAttribute[] customAttrib = (CustomStringConverterAttribute[])parameters[0].GetCustomAttributes(typeof(CustomStringConverterAttribute), false);
                Type converterType = customAttrib.Length > 0 ? customAttrib[0]._ConverterType : null;
                if (converterType == null) //Using ParameterType attribute
                {
                    customAttrib = (CustomStringConverterAttribute[])parameters[0].ParameterType.GetCustomAttributes(typeof(CustomStringConverterAttribute), false);
                    converterType = customAttrib.Length > 0 ? customAttrib[0]._ConverterType : null;
                }
                StringConverter converter = converterType != null ? StringConverters.CreateConverter(converterType, parameters[0].ParameterType) : StringConverters.GetConverter(parameters[0].ParameterType);
                if (converter != null)
                {
                    res.AddRange(converter.GetAutoCompleteTexts(arguments.Length > argumentIndex ? arguments[argumentIndex] : string.Empty));
                }
            }
        }
        return res;
    }

    public override object Execute(string[] arguments)
    {
        object instance = null;
        // Instance handling matches DevConsoleCommand_Method.Execute: the same slot, the same
        // converter lookup on the declaring type and the same errors.
        if (!_IsStatic)
        {
            if (!_ForcedStatic && arguments.Length < (string.IsNullOrEmpty(Specifier) ? 2 : 3)) //No instance was given : command-line was incomplete
            {
                return $"<color=red>Error</color> : an instance of <b>{_propertyInfo.DeclaringType}</b> is needed";
            }
            string stringInstance = _ForcedStatic ? null : arguments[string.IsNullOrEmpty(Specifier) ? 1 : 2];
            CustomStringConverterAttribute[] customAttrib = (CustomStringConverterAttribute[])_propertyInfo.DeclaringType.GetCustomAttributes(typeof(CustomStringConverterAttribute), false);
            Type converterType = customAttrib.Length > 0 ? customAttrib[0]._ConverterType : null;
            StringConverter converter = converterType != null ? StringConverters.CreateConverter(converterType, _propertyInfo.DeclaringType) : StringConverters.GetConverter(_propertyInfo.DeclaringType);
            if (converter == null) //Instance's type has no converter
            {
                return $"<color=red>Error</color> : there is no converter to <b>{_propertyInfo.DeclaringType}</b> (target)";
            }
            else if (!converter.TryConvert(stringInstance, out instance)) //Give instance or null if forced static
            {
                return $"<color=red>Error</color> : target <b>{(stringInstance != null ? stringInstance.ToString() : "<ForcedStaticDefault>")}</b> cannot be converted to <b>{_propertyInfo.DeclaringType}</b>";
            }
        }

        //What about the specifier and the instance
        //Note : if instance exist and commandline is incomplete, the instance convertion check earlier returned error
        int firstArgument = string.IsNullOrEmpty(Specifier) && (_IsStatic || _ForcedStatic) ? 1 : !string.IsNullOrEmpty(Specifier) && !_IsStatic && !_ForcedStatic ? 3 : 2;

        //Argument count
        if (arguments.Length - firstArgument > 1)
        {
            return $"<color=red>Error</color> : parameters' count is <b>{arguments.Length - firstArgument}</b> but the property can only take 0 or 1 parameter";
        }
        // Zero values past firstArgument picks the getter, and one value picks the setter. For an
        // instance property without a specifier, 'Speed player' reads and 'Speed player 5' writes.
        // A cleared flag or a missing accessor leaves null, which leads to the error below.
        MethodInfo relevantMethod = arguments.Length - firstArgument == 0 ? (_CanRead ? _propertyInfo.GetGetMethod(true) : null) : (_CanWrite ? _propertyInfo.GetSetMethod(true) : null);
        if (relevantMethod == null)
        {
            return $"<color=red>Error</color> : this property doesn't have a </b>{(arguments.Length - firstArgument == 0 ? "get" : "set")}<b> method";
        }

        //Convert parameter
        ParameterInfo[] relevantParameters = relevantMethod.GetParameters();
        object[] objParams = new object[relevantParameters.Length];
        // For a plain property the getter has no parameters, so nothing is converted. The setter's
        // single value parameter is read from arguments[firstArgument].
        for (int i = 0; i < relevantParameters.Length; i++)
        {
            CustomStringConverterAttribute[] customAttrib = (CustomStringConverterAttribute[])relevantParameters[i].GetCustomAttributes(typeof(CustomStringConverterAttribute), false);
            Type converterType = customAttrib.Length > 0 ? customAttrib[0]._ConverterType : null;
            if (converterType == null) //Using ParameterType attribute
            {
                customAttrib = (CustomStringConverterAttribute[])relevantParameters[i].ParameterType.GetCustomAttributes(typeof(CustomStringConverterAttribute), false);
                converterType = customAttrib.Length > 0 ? customAttrib[0]._ConverterType : null;
            }
            StringConverter converter = converterType != null ? StringConverters.CreateConverter(converterType, relevantParameters[i].ParameterType) : StringConverters.GetConverter(relevantParameters[i].ParameterType);
            if (converter == null)
            {
                return $"<color=red>Error</color> : there is no converter to <b>{relevantParameters[i].ParameterType}</b> (parameter {i})";
            }
            else if (!converter.TryConvert(arguments[i + firstArgument], out objParams[i]))
            {
                return $"<color=red>Error</color> : parameter <b>{arguments[i + firstArgument]}</b> cannot be converted to <b>{relevantParameters[i].ParameterType}</b>";
            }
        }
        // A getter call returns the property value. A setter returns void, which reflection
        // reports as null.
        return relevantMethod.Invoke(instance, objParams);
    }

    #region Options accessors
    /// <summary>
    /// Static-ness comes from the first accessor found, public or not. Both accessors of a C#
    /// property share it.
    /// </summary>
    private bool _IsStatic { get { return _propertyInfo.GetAccessors(true)[0].IsStatic; } }
    private bool _ForcedStatic { get { return (Options & DevConsoleCommandOptions.ForceStatic) != 0; } }
    /// <summary>
    /// These flags are checked together with the accessors' existence, so a property that has a
    /// setter still refuses writes unless CanWrite is set.
    /// </summary>
    private bool _CanRead { get { return (Options & DevConsoleCommandOptions.CanRead) != 0; } }
    private bool _CanWrite { get { return (Options & DevConsoleCommandOptions.CanWrite) != 0; } }
    #endregion
}
#endregion

/// <summary>
/// Contains operations about known command's class. Every known class is stored as a static member.
/// </summary>
public class DevConsoleCommandClass
{
    /// <summary>
    /// One list is shared by the whole program. Get returns the same record for a given Type every
    /// time, which lets DevConsoleCommand compare Class values with == to find commands from the
    /// same class.
    /// </summary>
    private static List<DevConsoleCommandClass> _classes = new List<DevConsoleCommandClass>();

    private DevConsoleCommandClass(Type type)
    {
        _type = type;
    }

    /// <summary>
    /// Single КОSТЫЛЬ system (I hate finding names for getters & setters !)
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static DevConsoleCommandClass Get(Type type)
    {
        int foundIndex;
        // Linear search by exact Type. A type seen for the first time is appended, and its new
        // record is returned.
        if ((foundIndex = _classes.FindIndex((x) => x._type == type)) >= 0)
        {
            return _classes[foundIndex];
        }
        _classes.Add(new DevConsoleCommandClass(type));
        return _classes[_classes.Count-1];
    }

    /// <summary>
    /// Gathers namespace and class completions from every known class. Duplicates are skipped, so a
    /// namespace shared by several classes appears once. The order follows the order in which
    /// classes were first registered.
    /// </summary>
    public static List<string> GetAutoCompleteTexts(string text)
    {
        List<string> res = new List<string>();

        for (int i = 0; i < _classes.Count; i++)
        {
            string proposition = _classes[i].GetAutoCompleteText_Namespace(text);
            if (!string.IsNullOrEmpty(proposition) && !res.Contains(proposition))
                res.Add(proposition);

            proposition = _classes[i].GetAutoCompleteText_Class(text);
            if (!string.IsNullOrEmpty(proposition) && !res.Contains(proposition))
                res.Add(proposition);
        }

        return res;
    }

    private Type _type;
    /// <summary>
    /// _Name and _FullName supply the Class and Namespace name depths used by
    /// DevConsoleCommand.GetName. For a type in no namespace, _Namespace is null.
    /// </summary>
    public string _Name { get { return _type.Name; } }
    public string _FullName { get { return _type.FullName; } }
    public string _Namespace { get { return _type.Namespace; } }

    private string GetAutoCompleteText_Class(string text)
    {
        if (string.IsNullOrEmpty(text))
            return null;

        // Once the typed text contains 'Namespace.', it is matched against the full name;
        // otherwise it is matched against the short name. Both return the full name. For
        // Game.Spawner, 'spa' and 'Game.Sp' both give Game.Spawner. 'game.sp' gives nothing,
        // because Contains is case-sensitive while StartsWith here ignores case.
        if (_Namespace != null && text.Contains(_Namespace + '.'))
        {
            return _FullName.StartsWith(text, StringComparison.InvariantCultureIgnoreCase) ? _FullName : null;
        }
        else
        {
            return _Name.StartsWith(text, StringComparison.InvariantCultureIgnoreCase) ? _FullName : null;
        }
    }

    private string GetAutoCompleteText_Namespace(string text)
    {
        // Any-case prefix of the namespace completes to the namespace itself: 'ga' gives Game.
        // Types in no namespace propose nothing here.
        if (_Namespace != null && !string.IsNullOrEmpty(text) && _Namespace.StartsWith(text, StringComparison.InvariantCultureIgnoreCase))
        {
            return _Namespace;
        }
        return null;
    }
}

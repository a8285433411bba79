/*
 * Defines string-to-value converters; the attributed ones are found by StringConverters and closed
 * over the requested type. TryConvert turns console text into an object: primitives go through
 * Convert.ChangeType, scene components are found by GameObject name, enums are matched by
 * case-insensitive name, and singletons come from TPSingleton.Get.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


#region PRIMITIVE TYPES
/// <summary>
/// Each attribute lists one exact target type, so a request for int yields
/// ChangeTypeConverter&lt;int&gt;.
/// </summary>
[CanConvertTo(typeof(bool))]
[CanConvertTo(typeof(byte))]
[CanConvertTo(typeof(char))]
[CanConvertTo(typeof(DateTime))]
[CanConvertTo(typeof(decimal))]
[CanConvertTo(typeof(decimal))]
[CanConvertTo(typeof(double))]
[CanConvertTo(typeof(short))]
[CanConvertTo(typeof(int))]
[CanConvertTo(typeof(long))]
[CanConvertTo(typeof(sbyte))]
[CanConvertTo(typeof(float))]
[CanConvertTo(typeof(string))]
[CanConvertTo(typeof(ushort))]
[CanConvertTo(typeof(uint))]
[CanConvertTo(typeof(ulong))]
public class ChangeTypeConverter<T> : StringConverter
{
    public override bool TryConvert(string value, out object result)
    {
        try
        {
            // Convert.ChangeType parses with the current culture and throws on bad text, which the
            // catch turns into false with default(T); for example, "abc" for int gives 0.
            result = Convert.ChangeType(value, typeof(T));
            return true;
        }
        catch
        {
            result = default(T);
            return false;
        }
    }

    public override List<string> GetAutoCompleteTexts(string argument)
    {
        if (typeof(T) == typeof(bool))
        {
            List<string> result = new List<string>() { "true", "false" };
            // The kept candidates are those the argument prefixes, ignoring case: "T" leaves only
            // "true", and an empty argument leaves both.
            for (int i = result.Count - 1; i >= 0; i--)
                if (!result[i].StartsWith(argument, StringComparison.OrdinalIgnoreCase))
                    result.RemoveAt(i);
            return result;
        }
        else
            return new List<string>();
    }
}
#endregion PRIMITIVE TYPES

#region UNITY TYPES
/// <summary>
/// Accepts Component and any subclass, so a request for a concrete component type closes this
/// generic over it.
/// </summary>
[CanConvertTo(typeof(Component), CanConvertSubClass = true)]
public class StringToComponentConverter<T> : StringConverter where T : Component
{
    public override bool TryConvert(string value, out object result)
    {
        List<T> componentInScene = new List<T>();

        int sceneCount = SceneManager.sceneCount;
        for (int i = 0; i < sceneCount; i++)
        {
            GameObject[] gameObjectsInScene = SceneManager.GetSceneAt(i).GetRootGameObjects();
            for (int j = 0; j < gameObjectsInScene.Length; j++)
            {
                // Passing true includes components on inactive objects, across every loaded scene.
                T[] componentsInChildren = gameObjectsInScene[j].GetComponentsInChildren<T>(true);
                for (int k = 0; k < componentsInChildren.Length; k++)
                {
                    // A null value matches every component, so the conversion succeeds only if one
                    // T exists across all loaded scenes.
                    if (value == null || componentsInChildren[k].gameObject.name == value)
                        componentInScene.Add(componentsInChildren[k]);
                }
            }
        }

        // Success needs exactly one match; two objects both named "Door" make the conversion fail.
        if (componentInScene.Count == 1)
        {
            result = componentInScene[0];
            return true;
        }
        else
        {
            result = null;
            return false;
        }
    }

    public override List<string> GetAutoCompleteTexts(string argument)
    {
        List<string> result = new List<string>();
        int sceneCount = SceneManager.sceneCount;
        for (int i = 0; i < sceneCount; i++)
        {
            GameObject[] gameObjectsInScene = SceneManager.GetSceneAt(i).GetRootGameObjects();
            for (int j = 0; j < gameObjectsInScene.Length; j++)
            {
                // Unlike TryConvert, this call omits inactive objects, so their names are not
                // offered.
                T[] components = gameObjectsInScene[j].GetComponentsInChildren<T>();
                for (int k = 0; k < components.Length; k++)
                {
                    if (components[k].gameObject.name.StartsWith(argument, StringComparison.OrdinalIgnoreCase))
                    {
                        int index = result.FindIndex(x => x == components[k].gameObject.name);
                        if (index >= 0) //Exists already
                            result.RemoveAt(index);
                        else
                            result.Add(components[k].gameObject.name);
                    }
                }
            }
        }
        return result;
    }
}
#endregion UNITY TYPES

#region CUSTOM TYPES
/// <summary>
/// Enum-derived targets select this converter, closed over the concrete enum type.
/// </summary>
[CanConvertTo(typeof(Enum), CanConvertSubClass = true)]
public class StringToEnumConverter<T> : StringConverter where T : IComparable, IFormattable, IConvertible
{
    public override bool TryConvert(string value, out object result)
    {
        try
        {
            // Parsing ignores case and, as Enum.Parse does, also accepts numeric text.
            result = Enum.Parse(typeof(T), value, true);
            return true;
        }
        catch
        {
            result = null;
            return false;
        }
    }

    /// <summary>
    /// Returns a list of enum values that could be used in console (for auto-completion)
    /// </summary>
    /// <param name="argument"> Text filled in console input area</param>
    /// <returns> List of helper for auto-completion</returns>
    public override List<string> GetAutoCompleteTexts(string argument)
    {
        // The constraints admit non-enum types such as int, so this check guards Enum.GetNames.
        if (typeof(T).IsEnum)
        {
            List<string> result = new List<string>(Enum.GetNames(typeof(T)));
            for (int i = result.Count - 1; i >= 0; i--)
                if (!result[i].StartsWith(argument, StringComparison.OrdinalIgnoreCase))
                    result.RemoveAt(i);
            return result;
        }
        else
            return new List<string>();

    }
}

public class StringToTPSingletonConverter<T> : StringConverter where T : TPSingleton<T>
{
    public override bool TryConvert(string value, out object result)
    {
        // The input text is ignored; the result is whatever Get(true) returns, and success means
        // it was non-null.
        result = TPSingleton<T>.Get(true);
        return result != null;
    }
}
#endregion CUSTOM TYPES

using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Shared helpers: comparisons, ranges and random picks, enum and string utilities, transform
/// tree walks, keyboard shortcuts, and the NGUI text formatters. The formatters return NGUI markup:
/// a colour tag "[rrggbb]" closed by "[-]", e.g. "[00ff00]+5[-]".
/// Colour rule of the formatters: a positive value takes the positive colour (green by default), a
/// negative one the negative colour (red), and invertColors swaps them (for values where less is
/// better). A zero is neutral (no colour, no sign) when decompImpacts is set, and counts as
/// positive otherwise.
/// </summary>
public static class TPHelpers
{
    #region Constants

    /// <summary>
    /// Marks a missing or invalid Vector2 result.
    /// </summary>
    public static readonly Vector2 __VECTOR2_ERROR = new Vector2(float.MinValue, float.MinValue);

    /// <summary>
    /// Marks a colour that was not set.
    /// </summary>
    public static readonly Color __COLOR_ERROR = new Color(-1f, -1f, -1f, -1f);

    #endregion

    #region Comparison

    /// <summary>
    /// Comparison operators; Error means "none" (comparisons with it are false).
    /// </summary>
    public enum E_GenericComparison
    {
        Error,
        Less,
        LessEqual,
        Equal,
        NotEqual,
        MoreEqual,
        More,
    }

    /// <summary>
    /// True if "a comparison b" holds, e.g. (5, 3, More) is true.
    /// </summary>
    public static bool GenericComparison<T>(T a, T b, E_GenericComparison comparison) where T : IComparable<T>
    {
        int order = a.CompareTo(b);
        switch (comparison)
        {
            case E_GenericComparison.Less:
                return order < 0;
            case E_GenericComparison.LessEqual:
                return order <= 0;
            case E_GenericComparison.Equal:
                return order == 0;
            case E_GenericComparison.NotEqual:
                return order != 0;
            case E_GenericComparison.MoreEqual:
                return order >= 0;
            case E_GenericComparison.More:
                return order > 0;
            default:
                return false;
        }
    }

    /// <summary>
    /// The operator as text: "&lt;", "&lt;=", "==", "!=", "&gt;=", "&gt;"; "?" for Error.
    /// </summary>
    public static string ToText(this E_GenericComparison comparison)
    {
        switch (comparison)
        {
            case E_GenericComparison.Less:
                return "<";
            case E_GenericComparison.LessEqual:
                return "<=";
            case E_GenericComparison.Equal:
                return "==";
            case E_GenericComparison.NotEqual:
                return "!=";
            case E_GenericComparison.MoreEqual:
                return ">=";
            case E_GenericComparison.More:
                return ">";
            default:
                return "?";
        }
    }

    public static bool IsApproxEqual(float a, float b, float tolerance)
    {
        return Mathf.Abs(a - b) <= tolerance;
    }

    #endregion

    #region Numbers and ranges

    /// <summary>
    /// Orders the range so that x &lt;= y, e.g. (5, 2) gives (2, 5).
    /// </summary>
    public static Vector2 EnsureVectorIsMinMax(Vector2 range)
    {
        return range.x <= range.y ? range : new Vector2(range.y, range.x);
    }

    /// <summary>
    /// Takes both bounds as absolute values, then orders them, e.g. (-10, -20) gives (10, 20).
    /// </summary>
    public static Vector2 EnsureVectorIsPositiveAndMinMax(Vector2 range)
    {
        return EnsureVectorIsMinMax(new Vector2(Mathf.Abs(range.x), Mathf.Abs(range.y)));
    }

    /// <summary>
    /// Clamps value between the two bounds of range, in whichever order they are given.
    /// </summary>
    public static float Clamp(float value, Vector2 range)
    {
        Vector2 minMax = EnsureVectorIsMinMax(range);
        return Mathf.Clamp(value, minMax.x, minMax.y);
    }

    /// <summary>
    /// Maps value linearly from [from1, to1] onto [from2, to2], without clamping.
    /// </summary>
    public static float Remap(this float value, float from1, float to1, float from2, float to2)
    {
        return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
    }

    public static float RoundToQuarter(float value)
    {
        return Mathf.Round(value * 4f) / 4f;
    }

    /// <summary>
    /// Where value lies between min and max, as 0..1 (not clamped).
    /// </summary>
    public static float GetValueAsPercentage01(float value, float max, float min)
    {
        if (max == min)
        {
            return value >= max ? 1f : 0f;
        }
        return (value - min) / (max - min);
    }

    /// <summary>
    /// Where value lies between min and max, as 0..100 (not clamped).
    /// </summary>
    public static float GetValueAsPercentage(float value, float max, float min)
    {
        return GetValueAsPercentage01(value, max, min) * 100f;
    }

    #endregion

    #region Random

    public static bool RandomBool()
    {
        return UnityEngine.Random.Range(0, 2) == 0;
    }

    public static float RandomFloatInRange(Vector2 range)
    {
        return UnityEngine.Random.Range(range.x, range.y);
    }

    /// <summary>
    /// a when both bounds are equal, otherwise a random value between them.
    /// </summary>
    public static float RandomIfNotEqual(float a, float b)
    {
        return a == b ? a : UnityEngine.Random.Range(a, b);
    }

    /// <summary>
    /// A random element of the list; default(T) for a null or empty list.
    /// </summary>
    public static T RandomElement<T>(this IList<T> list)
    {
        if (list == null || list.Count == 0)
        {
            return default(T);
        }
        return list[UnityEngine.Random.Range(0, list.Count)];
    }

    /// <summary>
    /// Shuffles the list in place (Fisher-Yates).
    /// </summary>
    public static void Shuffle<T>(this IList<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            Swap(list, i, UnityEngine.Random.Range(0, i + 1));
        }
    }

    public static void Swap<T>(IList<T> list, int indexA, int indexB)
    {
        T temp = list[indexA];
        list[indexA] = list[indexB];
        list[indexB] = temp;
    }

    #endregion

    #region Collections, enums and types

    /// <summary>
    /// Calls action on every key and value of the dictionary.
    /// </summary>
    public static void ForEach<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, Action<TKey, TValue> action)
    {
        foreach (KeyValuePair<TKey, TValue> pair in dictionary)
        {
            action(pair.Key, pair.Value);
        }
    }

    /// <summary>
    /// The enum value as an int, e.g. to index an array.
    /// </summary>
    public static int EnumAsIndex(this Enum value)
    {
        return Convert.ToInt32(value);
    }

    /// <summary>
    /// The enum value with the highest underlying value.
    /// </summary>
    public static T HighestValueInEnum<T>() where T : struct, Enum
    {
        T highest = default(T);
        bool first = true;
        foreach (T value in Enum.GetValues(typeof(T)))
        {
            if (first || Convert.ToInt64(value) > Convert.ToInt64(highest))
            {
                highest = value;
                first = false;
            }
        }
        return highest;
    }

    /// <summary>
    /// The highest underlying value of the enum, e.g. to size an array indexed by it (+1).
    /// </summary>
    public static int HighestValueInEnumAsIndex<T>() where T : struct, Enum
    {
        return Convert.ToInt32(HighestValueInEnum<T>());
    }

    public static object GetDefault(Type type)
    {
        return type.IsValueType ? Activator.CreateInstance(type) : null;
    }

    #endregion

    #region Strings

    /// <summary>
    /// source without the first occurrence of value (unchanged if there is none).
    /// </summary>
    public static string RemoveFirstOccurrence(string source, string value)
    {
        int index = source.IndexOf(value, StringComparison.Ordinal);
        return index < 0 ? source : source.Remove(index, value.Length);
    }

    public static string RemoveWhitespace(string source)
    {
        StringBuilder result = new StringBuilder(source.Length);
        for (int i = 0; i < source.Length; i++)
        {
            if (!char.IsWhiteSpace(source[i]))
            {
                result.Append(source[i]);
            }
        }
        return result.ToString();
    }

    #endregion

    #region Colors

    /// <summary>
    /// Hue, saturation and value (all 0..1) of an RGB colour.
    /// </summary>
    public static void RGBToHSV(Color color, out float h, out float s, out float v)
    {
        float max = Mathf.Max(color.r, Mathf.Max(color.g, color.b));
        float min = Mathf.Min(color.r, Mathf.Min(color.g, color.b));
        float delta = max - min;

        v = max;
        s = max > 0f ? delta / max : 0f;

        if (delta <= 0f)
        {
            h = 0f;
        }
        else if (max == color.r)
        {
            h = (color.g - color.b) / delta;
        }
        else if (max == color.g)
        {
            h = 2f + (color.b - color.r) / delta;
        }
        else
        {
            h = 4f + (color.r - color.g) / delta;
        }

        h /= 6f;
        if (h < 0f)
        {
            h += 1f;
        }
    }

    /// <summary>
    /// Opaque RGB colour of hue, saturation and value (all 0..1; the hue wraps).
    /// </summary>
    public static Color HSVToRGB(float h, float s, float v)
    {
        if (s <= 0f)
        {
            return new Color(v, v, v, 1f);
        }

        float sector = (h - Mathf.Floor(h)) * 6f;
        int index = Mathf.FloorToInt(sector) % 6;
        float fraction = sector - Mathf.Floor(sector);
        float p = v * (1f - s);
        float q = v * (1f - s * fraction);
        float t = v * (1f - s * (1f - fraction));

        switch (index)
        {
            case 0:
                return new Color(v, t, p, 1f);
            case 1:
                return new Color(q, v, p, 1f);
            case 2:
                return new Color(p, v, t, 1f);
            case 3:
                return new Color(p, q, v, 1f);
            case 4:
                return new Color(t, p, v, 1f);
            default:
                return new Color(v, p, q, 1f);
        }
    }

    #endregion

    #region Transforms and game objects

    /// <summary>
    /// The first descendant of root (depth first) named name, or null.
    /// </summary>
    public static Transform RecursiveFind(Transform root, string name)
    {
        for (int i = 0; i < root.childCount; i++)
        {
            Transform child = root.GetChild(i);
            if (child.name == name)
            {
                return child;
            }

            Transform found = RecursiveFind(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// The first T on gameObject or on one of its parents, or null.
    /// </summary>
    public static T FindInParents<T>(this GameObject gameObject) where T : Component
    {
        if (gameObject == null)
        {
            return null;
        }

        for (Transform current = gameObject.transform; current != null; current = current.parent)
        {
            T component = current.GetComponent<T>();
            if (component != null)
            {
                return component;
            }
        }
        return null;
    }

    public static T AddComponentIfMissing<T>(GameObject gameObject) where T : Component
    {
        T component = gameObject.GetComponent<T>();
        if (component == null)
        {
            component = gameObject.AddComponent<T>();
        }
        return component;
    }

    /// <summary>
    /// Puts gameObject and all its descendants on layer, except the objects whose layer is in
    /// exceptLayers (their children are still visited).
    /// </summary>
    public static void SetLayerRecursively(GameObject gameObject, int layer, List<int> exceptLayers = null)
    {
        if (exceptLayers == null || !exceptLayers.Contains(gameObject.layer))
        {
            gameObject.layer = layer;
        }

        Transform tr = gameObject.transform;
        for (int i = 0; i < tr.childCount; i++)
        {
            SetLayerRecursively(tr.GetChild(i).gameObject, layer, exceptLayers);
        }
    }

    public static void DestroyChildren(Transform parent)
    {
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            UnityEngine.Object.Destroy(parent.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Removes "(Clone)" from the object's name and returns the object.
    /// </summary>
    public static GameObject RemoveCloneStringFromName(GameObject gameObject)
    {
        if (gameObject != null)
        {
            gameObject.name = gameObject.name.Replace("(Clone)", string.Empty);
        }
        return gameObject;
    }

    /// <summary>
    /// The sprite's pivot in 0..1 of its rect ((0, 0) for no sprite or an empty rect).
    /// </summary>
    public static Vector2 GetSpritePivot(Sprite sprite)
    {
        if (sprite == null || sprite.rect.width <= 0f || sprite.rect.height <= 0f)
        {
            return Vector2.zero;
        }
        return new Vector2(sprite.pivot.x / sprite.rect.width, sprite.pivot.y / sprite.rect.height);
    }

    /// <summary>
    /// Adds offset to the sorting order of every renderer under root (inactive ones included).
    /// </summary>
    public static void OffsetAllChildrenRenderersSortingOrder(GameObject root, int offset)
    {
        Renderer[] renderers = root.GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].sortingOrder += offset;
        }
    }

    /// <summary>
    /// Adds offset to the depth of every NGUI widget under root (inactive ones included).
    /// </summary>
    public static void NguiOffsetAllChildrenDepth(this GameObject root, int offset)
    {
        UIWidget[] widgets = root.GetComponentsInChildren<UIWidget>(true);
        for (int i = 0; i < widgets.Length; i++)
        {
            widgets[i].depth += offset;
        }
    }

    #endregion

    #region Coroutines

    /// <summary>
    /// Coroutine that waits for yieldInstruction, then calls action.
    /// </summary>
    public static IEnumerator DelayAction(object yieldInstruction, Action action)
    {
        yield return yieldInstruction;
        action();
    }

    #endregion

    #region Keyboard

    /// <summary>
    /// Return or the keypad's Enter ("enter" in the engine's key names) went down this frame.
    /// </summary>
    public static bool AnyEnterKeyPressed()
    {
        return Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter);
    }

    /// <summary>
    /// Arrow up, or with alsoLetterKeys the layout's letter: Z in French (AZERTY), W otherwise.
    /// </summary>
    public static bool IsLocalizedUpKeyDown(bool alsoLetterKeys)
    {
        return Input.GetKeyDown(KeyCode.UpArrow) || (alsoLetterKeys && Input.GetKeyDown(_IsAzerty ? KeyCode.Z : KeyCode.W));
    }

    /// <summary>
    /// Arrow down, or with alsoLetterKeys S.
    /// </summary>
    public static bool IsLocalizedDownKeyDown(bool alsoLetterKeys)
    {
        return Input.GetKeyDown(KeyCode.DownArrow) || (alsoLetterKeys && Input.GetKeyDown(KeyCode.S));
    }

    /// <summary>
    /// Arrow left held, or with alsoLetterKeys Q in French (AZERTY), A otherwise.
    /// </summary>
    public static bool IsLocalizedLeftKeyPressed(bool alsoLetterKeys)
    {
        return Input.GetKey(KeyCode.LeftArrow) || (alsoLetterKeys && Input.GetKey(_LocalizedLeftKey));
    }

    /// <summary>
    /// Arrow right held, or with alsoLetterKeys D.
    /// </summary>
    public static bool IsLocalizedRightKeyPressed(bool alsoLetterKeys)
    {
        return Input.GetKey(KeyCode.RightArrow) || (alsoLetterKeys && Input.GetKey(KeyCode.D));
    }

    public static bool IsLocalizedLeftKeyUp(bool alsoLetterKeys)
    {
        return Input.GetKeyUp(KeyCode.LeftArrow) || (alsoLetterKeys && Input.GetKeyUp(_LocalizedLeftKey));
    }

    public static bool IsLocalizedRightKeyUp(bool alsoLetterKeys)
    {
        return Input.GetKeyUp(KeyCode.RightArrow) || (alsoLetterKeys && Input.GetKeyUp(KeyCode.D));
    }

    private static bool _IsAzerty
    {
        get { return Localization.language == "Français"; }
    }

    private static KeyCode _LocalizedLeftKey
    {
        get { return _IsAzerty ? KeyCode.Q : KeyCode.A; }
    }

    #endregion

    #region NGUI text

    private static readonly Color __DEFAULT_POSITIVE_COLOR = Color.green;
    private static readonly Color __DEFAULT_NEGATIVE_COLOR = Color.red;

    /// <summary>
    /// content wrapped in an NGUI colour tag, e.g. ("x", "[FC3A3AFF]") gives "[FC3A3AFF]x[-]".
    /// </summary>
    public static string NguiColored(string content, string colorTag)
    {
        return colorTag + content + "[-]";
    }

    public static string NguiColoredIfTrue(string content, string colorTag, bool condition)
    {
        return condition ? NguiColored(content, colorTag) : content;
    }

    /// <summary>
    /// content wrapped in an NGUI alpha tag such as "[66]" when condition holds.
    /// </summary>
    public static string NguiAlphaIfTrue(string content, string alphaTag, bool condition)
    {
        return condition ? alphaTag + content + "[-]" : content;
    }

    /// <summary>
    /// text in the given colour, e.g. "[00ff00]text[-]".
    /// </summary>
    public static string NguiFormattedColoredStringDisplay(string text, Color color)
    {
        return NguiColored(text, "[" + ToHex(color) + "]");
    }

    /// <summary>
    /// "+" for a positive value; for a negative one "-" if minusSign, else "" (the number carries
    /// its minus); "" for zero.
    /// </summary>
    public static string GetFloatSignString(float value, bool minusSign)
    {
        if (value > 0f)
        {
            return "+";
        }
        if (value < 0f && minusSign)
        {
            return "-";
        }
        return string.Empty;
    }

    /// <summary>
    /// Hex colour ("rrggbb", without brackets) for value, following the colour rule above; white
    /// for a neutral zero.
    /// </summary>
    public static string GetFloatNguiColorTag(float value, Color positiveColor, Color negativeColor, bool invertColors, bool decompImpacts)
    {
        if (value == 0f && decompImpacts)
        {
            return ToHex(Color.white);
        }
        bool positive = value >= 0f;
        return ToHex(positive != invertColors ? positiveColor : negativeColor);
    }

    /// <summary>
    /// The value without sign, coloured by its sign (zero counts as positive), e.g. "[00ff00]5[-]"
    /// or "[ff0000]-23%[-]".
    /// </summary>
    public static string NguiFormattedColoredFloatDisplay(this float value, bool invertColors = false, bool isPercent = false)
    {
        // Rounding can give -0, which would print as "-0".
        if (value == 0f)
        {
            value = 0f;
        }
        string text = value.ToString() + (isPercent ? "%" : string.Empty);
        return NguiFormattedColoredStringDisplay(text, (value >= 0f) != invertColors ? __DEFAULT_POSITIVE_COLOR : __DEFAULT_NEGATIVE_COLOR);
    }

    /// <summary>
    /// The value with its sign, coloured (see the colour rule above), e.g. "[00ff00]+5[-]"; with
    /// colorSign false the signed text is returned without colour.
    /// </summary>
    public static string NguiFormattedSignedAndColoredFloatDisplay(float value, bool invertColors = false, bool decompImpacts = true, bool isPercent = false, bool colorSign = true)
    {
        return FormatSigned(value, __DEFAULT_POSITIVE_COLOR, __DEFAULT_NEGATIVE_COLOR, invertColors, decompImpacts, isPercent, colorSign);
    }

    public static string NguiFormattedSignedAndColoredFloatDisplay(float value, Color positiveColor, Color negativeColor, bool invertColors = false, bool decompImpacts = true)
    {
        return FormatSigned(value, positiveColor, negativeColor, invertColors, decompImpacts, false, true);
    }

    public static string NguiFormattedSignedAndColoredIntDisplay(int value, bool invertColors = false, bool decompImpacts = true, bool isPercent = false, bool colorSign = true)
    {
        return FormatSigned(value, __DEFAULT_POSITIVE_COLOR, __DEFAULT_NEGATIVE_COLOR, invertColors, decompImpacts, isPercent, colorSign);
    }

    public static string NguiFormattedSignedAndColoredIntDisplay(int value, Color positiveColor, Color negativeColor, bool invertColors, bool decompImpacts, bool isPercent)
    {
        return FormatSigned(value, positiveColor, negativeColor, invertColors, decompImpacts, isPercent, true);
    }

    /// <summary>
    /// Both bounds formatted as signed and coloured values, each put in numberFormat (e.g.
    /// "[b]{0}[/b]"), then both in vectorFormat (e.g. "{0} to {1}").
    /// </summary>
    public static string NguiFormattedSignedAndColoredVector2Display(Vector2 value, string vectorFormat, string numberFormat, bool invertColors = false, bool decompImpacts = true, bool isPercent = false)
    {
        string x = string.Format(numberFormat, NguiFormattedSignedAndColoredFloatDisplay(value.x, invertColors, decompImpacts, isPercent));
        string y = string.Format(numberFormat, NguiFormattedSignedAndColoredFloatDisplay(value.y, invertColors, decompImpacts, isPercent));
        return string.Format(vectorFormat, x, y);
    }

    private static string FormatSigned(float value, Color positiveColor, Color negativeColor, bool invertColors, bool decompImpacts, bool isPercent, bool colorSign)
    {
        // Rounding can give -0, which would print as "-0".
        if (value == 0f)
        {
            value = 0f;
        }
        string text = value.ToString() + (isPercent ? "%" : string.Empty);

        if (value == 0f && decompImpacts)
        {
            return text;
        }

        if (value >= 0f)
        {
            text = "+" + text;
        }

        if (!colorSign)
        {
            return text;
        }

        return NguiColored(text, "[" + GetFloatNguiColorTag(value, positiveColor, negativeColor, invertColors, decompImpacts) + "]");
    }

    /// <summary>
    /// "rrggbb" of a colour (channels clamped to 0..1).
    /// </summary>
    private static string ToHex(Color color)
    {
        return ToHexByte(color.r) + ToHexByte(color.g) + ToHexByte(color.b);
    }

    private static string ToHexByte(float channel)
    {
        return Mathf.RoundToInt(Mathf.Clamp01(channel) * 255f).ToString("x2");
    }

    #endregion
}

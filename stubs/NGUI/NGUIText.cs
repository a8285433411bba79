// Stand-in for NGUI's NGUIText: the text markup helpers. EncodeColor writes a colour as the
// "RRGGBB" hex of a [RRGGBB] colour code; SymbolLength tells how long the markup code at a place
// of a text is ([b], [-], [RRGGBB], [url=...], ...), for effects that must not cut one.
using System.Globalization;
using UnityEngine;

public static class NGUIText
{
    private static readonly string[] SimpleCodes =
    {
        "[-]", "[b]", "[/b]", "[i]", "[/i]", "[u]", "[/u]", "[s]", "[/s]",
        "[sub]", "[/sub]", "[sup]", "[/sup]", "[c]", "[/c]", "[/url]",
    };

    public static string EncodeColor(Color c)
    {
        int r = Mathf.RoundToInt(Mathf.Clamp01(c.r) * 255f);
        int g = Mathf.RoundToInt(Mathf.Clamp01(c.g) * 255f);
        int b = Mathf.RoundToInt(Mathf.Clamp01(c.b) * 255f);
        return ((r << 16) | (g << 8) | b).ToString("X6", CultureInfo.InvariantCulture);
    }

    /// <summary>The length of the markup code starting at index, 0 if none starts there.</summary>
    internal static int SymbolLength(string text, int index)
    {
        if (text == null || index < 0 || index >= text.Length || text[index] != '[')
            return 0;
        for (int i = 0; i < SimpleCodes.Length; i++)
        {
            string code = SimpleCodes[i];
            if (string.CompareOrdinal(text, index, code, 0, code.Length) == 0)
                return code.Length;
        }
        if (string.CompareOrdinal(text, index, "[url=", 0, 5) == 0)
        {
            int close = text.IndexOf(']', index + 5);
            return close > 0 ? close - index + 1 : 0;
        }
        // [AA] alpha, [RRGGBB] colour, [RRGGBBAA] colour with alpha.
        int[] hexLengths = { 2, 6, 8 };
        for (int h = 0; h < hexLengths.Length; h++)
        {
            int len = hexLengths[h];
            int closeAt = index + 1 + len;
            if (closeAt < text.Length && text[closeAt] == ']' && IsHex(text, index + 1, len))
                return len + 2;
        }
        return 0;
    }

    private static bool IsHex(string text, int start, int length)
    {
        for (int i = start; i < start + length; i++)
        {
            char c = text[i];
            bool hex = (c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F');
            if (!hex)
                return false;
        }
        return true;
    }
}

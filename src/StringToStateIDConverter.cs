/// <summary>
/// Converter that passes any non-null string through unchanged and offers autocompletion from a
/// fixed list of five state names.
/// </summary>
public class StringToStateIDConverter : StringConverter
{
    public override bool TryConvert(string value, out object result)
    {
        result = value;
        return (result != null);
    }

    public override System.Collections.Generic.List<string> GetAutoCompleteTexts(string argument)
    {
        var list = new System.Collections.Generic.List<string>() { "Hunger", "Fatigue", "Sickness", "Injury", "Depression" };

        // Iterating backwards means RemoveAt never shifts items that are still to be checked. The
        // match ignores case, so "s" keeps only "Sickness", while an empty argument keeps all five
        // names.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (!list[i].StartsWith(argument, System.StringComparison.OrdinalIgnoreCase))
            {
                list.RemoveAt(i);
                continue;
            }
        }

        return list;
    }
}

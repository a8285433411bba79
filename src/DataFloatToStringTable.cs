/*
 * Maps float values to strings by scanning Table in order, with rows expected in ascending
 * ValueThreshold order; a value matches the first row whose threshold is at least that value. When
 * the value exceeds every threshold, lookups use the last row, and the remaining helpers give the
 * threshold interval around a value or an index, or the matching row index.
 */
using System.Collections.Generic;
using UnityEngine;


[CreateAssetMenu(fileName = "DataFloatToStringTable", menuName = "TP Lib/Float To String Table", order = 200)]
public class DataFloatToStringTable : ScriptableObject
{
    [SerializeField]
    protected List<DataFloatToString>   Table;


    /// <summary>
    /// With thresholds 1, 5, 10, val 5 matches row 1 exactly, and val 20 logs a warning and returns
    /// row 2's string.
    /// </summary>
    public string GetStringForValue(float val)
    {
        for(int i = 0; i < Table.Count; i++)
        {
            if(val <= Table[i].ValueThreshold)
                return Table[i].StringValue;
        }

        TPDebug.LogWarning(string.Format("No entry found for value '{0}' => using the last value of the list.", val), this);
        return Table[Table.Count - 1].StringValue;
    }

    /// <summary>
    /// Requires an exact threshold match; the first larger threshold ends the scan with null. A
    /// value past every row returns the last string only when loopOnLastEntry is true.
    /// </summary>
    public string GetStringForStrictValue(float val, bool loopOnLastEntry = true)
    {
        for(int i = 0; i < Table.Count; i++)
        {
            if(val == Table[i].ValueThreshold)
                return Table[i].StringValue;

            if(val < Table[i].ValueThreshold)
                return null;
        }

        if(loopOnLastEntry)
            return Table[Table.Count - 1].StringValue;

        return null;
    }

    /// <summary>
    /// The lower bound is the previous row's threshold; for row 0 it is 0, or int.MinValue when
    /// that threshold is negative. With thresholds -2, 4, val -5 gives (int.MinValue, -2), and val
    /// 9 warns and gives (-2, 4).
    /// </summary>
    public Vector2 GetEncapsulatingThresholdsForValue(float val)
    {
        if(Table.Count == 0)
        {
            TPDebug.LogError("GetEncapsulatingThresholdsForValue() can't work because there is NO entries... Aborting!", this);
            return Vector2.zero;
        }

        for(int i = 0; i < Table.Count; i++)
        {
            if(val <= Table[i].ValueThreshold)
                return new Vector2(i > 0 ? Table[i - 1].ValueThreshold :
                                   (Table[0].ValueThreshold >= 0 ? 0 : int.MinValue),
                                   Table[i].ValueThreshold);
        }

        TPDebug.LogWarning(string.Format("No entry found for value '{0}' => using the last value of the list.", val), this);
        return new Vector2(Table.Count - 2 >= 0 ? Table[Table.Count - 2].ValueThreshold :
                           (Table[0].ValueThreshold >= 0 ? 0 : int.MinValue),
                           Table[Table.Count - 1].ValueThreshold);
    }

    public Vector2 GetEncapsulatingThresholdsForIndex(int index)
    {
        if(Table.Count == 0)
        {
            TPDebug.LogError("GetEncapsulatingThresholdsForIndex() can't work because there is NO entries... Aborting!", this);
            return Vector2.zero;
        }

        // Clamping maps any index below 0 to row 0 and any index past the end to the last row.
        index = Mathf.Clamp(index, 0, Table.Count - 1);
        return new Vector2(index > 0 ? Table[index - 1].ValueThreshold :
                           (Table[0].ValueThreshold >= 0 ? 0 : int.MinValue),
                           Table[index].ValueThreshold);
    }

    public int GetThresholdIndexForValue(float val)
    {
        if(Table.Count == 0)
        {
            TPDebug.LogError("GetThresholdIndexForValue() can't work because there is NO entries... Aborting!", this);
            return -1;
        }

        // Returns the first row whose threshold is not below val, or the last index when val is
        // above all of them.
        for(int i = 0; i < Table.Count; i++)
        {
            if(val <= Table[i].ValueThreshold)
                return i;
        }

        return Table.Count - 1;
    }

    /// <summary>
    /// Both checks go through GetThresholdIndexForValue, so values beyond either end count as first
    /// or last.
    /// </summary>
    public bool IsLastOfTable(float val)    {   return GetThresholdIndexForValue(val) == (Table.Count - 1); }
    public bool IsFirstOfTable(float val)   {   return GetThresholdIndexForValue(val) == 0; }

    public float _MaxThresholdValue   {   get { return Table[Table.Count - 1].ValueThreshold; } }
}

[System.Serializable]
public class DataFloatToString
{
    public float    ValueThreshold  = 1f;

    /// <summary>
    /// Lets the Inspector edit this field as multi-line text.
    /// </summary>
    [Multiline]
    public string   StringValue     = "TmpString";
}

/*
 * Maps float values to sprites by a linear scan over Table, whose rows are expected in ascending
 * ValueThreshold order. A value belongs to the first row whose threshold is at least that value,
 * and lookups fall back to the last row when the value exceeds every threshold. The threshold
 * helpers report the interval around a value or an index, or the row index itself.
 */
using System.Collections.Generic;
using UnityEngine;


[CreateAssetMenu(fileName = "DataFloatToSpriteTable", menuName = "TP Lib/Float To Sprite Table", order = 200)]
public class DataFloatToSpriteTable : ScriptableObject
{
    [SerializeField]
    protected List<DataFloatToSprite>   Table;


    /// <summary>
    /// With thresholds 1, 5, 10, val 3 gives row 1's sprite, and val 12 logs a warning and gives
    /// row 2's.
    /// </summary>
    public Sprite GetSpriteForValue(float val)
    {
        for(int i = 0; i < Table.Count; i++)
        {
            if(val <= Table[i].ValueThreshold)
                return Table[i].Sprite;
        }

        TPDebug.LogWarning(string.Format("No entry found for value '{0}' => using the last value of the list.", val), this);
        return Table[Table.Count - 1].Sprite;
    }

    /// <summary>
    /// Only an exact threshold match returns a sprite; hitting a larger threshold returns null at
    /// once, since sorted order rules out later matches. Past the last row, loopOnLastEntry chooses
    /// between the last sprite and null.
    /// </summary>
    public Sprite GetSpriteForStrictValue(float val, bool loopOnLastEntry = true)
    {
        for(int i = 0; i < Table.Count; i++)
        {
            if(val == Table[i].ValueThreshold)
                return Table[i].Sprite;

            if(val < Table[i].ValueThreshold)
                return null;
        }

        if(loopOnLastEntry)
            return Table[Table.Count - 1].Sprite;

        return null;
    }

    /// <summary>
    /// Returns (previous threshold, matching threshold); for row 0 the lower bound is 0, or
    /// int.MinValue if that threshold is negative. With thresholds 1, 5, 10, val 3 gives (1, 5),
    /// val 0.5 gives (0, 1), and val 12 warns and gives (5, 10).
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

        // Out-of-range indices clamp, so with thresholds 1, 5, 10, index 7 yields (5, 10) and -1
        // yields (0, 1).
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

        for(int i = 0; i < Table.Count; i++)
        {
            if(val <= Table[i].ValueThreshold)
                return i;
        }

        return Table.Count - 1;
    }

    /// <summary>
    /// IsLastOfTable also holds for values above the last threshold, and IsFirstOfTable holds for
    /// any value up to the first.
    /// </summary>
    public bool IsLastOfTable(float val)    {   return GetThresholdIndexForValue(val) == (Table.Count - 1); }
    public bool IsFirstOfTable(float val)   {   return GetThresholdIndexForValue(val) == 0; }

    /// <summary>
    /// This is the largest threshold only while rows stay in ascending order.
    /// </summary>
    public float _MaxThresholdValue   {   get { return Table[Table.Count - 1].ValueThreshold; } }
}

[System.Serializable]
public class DataFloatToSprite
{
    public float    ValueThreshold  = 1f;
    public Sprite   Sprite;
}

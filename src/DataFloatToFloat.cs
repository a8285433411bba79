using System.Collections.Generic;
using CydaRex;
using UnityEngine;

// Internal helper class mapping a float threshold to a result float.
[System.Serializable]
public class DataFloatToFloat
{
    public float FloatValue = 0f;
    public float ValueThreshold = 1f;
}

[CreateAssetMenu(fileName = "DataFloatToFloatTable", menuName = "TP Lib/Float To Float Table", order = 200)]
public class DataFloatToFloatTable : ScriptableObject
{
    // Table defines which threshold values should be used to calculate the final result.
    [SerializeField]
    protected List<DataFloatToFloat> Table;


    /// <summary>
    /// Example: thresholds 1, 5, 10; value 3 returns the second float and 12 falls back to the
    /// last. An empty table throws.
    /// </summary>
    public float GetFloatForValue(float val)
    {
        for (int i = 0; i < Table.Count; ++i)
        {
            if (val <= Table[i].ValueThreshold)
            {
                return (Table[i].FloatValue);
            }
        }
        TPDebug.LogWarning(string.Format("No entry found for value '{0}' => using the last value of the list.", val), this);
        return (Table[Table.Count - 1].FloatValue);
    }
    
    // Getter for the exact next float, without lerping between two values.
    public float? GetFloatForStrictValue(float val, bool loopOnLastEntry = true)
    {
        for (int i = 0; i < Table.Count; ++i)
        {
            if (val == Table[i].ValueThreshold)
            {
                return (Table[i].FloatValue);
            }
            if( val < Table[i ].ValueThreshold )
            {
                return null;
            }
        }

        if( loopOnLastEntry )
        {
            return ( Table[Table.Count - 1].FloatValue );
        }
        
        return null;
    }

    /// <summary>
    /// Gives the lower and upper threshold around the value. The first entry's lower bound is 0, or
    /// int.MinValue when its threshold is negative. Example: thresholds 1, 5, 10 and value 3 gives
    /// (1, 5).
    /// </summary>
    public Vector2 GetEncapsulatingThresholdsForValue(float val)
    {
        if (Table.Count == 0)
        {
            TPDebug.LogError("GetEncapsulatingThresholdsForValue() can't work because there is NO entries... Aborting!", this);
            return Vector2.zero;
        }
        
        for (int i = 0; i < Table.Count; ++i)
        {
            if (val <= Table[i].ValueThreshold)
            {
                return new Vector2(i > 0 ? Table[i - 1].ValueThreshold : Table[0].ValueThreshold >= 0 ? 0 : int.MinValue, Table[i].ValueThreshold);
            }
        }
        
        TPDebug.LogWarning(string.Format("No entry found for value '{0}' => using the last value of the list.", val), this);
        return new Vector2(Table.Count - 2 >= 0 ? Table[Table.Count - 2].ValueThreshold : Table[0].ValueThreshold >= 0 ? 0 : int.MinValue, Table[Table.Count - 1].ValueThreshold);
    }

    // Getter to use to be able to retrieve the lowest bounds over an index.
    public Vector2 GetEncapsulatingThresholdsForIndex(int index)
    {
        if (Table.Count == 0)
        {
            TPDebug.LogError("GetEncapsulatingThresholdsForIndex() can't work because there is NO entries... Aborting!", this);
            return Vector2.zero;
        }
        
        // Out-of-range indexes are clamped to the first or last entry instead of throwing.
        index = Mathf.Clamp(index, 0, Table.Count-1);

        return new Vector2(index > 0 ? Table[index - 1].ValueThreshold : Table[0].ValueThreshold >= 0 ? 0 : int.MinValue, Table[index].ValueThreshold);
    }

    // Getter to use to get the index of a given value, if it exists.
    public int GetThresholdIndexForValue( float val )
    {
        if( Table.Count == 0 )
        {
            TPDebug.LogError("GetThresholdIndexForValue() can't work because there is NO entries... Aborting!", this);
            return -1;
        }
        
        for( int i = 0 ; i < Table.Count ; ++i )
        {
            if( val <= Table[i].ValueThreshold )
            {
                return ( i );
            }
        }
        return ( Table.Count - 1 );
    }

    // Getter that checks if a value matches the last of the table.
    public bool IsLastOfTable( float val )
    {
        return GetThresholdIndexForValue(val) == ( Table.Count - 1);
    }
    
    // Getter that checks if a value matches the first of the table.
    public bool IsFirstOfTable( float val )
    {
        return GetThresholdIndexForValue(val) == 0;
    }
    
    // Getter for the maximum value of this graph.
    public float _MaxThresholdValue => Table[Table.Count - 1].ValueThreshold;
}

/*
 * DataFloatToString is the serializable row and DataFloatToStringTable the asset that specialises
 * the generic threshold table for string values.
 */
using UnityEngine;


namespace CydaRex
{
    [System.Serializable]
    public class DataFloatToString : DataFloatToGeneric<string>
    {
    }

    [CreateAssetMenu(fileName = "NewDataFloatToStringTable", menuName = "TP Lib/New/Float To String Table", order = 200)]
    public class DataFloatToStringTable : DataFloatToGenericTable<DataFloatToString, string>
    {
    }
}

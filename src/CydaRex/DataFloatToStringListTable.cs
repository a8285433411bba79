/*
 * DataFloatToStringList is the serializable row and DataFloatToStringListTable the asset that
 * specialises the generic threshold table so each threshold maps to a list of strings.
 */
using System.Collections.Generic;
using UnityEngine;


namespace CydaRex
{
    [System.Serializable]
    public class DataFloatToStringList : DataFloatToGeneric<List<string>>
    {
    }

    [CreateAssetMenu(fileName = "NewDataFloatToStringListTable", menuName = "TP Lib/New/Float To StringList Table", order = 200)]
    public class DataFloatToStringListTable : DataFloatToGenericTable<DataFloatToStringList, List<string>>
    {
    }
}

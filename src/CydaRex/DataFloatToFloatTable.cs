/*
 * DataFloatToFloat is the serializable row type and DataFloatToFloatTable the creatable asset that
 * closes the generic threshold table over float values.
 */
using UnityEngine;


namespace CydaRex
{
    [System.Serializable]
    public class DataFloatToFloat : DataFloatToGeneric<float>
    {
    }

    [CreateAssetMenu(fileName = "NewDataFloatToFloatTable", menuName = "TP Lib/New/Float To Float Table", order = 200)]
    public class DataFloatToFloatTable : DataFloatToGenericTable<DataFloatToFloat, float>
    {
    }
}

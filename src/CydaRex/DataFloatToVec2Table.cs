/*
 * DataFloatToVec2 is the serializable row and DataFloatToVec2Table the asset that specialises the
 * generic threshold table for Vector2 values.
 */
using UnityEngine;


namespace CydaRex
{
    [System.Serializable]
    public class DataFloatToVec2 : DataFloatToGeneric<Vector2>
    {
    }

    [CreateAssetMenu(fileName = "NewDataFloatToVec2Table", menuName = "TP Lib/New/Float To Vec2 Table", order = 200)]
    public class DataFloatToVec2Table : DataFloatToGenericTable<DataFloatToVec2, Vector2>
    {
    }
}

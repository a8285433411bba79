using System;
using UnityEngine;


namespace CydaRex
{
    /// <summary>
    /// Shares its name with the global table class, but lives in namespace CydaRex.
    /// </summary>
    [Serializable]
    public class DataFloatToSpriteTable : DataFloatToGeneric<DataSpriteTable>
    {
    }

    [CreateAssetMenu(fileName = "NewDataFloatToSpriteTableTable", menuName = "TP Lib/New/Float To DataSpriteTable Table", order = 200)]
    public class DataFloatToSpriteTableTable : DataFloatToGenericTable<DataFloatToSpriteTable, DataSpriteTable>
    {
    }
}

/*
 * DataFloatToInt is the serializable row and DataFloatToIntTable the asset that specialises the
 * generic threshold table for int values.
 */
using UnityEngine;


namespace CydaRex
{
	[System.Serializable]
	public class DataFloatToInt : DataFloatToGeneric<int>
    {
    }

	[CreateAssetMenu(fileName = "NewDataFloatToIntTable", menuName = "TP Lib/New/Float To Int Table", order = 200)]
	public class DataFloatToIntTable : DataFloatToGenericTable<DataFloatToInt, int>
    {
	}
}

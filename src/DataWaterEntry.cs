/*
 * Serializable pair of a water type and a float quantity, both settable after construction.
 */
using UnityEngine;
using System;

[Serializable]
public class DataWaterEntry {
	#region Properties
	public E_WaterType WaterType;
	public float Quantity;
	#endregion

	#region Methods
	public DataWaterEntry( E_WaterType type, float quantity ) {
		WaterType = type;
		Quantity = quantity;
	}
	#endregion
}

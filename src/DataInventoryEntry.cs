/*
 * Serializable pairing of an item id with a quantity; the parameterless constructor sets a
 * placeholder id and zero quantity.
 */
using UnityEngine;
using System;

[Serializable]
public class DataInventoryEntry {
	#region Properties
	public string ItemId;
	public int Quantity;
	#endregion

	#region Methods
	public DataInventoryEntry() {
		ItemId = "TBD";
		Quantity = 0;
	}
	public DataInventoryEntry( string itemId, int quantity ) {
		ItemId = itemId;
		Quantity = quantity;
	}
	#endregion
}

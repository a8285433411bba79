/*
 * Pairs the room types an entity may be placed in with amounts indexed by severity; the
 * constructor stores both references without copying them.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataEntityDistribution {
	#region Properties
	public readonly List<E_RoomType> _AllowedRoomTypes;
	public readonly int[] _AmountPerSeverity;
	#endregion

	#region Methods
	public DataEntityDistribution(List<E_RoomType> allowedRoomTypes, int[] amountPerSeverity) {
		_AllowedRoomTypes = allowedRoomTypes;
		_AmountPerSeverity = amountPerSeverity;
	}
	#endregion
}

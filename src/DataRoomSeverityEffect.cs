/*
 * Pair of minimum and maximum exploration amounts; the constructor overwrites the zero
 * initializers.
 */
using UnityEngine;

public class DataRoomSeverityEffect {
	#region Properties
	public readonly float _ExplorationNeededMin = 0;
	public readonly float _ExplorationNeededMax = 0;
	#endregion

	#region Methods
	public DataRoomSeverityEffect(float explMin, float explMax) {
		_ExplorationNeededMin = explMin;
		_ExplorationNeededMax = explMax;
	}
	#endregion
}

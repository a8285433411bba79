/*
 * Tracks a stored amount of one water type, bounded by a maximum, and raises a lazily created
 * event whenever the amount or the maximum actually changes. Setting Value goes through SetValue,
 * which clamps the amount and logs the change.
 */
using UnityEngine;
using System;

using UnityEngine.Events;

[Serializable]
public class DataWaterSupplies {
	#region Exposed Variables
	public E_WaterType WaterType;
	[SerializeField]
	protected float _maxValue;
	[SerializeField]
	protected float _value;
	#endregion

	#region Variables
	private UnityEvent _onWaterSuppliesChanged;
	#endregion

	#region Properties
	public float Value {
		get { return _value; }
		set { SetValue( value, E_CritType.None ); }
	}
	public float MaxValue {
		get { return _maxValue; }
		// Lowering the maximum below the stored amount cuts the amount down directly, with no log
		// entry.
		set {
			float maxValue = _maxValue;

			_maxValue = value;
			
			if ( _maxValue < Value ) {
				_value = _maxValue;
			}

			if ( _maxValue != maxValue ) {
				_OnWaterSuppliesChanged.Invoke();
			}
		}
	}
	public bool _IsFull { get { return Value == MaxValue; } }
	public float _ValueAsPercentage { get { return Value / MaxValue; } }
	public UnityEvent _OnWaterSuppliesChanged {
		get {
			if ( _onWaterSuppliesChanged == null ) {
				_onWaterSuppliesChanged = new UnityEvent();
			}
			return _onWaterSuppliesChanged;
		}
	}
	#endregion

	#region Methods
	public void SetValue( float value, E_CritType critType = E_CritType.None ) {
		float oldValue = _value;

		_value = Mathf.Clamp( value, 0f, MaxValue );

		if ( _value != oldValue ) {
			_OnWaterSuppliesChanged.Invoke();
		}

		// A log entry is added even when clamping leaves the value unchanged.
		EffectsLog.Get().AddDynamicLogEntry( new DLE_WaterSuppliesOffset( null, WaterType, oldValue, _value, critType ) );
	}
	#endregion
}

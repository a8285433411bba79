/*
 * Serializable condition naming a flag and whether it must be true or false; the fields are
 * inspector-editable but exposed read-only through properties.
 */
using UnityEngine;
using System;

[Serializable]
public class DataFlag {
	#region Fields
	[SerializeField]
	protected string _flagId;
	[SerializeField]
	protected bool _needsToBeTrue = true;
	#endregion

	#region Properties
	public string _FlagId { get { return _flagId; } }
	public bool _NeedsToBeTrue { get { return _needsToBeTrue; } }
	#endregion

	#region Methods
	public DataFlag( string flagID, bool needToBeTrue ) {
		_flagId = flagID;
		_needsToBeTrue = needToBeTrue;
	}
	#endregion
}

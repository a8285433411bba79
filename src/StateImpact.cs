/*
 * Serializable name paired with an impact kind, which defaults to None when omitted.
 */
using UnityEngine;
using System;


[Serializable]
public class StateImpact {
	#region Properties
	public string Name;
	public E_StateImpact Impact;
	#endregion

	#region Methods
	public StateImpact( string name, E_StateImpact impact = E_StateImpact.None ) {
		Name = name;
		Impact = impact;
	}
	#endregion
}

using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Triggers a method or a serie of methods when we press a button.
/// </summary>
public class TriggerOnClick : TPBehavior
{
	public List< EventDelegate > OnTrigger;
	
	/// <summary>	True if already triggered	 </summary>
	private bool _alreadyTriggered = false;

	/// <summary>
	/// Controls how the button operate.
	/// </summary>
	public bool OnlyOnce = true;

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	override protected void Update()
	{
		// The base update runs first and is never skipped, even after the single trigger has been
		// used.
		base.Update();

		if (OnlyOnce && _alreadyTriggered)
		{
			return;
		}

		// When the button is pressed
		if (Input.GetMouseButtonDown( 0 ))
		{
			// Triggers only once...
			_alreadyTriggered = true;

			// The flag is set even when no delegate is valid, so a click with nothing to run still
			// uses up the single trigger. Any left press counts, wherever the pointer is.
			if (EventDelegate.IsValid( OnTrigger ))
			{
				EventDelegate.Execute( OnTrigger );
			}
		}
	}

	 [System.Serializable]
	public class TriggerOnClickDebug
	{
	}
 
	public TriggerOnClickDebug CustomDebug;

	/// <summary>
	/// Debug script inputs.
	/// </summary>
	override protected void DebugInputs()
	{
		base.DebugInputs();
	}
}

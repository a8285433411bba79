using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Triggers a method or a serie of methods when we press a key.
/// </summary>
public class TriggerOnKeyPress : TPBehavior
{
	public List< EventDelegate > OnTrigger;
	public KeyCode Key = KeyCode.Return;

	/// <summary>	True if already triggered	 </summary>
	private bool _alreadyTriggered = false;

	/// <summary>
	/// Controls how the button operate.
	/// </summary>
	public bool OnlyOnce = true;

	override protected void Awake()
	{
		base.Awake();
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	override protected void Update()
	{
		base.Update();

		// With OnlyOnce off, GetKeyDown is true only on the frame the key goes down, so holding
		// the key fires once per press.
		if (OnlyOnce && _alreadyTriggered)
		{
			return;
		}

		// When the button is pressed
		if (Input.GetKeyDown(Key))
		{
			// Triggers only once...
			_alreadyTriggered = true;

			// The flag is set even when no delegate is valid, so with OnlyOnce on, that press
			// still uses up the trigger.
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

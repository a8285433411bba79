/*
 * Invokes the inspector-assigned UnityEvent each time this component is enabled, after the base
 * class's own OnEnable has run.
 */
using UnityEngine;




public class EventOnEnable : TPBehavior
{
    public UnityEngine.Events.UnityEvent Event;


	[System.Serializable]
	public class EventOnEnableDebug
	{
	}

	[Space(10)]
	public EventOnEnableDebug DbgDataEventOnEnable;

	override protected void OnEnable()
	{
		base.OnEnable();

        // Listeners fire on every enable, not only the first.
        Event.Invoke();
	}

	/// <summary>
	/// Debug script inputs.
	/// </summary>
	override protected void DebugInputs()
	{
		base.DebugInputs();
	}
}

using UnityEngine;




public class Switcher : TPBehavior
{
	[System.Serializable]
	public class SwitcherDebug
	{
	}

	public SwitcherDebug CustomDebug;



	/// <summary>
	/// Current showing.
	/// </summary>
	/// <value>The current showing.</value>
	public GameObject _Current
	{
		// The old object is hidden before the new one is shown. Null hides the current one and
		// shows nothing. Assigning the same object deactivates and then reactivates it.
		set
		{
			// Hide the previous object.
			if (_current != null)
			{
				_current.SetActive(false);
			}

			_current = value;

			// Show the new object.
			if (_current != null)
			{
				// OnLocalize goes to the object and all its children, so text refreshes once
				// shown. Having no receiver is allowed.
				_current.SetActive(true);

				// Refresh the contents of that object as well.
				_current.BroadcastMessage( "OnLocalize", SendMessageOptions.DontRequireReceiver );
			}
		}

		get
		{
			return _current;
		}
	}

	protected GameObject _current;


	/// <summary>
	/// Debug script inputs.
	/// </summary>
	override protected void DebugInputs()
	{
		base.DebugInputs();
	}
}

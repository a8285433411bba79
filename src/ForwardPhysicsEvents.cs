/*
 * Relays the 2D and 3D collision and trigger enter and exit callbacks that Unity sends to this
 * object on to another object. Each relay uses SendMessage with the same method name and the same
 * argument. When no target is set, every callback does nothing. DontRequireReceiver lets a target
 * that lacks the matching method ignore the message without an error.
 */
using UnityEngine;

public class ForwardPhysicsEvents : TPBehavior
{
#region Inspector
	[System.Serializable]
	public class ForwardPhysicsEventsDebug
	{ }
	/// <summary>
	/// Object that receives the relayed messages; leaving it null turns off all relaying.
	/// </summary>
	[SerializeField]
	private GameObject _target;
	public ForwardPhysicsEventsDebug	CustomDebug;

#endregion

	private void OnCollisionEnter2D(Collision2D other)
	{
		if (_target != null)
		{
			// nameof keeps the relayed name equal to this callback's own name, so the target
			// receives the standard Unity message name; every handler below follows this pattern.
			_target.SendMessage(nameof(OnCollisionEnter2D), other, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void OnCollisionExit2D(Collision2D other)
	{
		if (_target != null)
		{
			_target.SendMessage(nameof(OnCollisionExit2D), other, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (_target != null)
		{
			_target.SendMessage(nameof(OnTriggerEnter2D), other, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		if (_target != null)
		{
			_target.SendMessage(nameof(OnTriggerExit2D), other, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// These are the 3D counterparts of the handlers above: Unity calls them for 3D physics
	/// contacts and calls the 2D set for 2D ones.
	/// </summary>
	private void OnCollisionEnter(Collision other)
	{
		if (_target != null)
		{
			_target.SendMessage(nameof(OnCollisionEnter), other, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void OnCollisionExit(Collision other)
	{
		if (_target != null)
		{
			_target.SendMessage(nameof(OnCollisionExit), other, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (_target != null)
		{
			_target.SendMessage(nameof(OnTriggerEnter), other, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (_target != null)
		{
			_target.SendMessage(nameof(OnTriggerExit), other, SendMessageOptions.DontRequireReceiver);
		}
	}
	
#region Debug enabler
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
#endregion
}

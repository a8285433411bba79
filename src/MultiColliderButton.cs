/*
 * Makes several child colliders act as one button. Hover, press and click events from the
 * `UIEventListener` components on the children are re-sent as this object's own `OnHover`,
 * `OnPress` and `OnClick` messages. Hover-out and release are held back to the end of the frame.
 * If a hover-in or press from another child arrives first, the pending message is cancelled, so
 * moving between children sends nothing. In the default mode, a click is made on release when the
 * pointer is over any child; in old mode, child clicks are passed on directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class MultiColliderButton : TPBehavior
{
	[SerializeField]
	[Tooltip("the old mode forward OnClick event from children colliders, but wont do a click if you go from one collider to another while pressing")]
	protected bool _useOldClickMode;

	protected UIEventListener[] _eventListeners;

	protected Coroutine _hoverOutCoroutine;
	protected Coroutine _releaseCoroutine;

	protected override void Awake()
	{
		base.Awake();

		_eventListeners = GetComponentsInChildren<UIEventListener>();
		if (_eventListeners != null)
		{
			for (int i = 0; i < _eventListeners.Length; i++)
			{
				_eventListeners[i].onHover += OnHovered;
				_eventListeners[i].onPress += OnPressed;
				_eventListeners[i].onClick += OnClicked;
			}
		}

		// Most forwarded messages are gated on whether this collider is enabled; the delayed
		// hover-out and release messages are not.
		_collider = GetComponent<Collider>();
	}

	protected void OnHovered(GameObject go, bool isOver)
	{
		if (!isOver)
		{
			// A hover-out does not reach this object at once; it waits for the end of the frame in
			// case the pointer is entering a sibling.
			_hoverOutCoroutine = StartCoroutine(OnHoverOutCoroutine());
		}
		else if (_hoverOutCoroutine != null)
		{
			// The pointer left one child and entered another in the same frame, so the pending
			// exit is dropped and no new enter is sent.
			StopCoroutine(_hoverOutCoroutine);
			_hoverOutCoroutine = null;
		}
		else if (_collider.enabled)
		{
			SendMessage("OnHover", isOver);
		}
	}

	protected IEnumerator OnHoverOutCoroutine()
	{
		yield return new WaitForEndOfFrame();
		
		// Sent even when the collider is disabled, so a hover started earlier is always ended.
		SendMessage("OnHover", false);

		_hoverOutCoroutine = null;
	}

	protected void OnPressed(GameObject go, bool isPressed)
	{
		if (!isPressed)
		{
			// A release is held back the same way, so pressing across two children does not count
			// as a release.
			_releaseCoroutine = StartCoroutine(OnReleaseCoroutine());
		}
		else if (_releaseCoroutine != null)
		{
			StopCoroutine(_releaseCoroutine);
			_releaseCoroutine = null;
		}
		else if (_collider.enabled)
		{
			SendMessage("OnPress", isPressed);
		}
	}

	protected IEnumerator OnReleaseCoroutine()
	{
		yield return new WaitForEndOfFrame();
		
		SendMessage("OnPress", false);
	
		// In the default mode, a click happens only if, at the end of the frame, the pointer is
		// over one of the listening children.
		if (!_useOldClickMode &&
			UICamera.hoveredObject != null && _eventListeners != null)
		{
			for (int i = 0; i < _eventListeners.Length; i++)
			{
				if (UICamera.hoveredObject == _eventListeners[i].gameObject)
				{
					if (_collider.enabled)
					{
						SendMessage("OnClick");
					}
					// The loop stops at the first match, so each release sends at most one
					// `OnClick`.
					break;
				}
			}
		}
		
		_releaseCoroutine = null;
	}

	protected void OnClicked(GameObject go)
	{
		// In the default mode, child clicks are ignored here, since the release coroutine makes
		// the click itself.
		if (_useOldClickMode && _collider.enabled)
		{
			SendMessage("OnClick");
		}
	}
	
	#region DEBUG

	[System.Serializable]
	public class MultiColliderButtonDebug
	{
	}

	[Space(10)]
	public MultiColliderButtonDebug DbgDataMultiColliderButton;

	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

	#endregion
}

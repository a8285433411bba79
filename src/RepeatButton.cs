/*
 * Turns holding an NGUI button down into repeated Clicked events, at a rate set by an animation
 * curve of clicks per second over hold time. OnPress fires one click on press and resets the
 * timers, and Update then accumulates time while the button is held.
 */
using UnityEngine;
using System;


public class RepeatButton : MonoBehaviour
{

	#region Inspector Fields
	[SerializeField]
	private AnimationCurve _clickSpeedEvolution;

	[SerializeField]
	private UIButton _button;

	#endregion Inspector Fields

	#region Fields
	private bool _pressed;
	private float _timeSincePress;
	private float _timeSinceLastClick;
	#endregion Fields

	#region Initialization

	#endregion Initialization

	#region Input

	#endregion Input

	#region LateUpdate

	private void Update()
	{
		if (_pressed)
		{
			// Hold time stops growing past the curve's last key, so the rate stays at its final
			// value.
			if (_clickSpeedEvolution.keys[_clickSpeedEvolution.length - 1].time > _timeSincePress)
			{
				_timeSincePress += Time.deltaTime;
			}

			_timeSinceLastClick += Time.deltaTime;
			float currentSpeed = _clickSpeedEvolution.Evaluate(_timeSincePress);
			float timeSinceLastClickMultiSpeed = _timeSinceLastClick * currentSpeed;

			if (timeSinceLastClickMultiSpeed >= 1 && Clicked != null)
			{
				Clicked(this, (int)timeSinceLastClickMultiSpeed);

				// The unused fraction is kept as time at the current speed. For example, at 4
				// clicks per second with 0.3 seconds stored, 1.2 gives one click and 0.05 seconds
				// carry over.
				_timeSinceLastClick = (timeSinceLastClickMultiSpeed - (int)timeSinceLastClickMultiSpeed) / currentSpeed;
			}
		}
	}
	#endregion LateUpdate

	#region Callbacks

	public event Action<RepeatButton, int> Clicked;

	#endregion Callbacks

	#region API
	public bool Enabled
	{
		get { return _button != null ? _button.isEnabled : enabled; }
		set
		{
			if (_button != null)
			{
				_button.isEnabled = value;
			}
			enabled = value;
		}
	}
	#endregion API

	#region UI callbacks
	void OnDisable()
	{
		// Ending the press here means a later re-enable does not resume a hold whose release was
		// missed.
		if (_pressed)
			OnPress(false);
	}

	void OnPress(bool isDown)
	{
		_pressed = isDown;
		_timeSinceLastClick = 0;
		_timeSincePress = 0;
		if (_pressed && Clicked != null)
		{
			Clicked.Invoke(this, 1);
		}
	}
	#endregion
}

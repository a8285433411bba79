using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Triggers a method or a serie of methods when a delay has expired.
/// </summary>
public class TriggerOnDelayExpired : TPBehavior
{
	public List<EventDelegate> OnTrigger;
	public float Delay = 3.0f;

	/// <summary>	True if already triggered	 </summary>
	private bool _alreadyTriggered = false;

	/// <summary>
	/// Controls how the button operate.
	/// </summary>
	public bool OnlyOnce = true;

	private float _startTime;


	protected override void Awake()
	{
		base.Awake();
	}

	protected void Start()
	{
		// The delay counts from Start, on the first enabled frame, using scaled game time. For
		// example, a start at 10 s with Delay 3 fires from 13 s.
		_startTime = Time.time;
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	protected override void Update()
	{
		base.Update();

		if (OnlyOnce && _alreadyTriggered)
		{
			return;
		}

		// With OnlyOnce off, this stays true every frame once the delay has passed, so the list
		// runs each frame from then on.
		if(Time.time >= _startTime + Delay)
		{
			// Triggers only once...
			_alreadyTriggered = true;

			if(EventDelegate.IsValid(OnTrigger))
			{
				EventDelegate.Execute(OnTrigger);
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

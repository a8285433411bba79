/*
 * Adds unscaled real time to a global total and a session total while started, and updates them
 * lazily: every read, write, ToString or stop first adds the time elapsed since the last update.
 * Starting only stamps the current time, so time spent stopped is never counted.
 */
using UnityEngine;

public class DebugTimer
{
	protected float _globalTimer = 0;
	protected float _sessionTimer = 0;
	protected float _lastRefreshTime = 0;
	protected bool _started = false;

	public bool Started
	{
		get { return _started; }
		set
		{
			if (_started != value)
			{
				if (!value)
				{
					Refresh();
				}
				else
				{
					_lastRefreshTime = Time.realtimeSinceStartup;
				}
				_started = value;
			}
		}
	}

	public float GlobalTimer
	{
		get { Refresh(); return _globalTimer; }
		// Refresh runs before the assignment so pending time is counted against the old value
		// rather than added to the new one; negative values become 0.
		set { Refresh(); _globalTimer = Mathf.Max(0, value); }
	}

	public float SessionTimer
	{
		get { Refresh(); return _sessionTimer; }
		set { Refresh(); _sessionTimer = Mathf.Max(0, value); }
	}

	public override string ToString()
	{
		Refresh();
		// Clamping to TimeSpan's range keeps FromSeconds from overflowing. Hours print as total
		// hours, so 90000 s prints 25:00:00:000.
		System.TimeSpan globalTimeSpan = System.TimeSpan.FromSeconds(Mathf.Clamp(_globalTimer, (float)System.TimeSpan.MinValue.TotalSeconds, (float)System.TimeSpan.MaxValue.TotalSeconds));
		System.TimeSpan sessionTimeSpan = System.TimeSpan.FromSeconds(Mathf.Clamp(_sessionTimer, (float)System.TimeSpan.MinValue.TotalSeconds, (float)System.TimeSpan.MaxValue.TotalSeconds));
		return string.Format("Global => {0:D2}:{1:D2}:{2:D2}:{3:D3} | Session => {4:D2}:{5:D2}:{6:D2}:{7:D3}",
			Mathf.FloorToInt((float)globalTimeSpan.TotalHours), globalTimeSpan.Minutes, globalTimeSpan.Seconds, globalTimeSpan.Milliseconds,
			Mathf.FloorToInt((float)sessionTimeSpan.TotalHours), sessionTimeSpan.Minutes, sessionTimeSpan.Seconds, sessionTimeSpan.Milliseconds
		);
	}

	protected void Refresh()
	{
		if (Started)
		{
			float currentTime = Time.realtimeSinceStartup;
			float timeInterval = currentTime - _lastRefreshTime;
			_globalTimer += timeInterval;
			_sessionTimer += timeInterval;
			_lastRefreshTime = currentTime;
		}
	}
}

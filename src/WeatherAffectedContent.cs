/*
 * Shows or hides its GameObject according to the weather. It subscribes to the weather manager's
 * change event in Awake and applies the current weather immediately. It unsubscribes in OnDestroy.
 */
using UnityEngine;

public class WeatherAffectedContent : TPBehavior
{
	#region Variables
	[System.Serializable] 
	public class WeatherAffectedContentDebug
	{
		
	}
	#endregion

	#region Variables
	[SerializeField] 
	protected bool _sun;
	[SerializeField] 
	protected bool _rain;
	[SerializeField] 
	protected bool _arid;
	[SerializeField] 
	protected bool _storm;
	[Space(10f)]
	public WeatherAffectedContentDebug DbgDataWeatherAffectedContent;
	#endregion
	#region Methods
	#region Unity Methods
	protected override void Awake()
	{
		base.Awake();
		// Without a DayManager nothing subscribes, and the object keeps its scene-authored active
		// state.
		if(DayManager.Get(true) == null){
			return;
		}
		// The listener lives on an external event, so it keeps firing even while this object is
		// inactive and can reactivate it.
		DayManager.Get()._WeatherManager._OnWeatherChanged.AddListener(UpdateWeatherAffectedContent);
		UpdateWeatherAffectedContent(DayManager.Get()._WeatherManager.Weather);
	}
	protected void OnDestroy()
	{
		if(DayManager.Get(true) != null){
			DayManager.Get()._WeatherManager._OnWeatherChanged.RemoveListener(UpdateWeatherAffectedContent);
		}
	}
	public void UpdateWeatherAffectedContent(E_Weather weather)
	{
		bool init;

		switch (weather)
		{
			case E_Weather.Rain:
				init = _rain;
				break;
			case E_Weather.Drought:
				init = _arid;
				break;
			case E_Weather.Storm:
				init = _storm;
				break;
			// Any weather not listed above, sun included, uses _sun.
			default:
				init = _sun;//Sun as default
				break;
		}
		gameObject.SetActive(init);
	}
	#region Debug
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#endregion
	#endregion
	#endregion
}

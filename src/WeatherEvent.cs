using UnityEngine;

/// <summary>
/// Serializable UnityEvent carrying an E_Weather to its listeners.
/// </summary>
[System.Serializable]
public class WeatherEvent : UnityEngine.Events.UnityEvent<E_Weather>
{

}

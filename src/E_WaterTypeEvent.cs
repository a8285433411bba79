/*
 * Serializable UnityEvent carrying an E_WaterType to its listeners.
 */
using UnityEngine;

[System.Serializable]
public class E_WaterTypeEvent : UnityEngine.Events.UnityEvent<E_WaterType>
{

}

/*
 * Serializable UnityEvent passing an int and an E_DryerSlotState to its listeners.
 */
using UnityEngine;

[System.Serializable]
public class DryerSlotStateEvent : UnityEngine.Events.UnityEvent<int, E_DryerSlotState>
{

}

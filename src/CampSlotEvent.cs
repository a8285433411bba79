/*
 * Serializable UnityEvent carrying a CampEntitySlot to its listeners.
 */
using UnityEngine;

[System.Serializable]
public class CampSlotEvent : UnityEngine.Events.UnityEvent<CampEntitySlot>
{

}

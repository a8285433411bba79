/*
 * Serializable UnityEvent carrying a single int to its listeners.
 */
using UnityEngine;

[System.Serializable]
public class DayTimeEvent : UnityEngine.Events.UnityEvent<int>
{
}

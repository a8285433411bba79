/*
 * Serializable UnityEvent passing a DataInventoryEntry and an int to its listeners.
 */
using UnityEngine;

[System.Serializable]
public class DataInventoryEntryOffsetEvent : UnityEngine.Events.UnityEvent<DataInventoryEntry, int>
{

}

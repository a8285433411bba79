/*
 * Serializable UnityEvent carrying a CharactersSideBar.SortingData to its listeners.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class SortingDataEvent : UnityEvent<CharactersSideBar.SortingData>
{

}

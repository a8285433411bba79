/*
 * Serializable UnityEvent passing a GardenSeed and a float to its listeners.
 */
using UnityEngine;

[System.Serializable]
public class GardenGrowthEvent : UnityEngine.Events.UnityEvent<GardenSeed, float>
{

}

/*
 * Serializable UnityEvent carrying a DataTrait to its listeners.
 */
using UnityEngine;

[System.Serializable]
public class TraitEvent : UnityEngine.Events.UnityEvent<DataTrait>
{

}

/*
 * Serializable UnityEvent carrying a CampEntityAction to its listeners.
 */
using UnityEngine;

[System.Serializable]
public class CampEntityActionEvent : UnityEngine.Events.UnityEvent<CampEntityAction>
{

}

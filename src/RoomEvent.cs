/*
 * Serializable UnityEvent carrying a Room to its listeners.
 */
using UnityEngine;

[System.Serializable]
public class RoomEvent : UnityEngine.Events.UnityEvent<Room>
{

}

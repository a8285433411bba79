/*
 * Serializable UnityEvent carrying a CharacterEntity to its listeners.
 */
using UnityEngine;

[System.Serializable]
public class CharacterEntityEvent : UnityEngine.Events.UnityEvent<CharacterEntity>
{

}

/*
 * Serializable UnityEvent carrying a DataSkill to its listeners.
 */
using UnityEngine;

[System.Serializable]
public class DataSkillEvent : UnityEngine.Events.UnityEvent<DataSkill>
{

}

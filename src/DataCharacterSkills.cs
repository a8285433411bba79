/*
 * ScriptableObject asset that holds a serialized list of character skill entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataCharacterSkills : ScriptableObject
{
	public List<DataCharacterSkill> Skills;
}

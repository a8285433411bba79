/*
 * Sets a named game flag to a fixed boolean when executed, always reporting success. It has a zero
 * value range and no skill multiplier, and the skill check id and related options go only to the
 * base effect.
 */
using System.Collections.Generic;

public class DataUIE_SetFlag : DataUsableItemEffect
{
	protected readonly string _flagId;
	protected readonly bool _newVal;

	public DataUIE_SetFlag(string flagId, bool newVal, string skillCheckId, bool invertedSkillCheck = false, bool addXpToSkill = true, string targetType = null, bool addlnjuryIfInjured = false)
		: base(UnityEngine.Vector2.zero, null, skillCheckId, invertedSkillCheck, addXpToSkill, targetType, addlnjuryIfInjured, false)
	{
		_flagId = flagId;
		_newVal = newVal;
	}

	public DataUIE_SetFlag(string flagId, bool newVal)
		: this(flagId, newVal, null, false)
	{
	}

	protected override bool OnExecute(List<CharacterEntity> targets)
	{
		CActionEffect.SetFlag(_flagId, _newVal);
		return true;
	}
}

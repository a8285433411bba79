/*
 * Changes only the first target's opinion of the second target, using a value computed with the
 * second target alone. Any targets beyond the first two are ignored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class DataUIE_AddToOpinionUnilateral : DataUsableItemEffect
{
	public DataUIE_AddToOpinionUnilateral(Vector2 valueRange, string skillMultiplierId, string skillCheckId, bool invertedSkillCheck = false, bool addXpToSkill = true, string targetType = null, bool addlnjuryIfInjured = false)
		: base(valueRange, skillMultiplierId, skillCheckId, invertedSkillCheck, addXpToSkill, targetType, addlnjuryIfInjured, false)
	{
		_bonusType = E_BonusType.TowardsPositive;
	}

	public DataUIE_AddToOpinionUnilateral(Vector2 valueRange)
		: this(valueRange, null, null, false)
	{
	}

	protected override bool OnExecute(List<CharacterEntity> targets)
	{
		// Fails unless the first two slots hold two distinct, non-null, living characters.
		if (targets == null || targets.Count < 2 || targets[0] == null || targets[0]._IsDead ||
			targets[1] == null || targets[1]._IsDead || targets[0] == targets[1])
		{
			return false;
		}
		CActionEffect.AddToCharacterOpinion(targets[0], targets[1].name, GetValue(new List<CharacterEntity>() { targets[1] }));

		return true;
	}
}

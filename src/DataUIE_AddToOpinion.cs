/*
 * Changes mutual opinion between every pair of living targets. For each unordered pair, each
 * character's opinion of the other changes by a value computed with only the other character as
 * the target.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class DataUIE_AddToOpinion : DataUsableItemEffect
{
	public DataUIE_AddToOpinion(Vector2 valueRange, string skillMultiplierId, string skillCheckId, bool invertedSkillCheck = false, bool addXpToSkill = true, string targetType = null, bool addlnjuryIfInjured = false)
		: base(valueRange, skillMultiplierId, skillCheckId, invertedSkillCheck, addXpToSkill, targetType, addlnjuryIfInjured, false)
	{
		_bonusType = E_BonusType.TowardsPositive;
	}

	public DataUIE_AddToOpinion(Vector2 valueRange)
		: this(valueRange, null, null, false)
	{
	}

	protected override bool OnExecute(List<CharacterEntity> targets)
	{
		if (targets == null)
		{
			return false;
		}

		// The outer loop stops one short of the end because j always starts after i. With three
		// live targets A, B and C, the pairs are AB, AC and BC, giving six opinion updates.
		for (int i = 0; i < targets.Count - 1; i++)
		{
			if (targets[i] == null || targets[i]._IsDead)
			{
				continue;
			}

			for (int j = i + 1; j < targets.Count; j++)
			{
				if (targets[j] == null || targets[j]._IsDead)
				{
					continue;
				}
				CActionEffect.AddToCharacterOpinion(targets[i], targets[j].name, GetValue(new List<CharacterEntity>() { targets[j] }));
				CActionEffect.AddToCharacterOpinion(targets[j], targets[i].name, GetValue(new List<CharacterEntity>() { targets[i] }));
			}
		}

		return true;
	}
}

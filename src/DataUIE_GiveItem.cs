/*
 * Gives a quantity of one item, taken from the effect value. The amount is scaled by the item-gain
 * difficulty modifier when a skill multiplier is set, then rounded to an int. Each crit is tested
 * on where the rounded amount falls within the estimated range, after which the item is given and
 * TryExecuteCrit runs.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class DataUIE_GiveItem : DataUsableItemEffect
{
	protected readonly string _itemId;

	public DataUIE_GiveItem(string itemId, Vector2 valueRange, string skillMultiplierId, string skillCheckId, bool invertedSkillCheck = false, bool addXpToSkill = true, string targetType = null, bool addlnjuryIfInjured = false, bool useCampEntityCondition = false)
		: base(valueRange, skillMultiplierId, skillCheckId, invertedSkillCheck, addXpToSkill, targetType, addlnjuryIfInjured, useCampEntityCondition)
	{
		_itemId = itemId;
		_supportCrit = true;
	}

	public DataUIE_GiveItem(string itemId, Vector2 valueRange)
		: this(itemId, valueRange, null, null, false)
	{
	}

	public override string GetAssociatedModifiedSkillId()
	{
		// Reports the skill-check id, not the skill-multiplier id, as the modified skill.
		return _skillCheckId;
	}

	protected override bool OnExecute(List<CharacterEntity> targets)
	{
		float itemAmount = GetValue(targets);
		// Difficulty scaling applies only to positive amounts and only when a skill multiplier is
		// set. A zero or negative amount passes through unscaled.
		if(itemAmount > 0 && !string.IsNullOrEmpty(_skillMultiplierId))
		{
			float itemAmountModifier = 1;
			TPSingleton<Logic>.Get()._DifficultyManager.GetDifficultyModifier(E_DifficultyModifierID.ItemGainMultiplier, ref itemAmountModifier);
			itemAmount *= itemAmountModifier;
		}

		int itemInt = Mathf.RoundToInt(itemAmount);
		if(_supportCrit)
		{
			Vector2 resEst = GetEstimatedResults(targets);
			for(int i = 0; i < _crits.Length; ++i)
			{
				if(_crits[i] != null)
				{
					// Passes the amount's offset from the rounded minimum and the count of
					// possible integer outcomes. For example, an estimate of 2 to 5 with 4 given
					// tests offset 2 out of 4.
					_crits[i].TestDiscreet(itemInt - Mathf.RoundToInt(resEst.x), 1 + Mathf.RoundToInt(resEst.y - resEst.x));
				}
			}
		}
		CActionEffect.GiveItem(_itemId, itemInt, false, GetCritType());
		TryExecuteCrit(targets);
		return true;
	}

	public override Vector2 GetEstimatedResults(List<CharacterEntity> targets)
	{
		// Mirrors OnExecute: the range times the total bonus multiplier, then difficulty scaling
		// on positive bounds only, then each bound rounded. For example, 2.6 to 4.4 becomes 3 to
		// 4.
		Vector2 returnVec = _modifiedValueRange * GetTotalBonusMultiplier(targets, false, false);

		if(!string.IsNullOrEmpty(_skillMultiplierId))
		{
			float itemAmountModifier = 1;
			TPSingleton<Logic>.Get()._DifficultyManager.GetDifficultyModifier(E_DifficultyModifierID.ItemGainMultiplier, ref itemAmountModifier);
			if(returnVec.x > 0)
			{
				returnVec.x *= itemAmountModifier;
			}
			if(returnVec.y > 0)
			{
				returnVec.y *= itemAmountModifier;
			}
		}

		returnVec.x = Mathf.Round(returnVec.x);
		returnVec.y = Mathf.Round(returnVec.y);
		return returnVec;
	}

	public override string GetEffectContentId()
	{
		return _itemId;
	}

	public override string GetEffectContentName()
	{
		DataItem dataItem = DataLookup.GetItem(_itemId);
		if(dataItem == null)
		{
			// A missing item shows a placeholder name instead of failing.
			return "[FF00FF]ItemNotFound";
		}
		return dataItem._Name;
	}
}

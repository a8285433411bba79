/*
 * Gives water supplies of one water type, rounding values to quarter units both when executing and
 * when previewing. Crit tests work in quarter steps: the value and the estimate are scaled by 4,
 * so each quarter counts as one discrete outcome.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class DataUIE_GiveWater : DataUsableItemEffect
{
	private E_WaterType _waterType;

	public DataUIE_GiveWater(Vector2 valueRange, string skillMultiplierId, string skillCheckId, bool invertedSkillCheck = false, bool addXpToSkill = true, string targetType = null, bool addlnjuryIfInjured = false)
		: base(valueRange, skillMultiplierId, skillCheckId, invertedSkillCheck, addXpToSkill, targetType, addlnjuryIfInjured, false)
	{
		_supportCrit = true;
	}

	/// <summary>
	/// Like the first constructor, this leaves _waterType at the enum's default value.
	/// </summary>
	public DataUIE_GiveWater(Vector2 valueRange)
		: this(valueRange, null, null, false)
	{
	}

	public DataUIE_GiveWater(E_WaterType waterType, Vector2 valueRange, string skillMultiplierId, string skillCheckId, bool invertedSkillCheck = false, bool addXpToSkill = true, string targetType = null, bool addlnjuryIfInjured = false)
		: base(valueRange, skillMultiplierId, skillCheckId, invertedSkillCheck, addXpToSkill, targetType, addlnjuryIfInjured, false)
	{
		_supportCrit = true;
		_waterType = waterType;
	}

	public DataUIE_GiveWater(E_WaterType waterType, Vector2 valueRange)
		: this(waterType, valueRange, null, null, false)
	{
	}

	protected override bool OnExecute(List<CharacterEntity> targets)
	{
		float resValue = GetValue(targets);
		if(_supportCrit)
		{
			// Scaling by 4 turns quarter-unit values into whole steps. For example, an estimate of
			// 1 to 2 and a value of 1.5 test offset 2 out of 5 possible steps.
			Vector2 resEst = GetEstimatedResults(targets) * 4f;
			for(int i = 0; i < _crits.Length; ++i)
			{
				if(_crits[i] != null)
				{
					_crits[i].TestDiscreet(Mathf.RoundToInt(resValue * 4f - resEst.x), 1 + Mathf.RoundToInt(resEst.y - resEst.x));
				}
			}
		}
		CActionEffect.GiveWaterSupplies(_waterType, resValue, GetCritType());
		TryExecuteCrit(targets);
		return true;
	}

	protected override float GetValue(List<CharacterEntity> targets)
	{
		// Rounds to a quarter so execution hands out the same granularity the preview shows.
		return TPHelpers.RoundToQuarter(base.GetValue(targets));
	}

	public override string GetEffectContentId()
	{
		return _waterType.ToString();
	}

	public override string GetEffectContentName()
	{
		return WaterSupplies.GetWaterTypeName(_waterType);
	}

	public override Vector2 GetEstimatedResults(List<CharacterEntity> targets)
	{
		// Unlike item giving, no difficulty modifier is applied here. The bounds are only
		// bonus-scaled and quarter-rounded.
		Vector2 returnVec = _modifiedValueRange * GetTotalBonusMultiplier(targets, false, false);

		returnVec.x = TPHelpers.RoundToQuarter(returnVec.x);
		returnVec.y = TPHelpers.RoundToQuarter(returnVec.y);

		return returnVec;
	}
}

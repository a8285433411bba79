/*
 * A water-giving effect that uses the raw character count as its actor multiplier. Its opinion and
 * skill multipliers are zero, and it ignores camp entity condition and attrition updates.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class DataUIE_GiveWaterCampEntityActionAmmo : DataUIE_GiveWater
{
	public DataUIE_GiveWaterCampEntityActionAmmo(E_WaterType waterType, Vector2 valueRange)
		: base(waterType, valueRange, null, null, false)
	{
	}

	protected override float GetNbActorsBonusMultiplier(List<CharacterEntity> characters)
	{
		// No null check is made here. For example, two characters give a multiplier of 2.
		return characters.Count;
	}

	protected override float GetOpinionMultiplier(List<CharacterEntity> characters)
	{
		return 0f;
	}

	protected override float GetSkillMultiplier(List<CharacterEntity> characters, bool addXpToSkill = true)
	{
		return 0f;
	}

	public override void UpdateCampEntityCondition(float condition)
	{
		//Nothing to do
	}

	public override void UpdateCampEntityAttrition(float attrition)
	{
		//Nothing to do
	}
}

/*
 * Adds progress to the recipe currently selected in the crafting system for one craft type. The
 * base effect value is scaled by the difficulty's craft-speed multiplier before it is passed to
 * CActionEffect.AddToCraft.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class DataUIE_AddToCrafting : DataUsableItemEffect
{
	private E_CraftTargetType _craftType;

	public DataUIE_AddToCrafting(Vector2 valueRange, string skillMultiplierId, string skillCheckId, bool invertedSkillCheck = false, bool addXpToSkill = true, string targetType = null, bool addlnjuryIfInjured = false, bool useCampEntityCondition = false)
		: base(valueRange, skillMultiplierId, skillCheckId, invertedSkillCheck, addXpToSkill, targetType, addlnjuryIfInjured, useCampEntityCondition)
	{
		_bonusType = E_BonusType.TowardsPositive;
	}

	/// <summary>
	/// This shortcut constructor has no skill multiplier or skill check. It is the only constructor
	/// that sets _craftType, so the first constructor leaves it at the enum's default value.
	/// </summary>
	public DataUIE_AddToCrafting(Vector2 valueRange, E_CraftTargetType craftType)
		: this(valueRange, null, null, false)
	{
		_craftType = craftType;
	}

	protected override bool OnExecute(List<CharacterEntity> targets)
	{
		if(targets == null)
		{
			return false;
		}

		// With no selected recipe there is nothing to add progress to, so the effect reports
		// failure.
		if(TPSingleton<Crafting>.Get().GetCurrentSelectedRecipe(_craftType) == null)
		{
			return false;
		}

		CActionEffect.AddToCraft(TPSingleton<Crafting>.Get().GetCurrentSelectedRecipe(_craftType), GetValue(targets));
		// Returns true once progress is added.
		return true;
	}

	protected override float GetValue(List<CharacterEntity> targets)
	{
		// Starts at 1 so the value passes through unchanged if the difficulty manager does not set
		// the ref. For example, a modifier of 1.5 on a base value of 4 yields 6.
		float craftSpeedModifierValue = 1;
		TPSingleton<Logic>.Get()._DifficultyManager.GetDifficultyModifier(E_DifficultyModifierID.CraftSpeedMultiplier, ref craftSpeedModifierValue);


		return craftSpeedModifierValue * base.GetValue(targets);
	}

}

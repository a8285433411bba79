/*
 * Adds the effect value to fire intensity and passes _canIgniteFire through to
 * CActionEffect.AddToFireIntensity.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_AddToFireIntensity : DataUsableItemEffect
{
	private bool _canIgniteFire;

	public DataUIE_AddToFireIntensity(Vector2 valueRange, bool canIgniteFire)
		: base(valueRange, null, null, false, true, null, false, false)
	{
		_bonusType = E_BonusType.None;
		_canIgniteFire = canIgniteFire;
	}

	protected override bool OnExecute(List<CharacterEntity> targets)
	{
		CActionEffect.AddToFireIntensity(GetValue(targets), _canIgniteFire);
		return true;
	}

	public override Vector2 GetEstimatedResults(List<CharacterEntity> targets)
	{
		// The preview is the modified value range as it stands, with no bonus multiplier applied.
		return _modifiedValueRange;
	}

	public override string GetEffectContentId()
	{
		return "FireIntensity";
	}
}

/*
 * Item effect whose bonus type leans towards positive values; it adds the value from GetValue to
 * dog affection and can preview a rounded range.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_AddToDogAffection : DataUsableItemEffect
{
    public DataUIE_AddToDogAffection( Vector2 valueRange) : base( valueRange)
    {
        _bonusType = E_BonusType.TowardsPositive;
    }    

    protected override bool OnExecute( List<CharacterEntity> targets)
    {
        CActionEffect.AddToDogAffection( GetValue( targets));
        return true;
    }

    /// <summary>
    /// Both bounds are scaled by the targets' total bonus multiplier, then rounded; for example,
    /// (2,5) with a multiplier of 1.2 gives (2.4,6), which becomes (2,6).
    /// </summary>
    public override Vector2 GetEstimatedResults( List<CharacterEntity> targets)
    {
        Vector2 rangeBonus = _modifiedValueRange * GetTotalBonusMultiplier( targets);
        rangeBonus.x = Mathf.Round( rangeBonus.x);
        rangeBonus.y = Mathf.Round( rangeBonus.y);
        return rangeBonus;
    }
}

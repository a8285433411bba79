using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The base value is 1, scaled by bonuses toward the positive side.
/// </summary>
public class DataUIE_CareForTheSheeps : DataUsableItemEffect
{
    protected int _parcelNumber;

    public DataUIE_CareForTheSheeps() : base( Vector2.one)
    {
        _bonusType = E_BonusType.TowardsPositive;
    }    

    protected override bool OnExecute( List<CharacterEntity> targets)
    {
        CActionEffect.CareForTheSheeps( GetValue( targets));
        return true;
    }

    public override Vector2 GetEstimatedResults( List<CharacterEntity> targets)
    {
        // A negative bound would grow worse under the bonus, so the computation is inverted for
        // it.
        return new Vector2( _modifiedValueRange.x * GetTotalBonusMultiplier( targets, false, _modifiedValueRange.x < 0)
                    , _modifiedValueRange.y * GetTotalBonusMultiplier( targets, false, _modifiedValueRange.y < 0));  // force inverting if value in that bound is negative, since higher is better in these cases
    }
}

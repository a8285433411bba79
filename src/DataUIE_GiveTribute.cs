/*
 * Item effect with no bonus type that stores a ratio in both range bounds and passes GetValue's
 * result to GiveTribute.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_GiveTribute : DataUsableItemEffect
{
    public DataUIE_GiveTribute( float ratio) : base( ratio * Vector2.one)
    {
        _bonusType = E_BonusType.None;
    }    

    protected override bool OnExecute( List<CharacterEntity> targets)
    {
        CActionEffect.GiveTribute( GetValue( targets));
        return true;
    }
}

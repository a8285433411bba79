/*
 * Item effect with no bonus type that passes the value from GetValue for the targets to
 * CActionEffect.AddToAnimosity.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_AddToAnimosity : DataUsableItemEffect
{
    public DataUIE_AddToAnimosity( Vector2 valueRange) : base( valueRange)
    {
        _bonusType = E_BonusType.None;
    }    

    protected override bool OnExecute( List<CharacterEntity> targets)
    {
        CActionEffect.AddToAnimosity( GetValue( targets));
        return true;
    }
}

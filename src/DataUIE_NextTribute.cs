/*
 * Item effect with no bonus type and a zero range that advances to the next tribute.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_NextTribute : DataUsableItemEffect
{
    public DataUIE_NextTribute() : base( Vector2.zero)
    {
        _bonusType = E_BonusType.None;
    }    

    protected override bool OnExecute( List<CharacterEntity> targets)
    {
        CActionEffect.NextTribute();
        return true;
    }
}

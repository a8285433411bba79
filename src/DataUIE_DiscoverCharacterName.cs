/*
 * Item effect with no bonus type that reveals the name of each given character.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_DiscoverCharacterName : DataUsableItemEffect
{
    public DataUIE_DiscoverCharacterName() : base( Vector2.zero)
    {
        _bonusType = E_BonusType.None;
    }    

    protected override bool OnExecute( List<CharacterEntity> targets)
    {
        // Null targets make the effect fail; null entries in the list are skipped.
        if ( targets == null)
            return false;

        for ( int i = 0; i < targets.Count; ++i)
        {
            if ( targets[ i] != null)
                CActionEffect.DiscoverCharacterName( targets[ i]);
        }
        return true;
    }
}

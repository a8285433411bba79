/*
 * Item effect built with the "CurrentActor" target type and no XP, which kills the entity with the
 * stored id in the current room.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_KillEntityInCurrentRoom : DataUsableItemEffect
{
    protected readonly string _entityId;
    public DataUIE_KillEntityInCurrentRoom( string entityId )
    : base( Vector2.zero, null, null, false, false, "CurrentActor", false, false)
    {
        _entityId = entityId;
    }

    protected override bool OnExecute( List<CharacterEntity> targets)
    {
        // Only null targets make it fail; the targets are otherwise unused.
        if ( targets == null)
            return false;

        CActionEffect.KillEntityInCurrentRoom( _entityId);
        return true;
    }
}

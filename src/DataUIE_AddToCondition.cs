/*
 * Item effect that finds a camp entity by the id given at construction and adds the value from
 * GetValue to that entity's condition, using the standard bonus type.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_AddToCondition : DataUsableItemEffect
{
    protected Vector2 _amount;
    protected string _campEntity;

    public DataUIE_AddToCondition( Vector2 rangeAmount, string campEntityId) : base( rangeAmount)
    {
        _amount = rangeAmount;
        _campEntity = campEntityId;

        _bonusType = E_BonusType.Standard;
    }

    protected override bool OnExecute( List<CharacterEntity> targets)
    {
        CampEntity campEntity = TPSingleton<Logic>.Get( false).GetCampEntity( _campEntity);
        // An unknown camp entity id makes the effect report failure and change nothing.
        if ( campEntity == null)
        {
            return false;
        }

        CActionEffect.AddToEntityCondition( campEntity, GetValue( targets));
        
        return true;
    }
}

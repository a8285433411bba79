/*
 * Item effect that hands its battle id and the targets to BattleLauncher.SetBattle and succeeds
 * only when that call does.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_RegisterBattle : DataUsableItemEffect
{
    protected string _battleID;

    public DataUIE_RegisterBattle( string battleID) : base( Vector2.zero)
    {
        _battleID = battleID;
    }
    
    protected override bool OnExecute( List<CharacterEntity> targets)
    {
        return TPSingleton<BattleLauncher>.Get( false).SetBattle( _battleID, targets);
    }
}

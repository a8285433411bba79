/*
 * Applies the effects list named by EffectsListId to the actors, then runs the base use-count and
 * removal handling.
 */
using System.Collections.Generic;
using UnityEngine;

public class CA_ApplyEffectsList : CAction
{
    [Header("CA_ApplyEffectsList specific options")]
    public string EffectsListId = null;
    public override void Execute(List<CharacterEntity> actors)
    {
        CActionEffect.ApplyEffectsList(actors, EffectsListId);
        base.Execute(actors);
    }
}

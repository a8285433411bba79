/*
 * Item effect that adds, or removes when the flag is set, every listed trait on every target. Its
 * value range is zero, and it reports the trait ids as its content id.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_AddTrait : DataUsableItemEffect
{
    protected bool _remove;
    protected string[] _traitIDs;

    public DataUIE_AddTrait( bool toRemove, params string[] traitIDs) : base( Vector2.zero)
    {
        _traitIDs = traitIDs;
        _remove = toRemove;
    }
    
    protected override bool OnExecute( List<CharacterEntity> targets)
    {
        // A null or empty target list makes the effect fail.
        if ( targets == null || targets.Count == 0)
            return false;

        foreach ( CharacterEntity target in targets)
        {
            foreach ( string traitID in _traitIDs)
                CActionEffect.AddTraitToCharacter( target, traitID, _remove);
        }

        return true;
    }

    /// <summary>
    /// Joins the trait ids with '|', so ids X and Y give "X|Y"; with no ids, it returns null rather
    /// than an empty string.
    /// </summary>
    public override string GetEffectContentId()
    {
        int i;
        string traitIds = string.Empty;
        for ( i = 0; i < _traitIDs.Length; ++i)
        {
            if ( traitIds != string.Empty)
            {
                traitIds = traitIds + "|" + _traitIDs[ i];
            }
            else
            {
                traitIds = _traitIDs[ i];
            }
        }
        if ( traitIds != string.Empty)
        {
            return traitIds;
        }
        return null;
    }
}

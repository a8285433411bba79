/*
 * Item effect that starts the titled dialogue, with the first target as its character or with
 * none.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_StartDialogue : DataUsableItemEffect
{
    protected string _dialogueTitle;

    public DataUIE_StartDialogue( string dialogueTitle) : base( Vector2.zero)
    {
        _dialogueTitle = dialogueTitle;
    }
    
    protected override bool OnExecute( List<CharacterEntity> targets)
    {
        // With a non-null list, the first target is passed; a null list starts the dialogue with
        // no character.
        if ( targets != null)
        {
            CActionEffect.StartDialogue( _dialogueTitle, targets[0]);
        }
        else
        {
            CActionEffect.StartDialogue( _dialogueTitle, null);
        }
        
        return true;
    }
}

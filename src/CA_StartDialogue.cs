/*
 * Starts a dialogue when executed, shown with the first actor if there is one. The title is either
 * the override, or is built from the owner's name and this action's Index under the entities'
 * dialogue root, with an optional subfolder.
 */
using System.Collections.Generic;
using UnityEngine;

public class CA_StartDialogue : CAction
{
    #region Member Variables
    [Header("CA_StartDialogue specific options")]
    [SerializeField]
    [Tooltip("If the dialogue associated to this CAction is not located at the root the entities' dialogues' folder (VALIDATED/RoomEntities), use this field to add the subfolder info.\n" +
        "\n" +
        "e.g. for a dialogue in 'VALIDATED/RoomEntities/Runes' just type 'Runes' in here.")]
    protected string _dialogueTitleFolder = null;
    [SerializeField]
    [Tooltip("Use this field to override the automatic process of looking for a dialogue with a generated ID, and instead look for a specific given dialogue (by title, not ID!)")]
    protected string _dialogueTitleOverride = null;
    #endregion


    public override void Execute(List<CharacterEntity> actors)
    {
        string dialTitle = string.IsNullOrEmpty(_dialogueTitleOverride) ? _DialogueTitle : _dialogueTitleOverride;
        // Passes null as the actor when the list is null or empty, as happens when the actor
        // choice popup is off.
        CActionEffect.StartDialogue(dialTitle, (actors != null && actors.Count > 0) ? actors[0] : null);

        base.Execute(actors);
    }

    #region Accessors & GetSet
    /// <summary>
    /// Example: owner "Well", Index 1 and folder "Runes" give
    /// "VALIDATED/RoomEntities/Runes/Well/1". With no folder, the result is
    /// "VALIDATED/RoomEntities/Well/1".
    /// </summary>
    protected string _DialogueTitle => string.Format("{0}{1}/{2}/{3}", "VALIDATED/RoomEntities", _DialogueFolder, _OwnerEntity.name, Index);
    protected string _DialogueFolder => string.IsNullOrEmpty(_dialogueTitleFolder) ? string.Empty : string.Format("/{0}", _dialogueTitleFolder);
    #endregion
}

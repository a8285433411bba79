/*
 * Sends the owning character to the camp entity named by TargetEntityId, without an actor choice.
 * Execute checks that the owner is a CharacterEntity. It then starts a coroutine that waits for
 * the actions popup to close, clears the highlighted selection and waits a frame before the
 * transfer. The base use-count rules are applied immediately, before that transfer. The action is
 * offered only while the target exists and has a free slot, and the condition tooltip explains the
 * missing slot otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CA_SendToCampEntity : CAction
{
    public bool ComputeName = false;
    #region Public Member Variables
    [Header("CA_SendToCampEntity specific options")]
    public string TargetEntityId = "Shelter";
    #endregion

    #region Init
    protected override void Awake()
    {
        base.Awake();
        _ShowActorChoicePopup = false;
    }
    #endregion

    public override void Execute(List<CharacterEntity> actors)
    {
        CharacterEntity ownerAsCharacter = _OwnerEntity as CharacterEntity;

        if (ownerAsCharacter == null)
        {
            TPDebug.LogError(string.Format("This action is supposed to be used on CharacterEntities only, but owner ({0}) isn't one! Aborting...", _OwnerEntity), this);
            return;
        }

        // The coroutine runs on this component, so the send happens later, after base.Execute
        // below has already run.
        StartCoroutine(SendToCamp(ownerAsCharacter));

        base.Execute(actors);
    }

    public override bool AreConditionsMet()
    {
        CampEntity targetEntity = Logic.Get().GetCampEntity(TargetEntityId);
        return base.AreConditionsMet() && targetEntity != null && targetEntity._AvailableSlots.Count > 0;
    }

    IEnumerator SendToCamp(CharacterEntity ownerAsCharacter)
    {
        yield return Logic.Get().PopupsRef.CActionsPopup.WaitForClosure();

        EntityHighligther.Get().Select(null);
        yield return new UnityEngine.WaitForEndOfFrame();

        CActionEffect.SendCharacterToCampEntity(ownerAsCharacter, TargetEntityId);
    }

    /// <summary>
    /// With ComputeName on, the target's name is appended in brackets after the base name. That
    /// name is looked up through CampRoom, not through Logic.GetCampEntity as in the condition
    /// checks.
    /// </summary>
    public override string _Name => ComputeName ? string.Format("{0} [{1}]", base._Name, Logic.Get().CampRoom.GetCampEntity(TargetEntityId)._Name) : base._Name;

    public override string GetConditionTooltipText()
    {
        string output = base.GetConditionTooltipText();

        CampEntity targetEntity = Logic.Get().GetCampEntity(TargetEntityId);
        if (targetEntity == null || targetEntity._AvailableSlots.Count <= 0)
        {
            // A newline is added only when condition text already exists to separate from the
            // no-slot message.
            if (string.IsNullOrEmpty(output))
            {
                output = string.Empty;
            }
            else
            {
                output += "\n";
            }
            output += Localization.Get("TOOLTIP_CAction_SendToCampEntity_NoSlotAvailable");

        }

        return output;
    }
}

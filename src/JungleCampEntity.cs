/*
 * Refreshes the HUD and the exploration skill check while a character is dragged over this entity.
 * It forwards skill changes only for the action's associated skill or Stealth.
 */
using System;
using UnityEngine;
using CydaRex;
using DG.Tweening;
using UnityEngine.Events;

public class JungleCampEntity : CampEntity
{
  // ---------------------------------------- //
  // METHODS

  public override void RefreshHudInfoOnDraggedChar(CampEntitySlot slot)
  {
    this.DisplayHudInfo(true);
    if (this._hudInfo == null) { return; }

    // When dragging a char, simply displays the info in the hudInfoIcon if he's not assigned
    for (Int32 i = 0; i < this._Slots.Count; i++)
    {
      // A character already assigned here who is hovering leaves the HUD and skill check
      // unchanged.
      if (this._Slots[i]._RealAssignedCharacter == slot.AssignedCharacter && slot._IsCharacterOver) { return; }
    }
    this._hudInfo.RefreshHudInfoOnDraggedChar(slot);
    ((ExplorationEntityAction)(this._Action as CampEntityChangingAction).CurrentAction).UpdateSkillCheck(); // Refreshes skill effect
  }

  public override void OnAssignedCharacterSkillChange(DataSkill skill)
  {
    // The associated skill is matched by reference and Stealth by name; any other skill change is
    // ignored.
    if (skill == this._Action._AssociatedSkill || skill._Name == "Stealth") { this._OnAssignedCharacterSkillChange.Invoke(); }
  }

  protected override void DebugInputs()
  {
    base.DebugInputs();
  }

#pragma warning disable 0169
  [Serializable] // EO DebugData
  public new class WorkshopCampEntityDebug
  {
  }
#pragma warning restore 0169
}

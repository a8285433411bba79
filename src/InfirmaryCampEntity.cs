/*
 * Runs the medical tent, with one medic slot and several patient slots. Executing the action
 * raises each patient's opinion of the medic, spends ammo on the patients, applies the main action
 * to all assigned characters, applies the medic action, and then counts a medic usage. The tent
 * needs to act only when a medic is present, at least one other character is assigned, ammo
 * suffices, and healing can still change something: a trait still held or a positive state above
 * zero.
 */
using System;
using UnityEngine;
using CydaRex;
using DG.Tweening;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class InfirmaryCampEntity : CampEntity
{
  // ---------------------------------------- //
  // Inspector config

  [Space]
  [SerializeField] protected Vector2 _opinionBonusTowardMedic;

  [Header("Slots")]
  [SerializeField] protected CampEntitySlot _medicSlot = null; // The medic, who'll be interacting with the person below him
  [SerializeField] protected CampEntitySlot[] _patientsSlots = null; // The patients
  [Header("Actions")]
  [SerializeField] protected CampEntityAction _actionOnMedic = null;  // Effect on medic
  [SerializeField] protected CampEntityAction _actionAmmo = null;     // Effect that removes ressources from inventory





  // ---------------------------------------- //
  // METHODS

  public CampEntitySlot _MedicSlot { get { return this._medicSlot; } }
  public CampEntityAction _ActionAmmo { get { return this._actionAmmo; } }
  public CampEntityAction _ActionOnMedic { get { return this._actionOnMedic; } }

  /// <summary>
  /// Every non-medic slot holding a character, in slot order; a character filling several slots
  /// appears once per slot. Returns null only when no slot list exists.
  /// </summary>
  public List<CharacterEntity> _AssignedPatients
  {
    get
    {
      if (this._Slots == null) { return null; }
      List<CharacterEntity> patients = new List<CharacterEntity>();
      for (Int32 i = 0; i < this._Slots.Count; i++)
      {
        if (this._Slots[i] != this._MedicSlot && this._Slots[i].AssignedCharacter != null) { patients.Add(this._Slots[i].AssignedCharacter); }
      }
      return patients;
    }
  }

  /// <summary>
  /// Same as _AssignedPatients, but reads each slot's _RealAssignedCharacter instead of
  /// AssignedCharacter.
  /// </summary>
  public List<CharacterEntity> _RealAssignedPatients
  {
    get
    {
      if (this._Slots == null) { return null; }
      List<CharacterEntity> patients = new List<CharacterEntity>();
      for (Int32 i = 0; i < this._Slots.Count; i++)
      {
        if (this._Slots[i] != this._MedicSlot && this._Slots[i]._RealAssignedCharacter != null) { patients.Add(this._Slots[i]._RealAssignedCharacter); }
      }
      return patients;
    }
  }

  public override IEnumerator ExecuteAction()
  {
    List<CharacterEntity> patients = this._AssignedPatients;

    // Links to all not sick
    DataUsableItemEffect opinionEffect = DataUIE.AddToOpinionUnilateral(this._opinionBonusTowardMedic).SetSkillMultiplier("Charisma");
    // The opinion effect is scaled by the Charisma skill and runs once per patient, each paired
    // with the medic.
    for (Int32 i = 0; i < patients.Count; i++) { opinionEffect.Execute(new List<CharacterEntity> { patients[i], this._medicSlot.AssignedCharacter }); }

    // Use bandages or medicalkit
    if (this._actionAmmo != null) { yield return this._actionAmmo.Execute(patients); }

    // Patients effect
    if (this._Action != null) { yield return this._Action.Execute(this._AssignedCharacters); } // Now the sick heal themselves

    // Medic health
    if (this._actionOnMedic != null) { yield return this._actionOnMedic.Execute(new List<CharacterEntity> { this._medicSlot.AssignedCharacter }); }

    this.AddToStatsUsages();
    yield break;
  }

  protected override void AddToStatsUsages()
  {
    if (this._medicSlot.AssignedCharacter != null)
    {
      // The counter key is created at zero on first use so the increment never hits a missing key.
      if (!this._medicSlot.AssignedCharacter._SavedData.Statistics.ActivitiesCount.ContainsKey("MedicalTent_Medic"))
      {
        this._medicSlot.AssignedCharacter._SavedData.Statistics.ActivitiesCount["MedicalTent_Medic"] = 0;
      }
      this._medicSlot.AssignedCharacter._SavedData.Statistics.ActivitiesCount["MedicalTent_Medic"]++;
    }
  }

  public override void RefreshHudInfoOnDraggedChar(CampEntitySlot slot)
  {
    this.DisplayHudInfo(true);
    if (this._hudInfo == null) { return; }

    // When dragging a char, simply displays the info in the hudInfoIcon if he's not the patient
    for (Int32 i = 0; i < this._AssignedPatients.Count; i++)
    {
      // Dragging a character who is already a patient over the tent leaves the HUD unchanged.
      if (this._AssignedPatients[i] == slot._RealAssignedCharacter && slot._IsCharacterOver) { return; }
    }
    this._hudInfo.RefreshHudInfoOnDraggedChar(slot);
  }





  // ---------------------------------------- //
  // NEEDED ABSTRACT METHODS

  public override Boolean _NeedsToExecuteAction
  {
    get
    {
      // At least the medic
      if (!this.gameObject.activeSelf) { return false; }
      // More than one assigned character means a medic plus at least one patient.
      if (this._medicSlot != null && this._medicSlot.AssignedCharacter != null && this._NbAssignedCharacters > 1 && this._ActionHasEnoughAmmo)
      {
        E_TraitType currentTraitType = this.CurrentlyHealedTraitType();
        // With a disease or wound effect, acting is needed if some patient still has that trait
        // type or some positive state can improve; otherwise only the states decide.
        if (currentTraitType != E_TraitType.None) { return !this.ImpactOnTraitWontChange(currentTraitType) || !this._ActionPositivelyImpactedStatesWontChange; }
        return !this._ActionPositivelyImpactedStatesWontChange;
      }
      return false;
    }
  }

  public override String _ActionAmmoId { get { return this._actionAmmo._AmmoId; } }
  public override String _ActionAmmoName { get { return this._actionAmmo._AmmoName; } }
  public override Single _ActionAmmoNeededQuantity
  {
    get
    {
      // A negative ammo index means no ammo is spent.
      if (this._actionAmmo._AmmoIndex < 0) { return 0f; }
      List<CharacterEntity> targets = this._AssignedPatients;
      // The medic is removed from targets when it also sits in a patient slot; Remove drops only
      // its first occurrence.
      if (this._RealAssignedPatients.Contains(this._MedicSlot.AssignedCharacter)) { targets.Remove(this._MedicSlot.AssignedCharacter); }
      // Avoiding double use of bandages/medical kits on 1 patient yay
      CharacterEntity lastChar = null;
      // Only consecutive duplicates are removed; for example, [A, A, B] becomes [A, B]. The index
      // steps back after each removal so the next element is still compared.
      for (Int32 i = 0; i < targets.Count; i++)
      {
        if (lastChar == targets[i])
        {
          targets.RemoveAt(i);
          i--;
        }
        else { lastChar = targets[i]; }
      }
      // The x of the estimate is taken as an absolute value, so a negative amount still yields a
      // positive quantity.
      return Mathf.Abs(this._actionAmmo.GetEstimatedResults(targets, this._actionAmmo._AmmoIndex).x);
    }
  }

  public override Boolean _ActionHasEnoughAmmo
  {
    get
    {
      Single neededQuantity = this._ActionAmmoNeededQuantity;
      return this._actionAmmo.HasEnoughAmmo(neededQuantity);
    }
  }

  public override Vector2 GetActionEstimatedResults(Int32 listElemIndex = 0, List<CharacterEntity> overrideTargets = null)
  {
    if (this._Action == null) { return TPHelpers.__VECTOR2_ERROR; }
    // Results are estimated for the medic alone; neither argument is used.
    return this._Action.GetEstimatedResults(new List<CharacterEntity> { this._MedicSlot.AssignedCharacter }, 0);
  }

  public Boolean ImpactOnTraitWontChange(E_TraitType traitType)
  {
    if (traitType == E_TraitType.None) { return false; }

    foreach (CharacterEntity charEntity in this._AssignedPatients)
    {
      if (charEntity.GetTraitsCountByType(traitType) > 0) { return false; } // Some patients still have a trait of this type
    }
    return true;
  }

  /// <summary>
  /// Scans the action's expected effects in order and returns the first match for Diseases or
  /// Wounds by content id, or None if nothing matches.
  /// </summary>
  public E_TraitType CurrentlyHealedTraitType()
  {
    Int32[] effectIndices = this._Action._ExpectedItemIndices;
    for (Int32 i = 0; i < effectIndices.Length; i++)
    {
      if (this._Action.GetEffectContentId(effectIndices[i]) == E_TraitType.Diseases.ToString()) { return E_TraitType.Diseases; }
      else if (this._Action.GetEffectContentId(effectIndices[i]) == E_TraitType.Wounds.ToString()) { return E_TraitType.Wounds; }
    }
    return E_TraitType.None;
  }

  /// <summary>
  /// Returns false as soon as any patient has a value above zero in a positively impacted state. It
  /// also returns false when no state is positively impacted, so the tent still counts as useful.
  /// It returns true only when positive states exist and every patient is at zero or below in all
  /// of them.
  /// </summary>
  public override Boolean _ActionPositivelyImpactedStatesWontChange
  {
    get
    {
      Int32 nbUninterestingStates = 0;
      for (Int32 i = 0; i < this._Action._ImpactOnStates.Length; i++)
      {
        if (this._Action._ImpactOnStates[i].Impact == E_StateImpact.Positive)
        {
          for (Int32 j = 0; j < this._AssignedPatients.Count; j++) // If any patient had a positive value, we could improve it
          {
            Single stateValue = this._AssignedPatients[j].GetStateValueFromId(this._Action._ImpactOnStates[i].Name);
            if (stateValue > 0f) { return false; }
          }
        }
        else { nbUninterestingStates++; }
      }
      // At this point, all states are of the same type, and the patients were checked for them before => Check if it was only negatives or only neutrals
      if (nbUninterestingStates == this._Action._ImpactOnStates.Length) { return false; } // We only have negative or neutral states => Must be some !
      return true;
    }
  }





  // ================================================== //
  // DEBUG

#pragma warning disable 0169
  [Serializable] // EO DebugData
  public new class InfirmaryCampEntityDebug
  {
  }

  protected override void DebugInputs()
  {
    base.DebugInputs();
  }
#pragma warning restore 0169








}

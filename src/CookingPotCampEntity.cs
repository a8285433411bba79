/*
 * Lets the cooking pot act only while it is active, has assigned characters, has enough fire and
 * has food queued. When time advances, queued food is cleared.
 */
using System;
using System.Linq;
using UnityEngine;
using CydaRex;
using DG.Tweening;
using SpriterDotNetUnity;
using UnityEngine.Events;

public class CookingPotCampEntity : CampEntity
{
  // ---------------------------------------- //
  // CUSTOM METHODS

  public override void Init()
  {
    base.Init();
    Logic.Get().PopupsRef.CookingPopup.Events.OnHide.AddListener(RefreshHUD);
    DayManager.Get()._OnAdvanceTime.AddListener(OnAdvanceTime); // Will reset progress from the day before
  }

  public void RefreshHUD() { if (this._hudInfo != null) this._hudInfo.RefreshContentName(); }

  public override Boolean _NeedsToExecuteAction
  {
    get
    {
      if (!this.gameObject.activeSelf) { return false; }
      return this._HasAssignedCharacters && Cooking.Get()._IsThereEnoughFireToCook && Cooking.Get()._NbFoodToBeCooked > 0;
    }
  }

  void OnAdvanceTime(Boolean advancingTime)
  {
    if (advancingTime)
    {
      // When time starts advancing, queued food is reset if the pot would not act or if it is
      // evening. For example, food queued while no one is assigned is dropped.
      if (!this._NeedsToExecuteAction || DayManager.Get()._IsEvening)
      {
        Cooking.Get().ResetFoodToBeCooked();
      }
    }
  }








  // ---------------------------------------- //
}

/*
 * Ties a camp entity to the recipe that Crafting currently selects for the configured craft type.
 * The entity acts only when the base conditions hold, a recipe is selected, and that recipe has
 * already started or is craftable. An inventory change touching one of the recipe's materials
 * refreshes the HUD.
 */
using System;
using UnityEngine;
using CydaRex;
using DG.Tweening;
using UnityEngine.Events;

public class CraftingCampEntity : CampEntity
{
  // ---------------------------------------- //
  // Inspector config

  [SerializeField] private E_CraftTargetType _craftType;





  // ---------------------------------------- //
  // CLASS METHODS

  protected override void Awake()
  {
    base.Awake();
  }

  public override void Init()
  {
    base.Init();
    Inventory.Get()._OnInventoryChanged.AddListener(OnInventoryChanged);
  }

  public override Boolean _NeedsToExecuteAction
  {
    get
    {
      // The null check must run before GetRecipeCanBeCrafted, which dereferences the recipe; &&
      // short-circuits, so that call never sees null.
      return base._NeedsToExecuteAction && Crafting.Get().GetCurrentSelectedRecipe(this._craftType) != null && this.GetRecipeCanBeCrafted();
    }
  }

  public Boolean GetRecipeCanBeCrafted()
  {
    // Needed to discard recipes that we started to craft
    if (Crafting.Get().GetCurrentSelectedRecipe(this._craftType).CurrentCraftValue > 0) { return true; }
    return Crafting.Get().GetCurrentSelectedRecipe(this._craftType)._IsCraftable;
  }

  public void OnInventoryChanged(DataInventoryEntry entry, Int32 quantity)
  {
    // Skips when no recipe is selected or crafting has already begun, since a started recipe stays
    // actionable whatever the materials.
    if (Crafting.Get().GetCurrentSelectedRecipe(this._craftType) == null || Crafting.Get().GetCurrentSelectedRecipe(this._craftType).CurrentCraftValue > 0) { return; }
    for (Int32 i = 0; i < Crafting.Get().GetCurrentSelectedRecipe(this._craftType)._CraftMaterials.Length; i++)
    {
      if (entry.ItemId == Crafting.Get().GetCurrentSelectedRecipe(this._craftType)._CraftMaterials[i].ItemId && this._hudInfo != null)
      {
        this._hudInfo.RefreshEverything();
      }
    }
  }





  // ================================================== //
  // DEBUG

#pragma warning disable 0169
  [Serializable] // EO DebugData
  public new class WorkshopCampEntityDebug
  {
  }

  protected override void DebugInputs()
  {
    base.DebugInputs();
  }
#pragma warning restore 0169








}

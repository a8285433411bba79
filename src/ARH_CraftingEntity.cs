/*
 * Keeps a camp crafting HUD in step with the recipe currently selected for its craft type. Awake
 * refreshes once, then hooks RefreshCraftingContent to the recipe-change event that matches
 * _craftType, to inventory changes and to both water supply types, so later refreshes follow those
 * events. Each refresh sets the no-recipe, not-enough-resources, efficiency and gauge objects from
 * one craftability flag, then calls RefreshContentName.
 */
using UnityEngine;

public class ARH_CraftingEntity : AutoRefreshingHud_CampEntity {

	#region Properties / Variables
	[SerializeField]
	protected E_CraftTargetType		_craftType;
	[SerializeField]
	protected GameObject			_noRecipeGo;
	[SerializeField]
	protected GameObject			_efficiencyLblContainer;
	[SerializeField]
	protected CraftingGauge			_craftGauge;
	[SerializeField]
	protected GameObject			_notEnoughResourcesGo;
	#endregion


	#region Unity API
	protected override void Awake() {
		base.Awake();
		RefreshCraftingContent();

		// Only Consumable and Item subscribe to a recipe event; any other craft type gets no
		// refresh when the selection changes.
		switch (_craftType) {
			case E_CraftTargetType.Consumable:
				Crafting.Get(false)._OnCurrentlySelectedRecipeChanged.AddListener(RefreshCraftingContent);
				break;
			case E_CraftTargetType.Item:
				Crafting.Get(false)._OnCurrentlySelectedRecipeForgeChanged.AddListener(RefreshCraftingContent);
				break;
		}

		Inventory.Get(false)._OnInventoryChanged.AddListener((_, __) => { RefreshCraftingContent(); });

		WaterSupplies.Get(false).GetSupplies(E_WaterType.NonPotableWater)._OnWaterSuppliesChanged.AddListener(RefreshCraftingContent);
		WaterSupplies.Get(false).GetSupplies(E_WaterType.PotableWater)._OnWaterSuppliesChanged.AddListener(RefreshCraftingContent);
	}
	#endregion


	#region ARH_Consumable
	public override void RefreshEverything() {
		base.RefreshEverything();

		RefreshCraftingContent();
	}

	public void RefreshCraftingContent() {
		DataCraftingRecipe currentRecipe = Crafting.Get(false).GetCurrentSelectedRecipe(_craftType);
		// A null recipe is never craftable; otherwise it counts as craftable when flagged so or
		// when its craft value is above zero, e.g. 0.5 passes even with _IsCraftable false.
		bool recipeCanBeBeCrafted = currentRecipe != null ? (currentRecipe._IsCraftable || currentRecipe.CurrentCraftValue > 0) : false;

		if (_efficiencyLblContainer != null) _efficiencyLblContainer.SetActive(recipeCanBeBeCrafted);
		if (_craftGauge != null) {
			_craftGauge.gameObject.SetActive(recipeCanBeBeCrafted);

			// This object was just activated from the flag, so the recipe is non-null here; the
			// gauge gets the value floored, e.g. 2.7 becomes 2.
			if (_craftGauge.gameObject.activeSelf) {
				_craftGauge.Init(Crafting.Get(false).GetCurrentSelectedRecipe(_craftType), Mathf.FloorToInt(Crafting.Get(false).GetCurrentSelectedRecipe(_craftType).CurrentCraftValue), Crafting.Get(false).GetCurrentSelectedRecipe(_craftType)._CraftDifficulty);
			}
		}
		if (_noRecipeGo != null) _noRecipeGo.SetActive(currentRecipe == null);

		if (_notEnoughResourcesGo != null) _notEnoughResourcesGo.SetActive(!recipeCanBeBeCrafted && currentRecipe != null);

		RefreshContentName();
	}
	#endregion
}

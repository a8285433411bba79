/*
 * A water-requiring button that adds its recipe's output item to the cooking queue when clicked.
 * Its enabled state is recomputed whenever the food to be cooked changes or is cleared, on top of
 * the inherited item and water checks.
 */
using UnityEngine;
using UnityEngine.Events;

public class CookingPrepareRecipeBtn : WaterRequiringBtn
{
	[SerializeField]
	protected DataInventoryEntry _recipeOutputItem;

	#region WaterRequiringBtn methods

	protected override void SubscribeToTargetEvents()
	{
		base.SubscribeToTargetEvents();

		TPSingleton<Cooking>.Get()._OnFoodToBeCookedChanged.AddListener(OnFoodToBeCookedChanged);
		// A clear passes no arguments, so it calls `RefreshState` directly; a change carries an
		// entry and an offset, so it goes through `OnFoodToBeCookedChanged`.
		TPSingleton<Cooking>.Get()._OnFoodToBeCookedCleared.AddListener(RefreshState);
	}

	public override void RefreshState()
	{
		if (_btn == null)
		{
			return;
		}

		// A negative configured quantity makes the button depend on the cooking system already
		// reporting more than zero of this recipe.
		if (_recipeOutputItem.Quantity < 0)
		{
			_btn.isEnabled = _ItemsRequirementsMet && _WaterRequirementsMet && TPSingleton<Cooking>.Get().GetRecipeQuantity(_recipeOutputItem.ItemId) > 0;
		}
		else
		{
			// Otherwise the fire must be strictly above the x component of the fire consumption;
			// for example, a fire value of 5 against an x of 5 keeps the button disabled.
			_btn.isEnabled = _ItemsRequirementsMet && _WaterRequirementsMet && TPSingleton<FireIntensityManager>.Get().Value > TPSingleton<Cooking>.Get()._FireIntensityConsumption.x;
		}
	}

	#endregion

	protected void OnFoodToBeCookedChanged(DataInventoryEntry inventoryEntry, int offset)
	{
		RefreshState();
	}

	#region NGUI callback methods

	public void OnBtnClicked()
	{
		// The configured quantity is passed as it is, negative values included.
		TPSingleton<Cooking>.Get().AddFoodToBeCooked(_recipeOutputItem.ItemId, _recipeOutputItem.Quantity);
	}

	#endregion

	#region DEBUG

	[System.Serializable]
	public class CookingPrepareRecipeBtnDebug
	{

	}

	public CookingPrepareRecipeBtnDebug DbgDataCookingPrepareRecipeBtn;

	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

	#endregion
}

/*
 * Tracks progress on camp-upgrade recipes and forged-item recipes and mirrors it in a
 * SavedData_Craft object. Load swaps in saved data, and Init, run from Start, pushes its stored
 * values into the recipe tables and restores both selections, so Load must come before Start to
 * take effect. SetRecipeValue is the path for every progress change. It consumes materials when
 * progress first leaves zero and logs the change. On completion it grants the flag or item, clears
 * the matching selection and drops the saved value; otherwise it stores the value by recipe id.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object; 
using System.Collections.Generic;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine.Events;

public class Crafting : TPSingleton<Crafting>
{
	/// <summary>
	/// Selection for camp upgrades; the forging pair below holds the Item selection. Each is
	/// written through its property so saved data stays in step.
	/// </summary>
	protected DataCraftingRecipe _currentlySelectedRecipe = null;
	protected string _selectedRecipeCategoryCampEntityID = null;

	protected DataCraftingRecipe _currentlySelectedForgingRecipe = null;
	protected string _selectedForgingRecipeCategoryID = null;
	
	#region Init & Data

	protected override void Awake()
	{
		base.Awake();
		// A fresh save object, replaced by Load when saved data exists.
		_SavedData = new SavedData_Craft();
	}

	protected void Start()
	{
		Init();
	}

	public override void Init()
	{
		base.Init();
		DataCraftingRecipes.Init(_SavedData.CraftValues);
		DataForgingRecipes.Init(_SavedData.ForgeValues);

		// Fields are set directly here, so the selection events and the sawmill flag are not
		// raised on restore.
		_currentlySelectedRecipe = _SavedData.SelectedCraftingRecipe;
		_currentlySelectedForgingRecipe = _SavedData.SelectedForgingRecipe;
		_selectedRecipeCategoryCampEntityID = _SavedData.SelectedCraftingRecipeCategoryCampEntityID;
		_selectedForgingRecipeCategoryID = _SavedData.SelectedForgingRecipeCategoryID;
	}

	public void Load(SavedData_Craft savedData)
	{
		_SavedData = savedData;
	}
	
	#endregion
	#region Crafting

	public void SetRecipeValue(DataCraftingRecipe recipe, float newValue)
	{
		if (recipe == null)
		{
			TPDebug.LogError("Craft() => recipe can't be null. Aborting..", this);
			return;
		}

		//new crafting process logs
		float testvalue = recipe.CurrentCraftValue;

		// The previous value is kept to detect the start of a craft and for the log entry.
		recipe.CurrentCraftValue = newValue;
		// Materials are taken only when progress goes from exactly 0 to nonzero. For example, 0 to
		// 10 consumes them while 10 to 20 does not, and dropping back to 0 and raising again
		// consumes them again.
		if (testvalue == 0 && recipe.CurrentCraftValue != 0)
		{
			for (int i = 0; i < recipe._CraftMaterials.Length; i++)
			{
				Inventory.Get().AddItem(recipe._CraftMaterials[i].ItemId, -recipe._CraftMaterials[i].Quantity);
			}

			if (recipe._CraftWaterMaterials != null)
			{
				for (int i = 0; i < recipe._CraftWaterMaterials.Length; i++)
				{
					WaterSupplies.Get().AddToSupplies(recipe._CraftWaterMaterials[i].WaterType, -recipe._CraftWaterMaterials[i].Quantity);
				}   
			}
		}

		// Camp upgrades are logged against the Workshop entity and every other type against the
		// Forge.
		if (recipe._Type == E_CraftTargetType.CampUpgrade)
		{
			EffectsLog.Get().AddDynamicLogEntry(new DLE_Crafting(Logic.Get().CampRoom.GetEntity("Workshop"), recipe, testvalue,
		                                                     recipe.CurrentCraftValue, recipe._CraftDifficulty));
		}
		else
		{
			EffectsLog.Get().AddDynamicLogEntry(new DLE_Crafting(Logic.Get().CampRoom.GetEntity("Forge"), recipe, testvalue,
		                                                     recipe.CurrentCraftValue, recipe._CraftDifficulty));
		}
		
		if (recipe._CraftValueIsFull)
		{
			// The upgrade value is left full, so the recipe stays complete while its saved entry
			// is dropped.
			if (recipe._Type == E_CraftTargetType.CampUpgrade)
			{
				CActionEffect.SetFlag(recipe._OutputId, true);
				CurrentlySelectedRecipe = null;
				SelectedRecipeCategoryCampEntityID = null;
				_SavedData.CraftValues.Remove(DataCraftingRecipes.FindCraftingRecipeID(recipe));

				// Counters are updated only when Get(true) returns an instance.
				if (SteamStatsAndAchievements.Get(true) != null)
				{
					++SteamStatsAndAchievements.Get().UpgradesCraftedCount;
				}
			}
			else if (recipe._Type == E_CraftTargetType.Item)
			{
				CActionEffect.GiveItem(recipe._OutputId, recipe._OutputQuantity);
				SelectedForgingRecipeCategoryID = null;
				CurrentlySelectedForgingRecipe = null;
				// Item recipes go back to 0 so they can be forged again, and the next start
				// consumes materials anew.
				recipe.CurrentCraftValue = 0.0f;
				_SavedData.ForgeValues.Remove(DataForgingRecipes.FindForgingRecipeID(recipe));
				
				if (SteamStatsAndAchievements.Get(true) != null)
				{
					SteamStatsAndAchievements.Get().ItemsForgedCount += recipe._OutputQuantity;
				}
			}
		}
		else if (recipe._Type == E_CraftTargetType.CampUpgrade)
		{
			// Unfinished progress is stored by recipe id so Init can restore it.
			_SavedData.CraftValues[DataCraftingRecipes.FindCraftingRecipeID(recipe)] = recipe.CurrentCraftValue;
		}
		else if (recipe._Type == E_CraftTargetType.Item)
		{
			_SavedData.ForgeValues[DataForgingRecipes.FindForgingRecipeID(recipe)] = recipe.CurrentCraftValue;
		}
	}

	/// <summary>
	/// Looks up only through DataCraftingRecipes. An unknown id logs an error and changes nothing.
	/// </summary>
	public void SetRecipeValue(string id, float newValue)
	{
		DataCraftingRecipe craftingRecipe = DataCraftingRecipes.GetCraftingRecipe(id);
		if (craftingRecipe == null)
		{
			TPDebug.LogError($"SetRecipeValue() => recipe with id {id} not found. Aborting..", this);
			return;
		}
		SetRecipeValue(craftingRecipe, newValue);
	}
	
	/// <summary>
	/// Relative change routed through SetRecipeValue, so the same material and completion rules
	/// apply.
	/// </summary>
	public void AddToRecipeValue(DataCraftingRecipe recipe, float offset)
	{
		SetRecipeValue(recipe, recipe.CurrentCraftValue + offset);
	}

	public void AddToRecipeValue(string id, float offset)
	{
		DataCraftingRecipe craftingRecipe = DataCraftingRecipes.GetCraftingRecipe(id);
		if (craftingRecipe == null)
		{
			TPDebug.LogError($"AddToRecipeValue() => recipe with id {id} not found. Aborting..", this);
			return;
		}
		AddToRecipeValue(craftingRecipe, offset);
	}

	/// <summary>
	/// Clears only the selection; progress values and consumed materials stay as they are.
	/// </summary>
	public void CancelCurrentCrafting(E_CraftTargetType type)
	{
		if (type == E_CraftTargetType.CampUpgrade)
		{
			CurrentlySelectedRecipe = null;
			SelectedRecipeCategoryCampEntityID = null;
		}

		if (type == E_CraftTargetType.Item)
		{
			CurrentlySelectedForgingRecipe = null;
			SelectedForgingRecipeCategoryID = null;
		}
	}

	#region Data Binding

	public SavedData_Craft _SavedData { get; protected set; }
	
	public string SelectedRecipeCategoryCampEntityID
	{
		get
		{
			return _selectedRecipeCategoryCampEntityID;
		}
		set
		{
			_selectedRecipeCategoryCampEntityID = value;
			// Null is saved as an empty string.
			_SavedData.SelectedCraftingRecipeCategoryCampEntityID = value != null ? value : string.Empty;
		}
	}
	
	public string SelectedForgingRecipeCategoryID
	{
		get
		{
			return _selectedForgingRecipeCategoryID;
		}
		set
		{
			_selectedForgingRecipeCategoryID = value;
			_SavedData.SelectedForgingRecipeCategoryID = value != null ? value : string.Empty;
		}
	}

	/// <summary>
	/// Returns null for any type other than CampUpgrade or Item.
	/// </summary>
	public DataCraftingRecipe GetCurrentSelectedRecipe(E_CraftTargetType type)
	{
		if (type == E_CraftTargetType.CampUpgrade)
		{
			return _currentlySelectedRecipe;
		}

		if (type == E_CraftTargetType.Item)
		{
			return _currentlySelectedForgingRecipe;
		}

		return null;
	}
	
	public DataCraftingRecipe CurrentlySelectedRecipe 
	{
		get
		{
			return _currentlySelectedRecipe;
		}
		set
		{
			_currentlySelectedRecipe = value;
			_SavedData.SelectedCraftingRecipe = _currentlySelectedRecipe;
			
			_OnCurrentlySelectedRecipeChanged.Invoke();

			GameFlag flag = GameFlags.Get().GetFlag("MISC_SawmillSelected");

			// The flag is true only while a recipe whose _LocId is Sawmill is selected.
			if (flag != null)
				flag.value = value != null && value._LocId == "Sawmill";
		}
	}

	private UnityEvent _onCurrentlySelectedRecipeChanged;
	/// <summary>
	/// Created on first access so subscribers never get null.
	/// </summary>
	public UnityEvent _OnCurrentlySelectedRecipeChanged
	{
		get
		{
			if (_onCurrentlySelectedRecipeChanged == null)
			{
				_onCurrentlySelectedRecipeChanged = new UnityEvent();
			}

			return _onCurrentlySelectedRecipeChanged;
		}
	}
	
	public DataCraftingRecipe CurrentlySelectedForgingRecipe 
	{
		get
		{
			return _currentlySelectedForgingRecipe;
		}
		set
		{
			_currentlySelectedForgingRecipe = value;
			_SavedData.SelectedForgingRecipe = _currentlySelectedForgingRecipe;
			
			_OnCurrentlySelectedRecipeForgeChanged.Invoke();
		}
	}


	public bool _IsCurrentlySelectedRecipeCraftable
	{
		get
		{
			return _currentlySelectedRecipe._IsCraftable;
		}
	}

	private UnityEvent _onCurrentlySelectedRecipeForgeChanged;
	public UnityEvent _OnCurrentlySelectedRecipeForgeChanged
	{
		get
		{
			if (_onCurrentlySelectedRecipeForgeChanged == null)
			{
				_onCurrentlySelectedRecipeForgeChanged = new UnityEvent();
			}

			return _onCurrentlySelectedRecipeForgeChanged;
		}
	}
	
	#endregion
	#endregion

	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

	#region Debug Variables

	#pragma warning disable 0414
	[System.Serializable]
	public class CraftingDebug 
	{
		public string CraftId = "CampFire";
		public float NewCraftValue = 100;
	}
	public CraftingDebug CustomDebug;
	#pragma warning restore 0414
	
	#endregion
}

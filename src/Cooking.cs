/*
 * Holds a queue of ingredients waiting in the cooking pot and turns it into cooked food in one
 * Cook call. Ingredients enter through AddFoodToList, which merges duplicates and raises a change
 * event for the queue. Cook rolls each queued unit against success and critical chances. Each
 * chance is built from a base table value, the actors' summed Cooking modifier and the pot's
 * condition. Cook then hands out the results, burns fire intensity scaled by the queued unit count
 * and empties the queue. ResetFoodToBeCooked empties the queue without cooking, running a reverse
 * effect per unit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using Object = UnityEngine.Object;
using UnityEngine.Events;

public class Cooking : TPSingleton<Cooking>
{
	[Tooltip("Max offset of the cooking success chances granted by the character' skill bonus.\n" +
		"e.g. 0.25 => a character with 100 in Cooking will have +25% success chances, and one with 0 will have -25%")]
	[SerializeField]
	protected float _cookingSuccessChancesMaxSkillBonus = 0.25f;

	/// <summary>
	/// Keyed by 0 or 1 depending on the CookingTools1 flag, see _baseSuccessChances.
	/// </summary>
	[SerializeField]
	protected DataFloatToFloatTable _cookingBaseSuccessChancesTable;

	/// <summary>
	/// Keyed by 0 or 1 depending on the CookingTools2 flag, see _baseCritChances.
	/// </summary>
	[SerializeField]
	protected DataFloatToFloatTable _cookingBaseCritChancesTable;

	/// <summary>
	/// Per-unit min and max fire cost, keyed 0, 1 or 2 by the iron pot upgrade flags, then
	/// multiplied by the queued unit count.
	/// </summary>
	[SerializeField]
	protected DataFloatToVec2Table _cookingFireIntensityConsumptionTable;


	/// <summary>
	/// Queue read by Cook, ResetFoodToBeCooked and the fire cost. When filled through
	/// AddFoodToList, each item id appears at most once with a positive quantity.
	/// </summary>
	protected List<DataInventoryEntry> _foodToBeCooked = new List<DataInventoryEntry>();
	/// <summary>
	/// Scratch list rebuilt on every Cook call and only read there to hand out items.
	/// </summary>
	protected List<DataInventoryEntry> _cookedFood = new List<DataInventoryEntry>();

	/// <summary>
	/// Maps a queued item id to the id of what it yields. Both Cooked Meal inputs yield the same
	/// output, so their results merge into one entry. Queued ids missing here yield nothing but are
	/// still cleared with the queue.
	/// </summary>
	protected Dictionary<string, string> _cookingOutputLookup = new Dictionary<string, string>()
	{
		{"Roasted Meat", "Roasted Meat"},
		{"Fried Fish", "Fried Fish"},
		{"Cooked Meal 1", "Cooked Meal"},
		{"Cooked Meal 2", "Cooked Meal"},
		{"Vegetable Soup", "Vegetable Soup"}
	};
	/// <summary>
	/// Effects list ids run once per queued unit when the queue is reset instead of cooked.
	/// </summary>
	protected Dictionary<string, string> _cookingInputReverseEffectsLookup
		= new Dictionary<string, string>()
	{
		{"Roasted Meat", "CAMP_CookRecipe_RoastedMeat_Reversed"},
		{"Fried Fish", "CAMP_CookRecipe_FriedFish_Reversed"},
		{"Cooked Meal 1", "CAMP_CookRecipe_CookedMeal1_Reversed"},
		{"Cooked Meal 2", "CAMP_CookRecipe_CookedMeal2_Reversed"},
		{"Vegetable Soup", "CAMP_CookRecipe_VegetableSoup_Reversed"}
	};

	/// <summary>
	/// Returns the live list, not a copy, so callers that change it bypass the change events.
	/// </summary>
	public List<DataInventoryEntry> GetFoodToBeCookedList()
	{
		return _foodToBeCooked;
	}

	/// <summary>
	/// Merges into whatever is already queued, without clearing first, and raises the change event
	/// once per loaded entry.
	/// </summary>
	public void Load(List<DataInventoryEntry> foodToBeCooked)
	{
		for (int i = 0; i < foodToBeCooked.Count; i++)
		{
			AddFoodToBeCooked(foodToBeCooked[i].ItemId, foodToBeCooked[i].Quantity);
		}
	}

	#region Cooking process

	protected CookingPotCampEntity _cookingPotEntityCached;
	/// <summary>
	/// Looked up lazily by camp entity id and cached. While no pot is found, or the entity is not a
	/// CookingPotCampEntity, the lookup is retried on each access and null is returned.
	/// </summary>
	public CookingPotCampEntity _cookingPotEntity
	{
		get
		{
			if (_cookingPotEntityCached == null)
			{
				CampEntity campEntity = Logic.Get().GetCampEntity("CookingPot");
	
				if (campEntity != null)
				{
					_cookingPotEntityCached = campEntity as CookingPotCampEntity;
				}
			}

			return _cookingPotEntityCached;
		}
	}

	public void Cook(List<CharacterEntity> actors)
	{
		if (_extendedDebug.Logs)
			TPDebug.Log("COOKING!", this);

		// Reset so results from an earlier call are not handed out again.
		ClearFoodList(ref _cookedFood);

		// Both chances are computed once and shared by every unit rolled below.
		float successChances = GetSuccessChances(actors);
		float critChances = GetCriticalChances(actors);

		foreach (DataInventoryEntry ingredient in _foodToBeCooked)
		{
			string outputFoodId;
			if (_cookingOutputLookup.TryGetValue(ingredient.ItemId, out outputFoodId) == false)
				continue;

			for (int i = 0; i < ingredient.Quantity; i++)
			{
				// The critical roll only happens after a success. With 0.8 success and 0.25 crit,
				// each unit is Tasty with 0.2, plain with 0.6 and Crap Meal with 0.2.
				if (RandomManager.RandomBool(successChances))
				{
					if (RandomManager.RandomBool(critChances))
					{
						AddCookedFood($"{"Tasty"} {outputFoodId}", 1);
					}
					else
					{
						AddCookedFood(outputFoodId, 1);
					}
				}
				else
				{
					AddCookedFood("Crap Meal", 1);
				}
			}
		}

		foreach (DataInventoryEntry foodEntry in _cookedFood)
		{
			CActionEffect.GiveItem(foodEntry.ItemId, foodEntry.Quantity);
		}

		// Must be read before the queue is cleared at the end, since the cost scales with the
		// queued unit count. Ingredients with no output still count toward it.
		Vector2 fireIntensityConsumption = _FireIntensityConsumption;
		// Removes a random amount between the minimum and maximum cost.
		CActionEffect.AddToFireIntensity(-RandomManager.Random(fireIntensityConsumption.x, fireIntensityConsumption.y));

		for (int i = 0; i < actors.Count; i++)
		{
			if (actors[i] != null)
			{
				actors[i].SkillGainStandardXp("Cooking");
			}
		}

		// Clearing here also raises the cleared event for listeners of the queue.
		ClearFoodList(ref _foodToBeCooked);
	}

	/// <summary>
	/// Returns the skill offset added to both chances. The Cooking action modifiers of the non-null
	/// characters are summed, then remapped from plus or minus 0.665 onto plus or minus
	/// _cookingSuccessChancesMaxSkillBonus. With the default 0.25, a sum of 0.665 maps to +0.25 and
	/// 0 maps to 0. A null or empty list gives 0.
	/// </summary>
	protected float GetCharacterSkillMultiplier(List<CharacterEntity> characters)
	{
		if 
		(
			characters == null ||
			characters.Count == 0
		)
		{
			return 0.0f;
		}

		float characterSkillToChancesOffset = 0.0f;
		for (int i = 0; i < characters.Count; i++)
		{
			if (characters[i] != null)
			{
				characterSkillToChancesOffset += characters[i].GetSkillActionModifier("Cooking");
			}
		}

		float _amutAvantModifierValue = 0.665f;
		characterSkillToChancesOffset = characterSkillToChancesOffset.Remap(-_amutAvantModifierValue, _amutAvantModifierValue, 
		                                                                    -_cookingSuccessChancesMaxSkillBonus, _cookingSuccessChancesMaxSkillBonus);

		return characterSkillToChancesOffset;
	}
	
	public float GetCharacterSkillDisplayActionModifier(List<CharacterEntity> characters)
	{
		// Expressed as a whole percentage, e.g. 0.1234 becomes 12.
		return Mathf.Round(GetCharacterSkillMultiplier(characters) * 100.0f);
	}

	/// <summary>
	/// Same mapping for a single skill and optional traits, without needing characters. As in the
	/// other overload, the condition multiplier is not applied.
	/// </summary>
	public float GetCharacterSkillDisplayActionModifier(DataCharacterSkill cookingSkill, List<DataTrait> traits = null)
	{
		float _amutAvantModifierValue = 0.665f;
		float targetedCharacterSkillAction = cookingSkill.GetActionModifier(traits: traits);

		targetedCharacterSkillAction = targetedCharacterSkillAction.Remap(-_amutAvantModifierValue, _amutAvantModifierValue,
																		  -_cookingSuccessChancesMaxSkillBonus, _cookingSuccessChancesMaxSkillBonus);

		return Mathf.Round(targetedCharacterSkillAction * 100.0f);
	}

	// Note: the condition chances is a [0, 1] value
	protected float GetConditionMultiplier()
	{
		// With no pot the multiplier is 1, leaving chances unscaled.
		if (_cookingPotEntity == null)
			return 1.0f;

		float campEntityMultiplier = 
			Logic.Get()._DataCampEntityCondition.GetMultForConditionValue(_cookingPotEntity.Condition);

		return campEntityMultiplier;
	}

	/// <summary>
	/// Base plus skill offset, then scaled by condition and clamped to 0..1. For example, base 0.5
	/// with a +0.1 offset and a 0.9 multiplier gives 0.54.
	/// </summary>
	protected float GetSuccessChances(List<CharacterEntity> characters)
	{
		float chances = _baseSuccessChances;
		chances += GetCharacterSkillMultiplier(characters);
		chances *= GetConditionMultiplier();

		return Mathf.Clamp01(chances);
	}

	protected float _baseSuccessChances
	{
		get
		{
			if (GameFlags.Get().GetFlag("CAMP_ENTITY_CookingPot_CookingTools1").value)
				return _cookingBaseSuccessChancesTable.GetFloatForValue(1);
			else
				return _cookingBaseSuccessChancesTable.GetFloatForValue(0);
		}
	}

	/// <summary>
	/// Uses the characters assigned to the pot. Returns -1 when no pot is found, so callers can
	/// tell that apart from a real 0.
	/// </summary>
	public float _SuccessChances
	{
		get
		{
			if (_cookingPotEntity == null)
				return -1.0f;

			return GetSuccessChances(_cookingPotEntity._AssignedCharacters);
		}
	}

	/// <summary>
	/// Same formula as GetSuccessChances but from the crit base table, and the full skill offset is
	/// added here too.
	/// </summary>
	protected float GetCriticalChances(List<CharacterEntity> characters)
	{
		float chances = _baseCritChances;
		chances += GetCharacterSkillMultiplier(characters);
		chances *= GetConditionMultiplier();

		return Mathf.Clamp01(chances);
	}

	protected float _baseCritChances
	{
		get
		{
			if (GameFlags.Get().GetFlag("CAMP_ENTITY_CookingPot_CookingTools2").value)
				return _cookingBaseCritChancesTable.GetFloatForValue(1);
			else
				return _cookingBaseCritChancesTable.GetFloatForValue(0);
		}
	}

	public float _CritChances
	{
		get
		{
			if (_cookingPotEntity == null)
				return -1.0f;

			return GetCriticalChances(_cookingPotEntity._AssignedCharacters);
		}
	}

	#endregion
	#region Fire Intensity

	/// <summary>
	/// Per-unit cost times total queued units, with each component clamped to 0..100. For example,
	/// a per-unit (2, 4) with 3 queued units gives (6, 12).
	/// </summary>
	protected Vector2 GetFireIntensityConsumption()
	{
		Vector2 fireIntensityConsumption = _cookingFireIntensityConsumptionPerRecipe * _NbFoodToBeCooked;
		fireIntensityConsumption.x = Mathf.Clamp(fireIntensityConsumption.x, 0, 100);
		fireIntensityConsumption.y = Mathf.Clamp(fireIntensityConsumption.y, 0, 100);
		fireIntensityConsumption = TPHelpers.EnsureVectorIsPositiveAndMinMax(fireIntensityConsumption);
		return fireIntensityConsumption;
	}

	protected Vector2 _cookingFireIntensityConsumptionPerRecipe
	{
		get
		{
			// The second upgrade is checked first, so it wins when both flags are set.
			if (GameFlags.Get().GetFlag("CAMP_ENTITY_CookingPot_IronCookingPot2").value)
				return _cookingFireIntensityConsumptionTable.GetVec2ForValue(2);
			else if (GameFlags.Get().GetFlag("CAMP_ENTITY_CookingPot_IronCookingPot1").value)
				return _cookingFireIntensityConsumptionTable.GetVec2ForValue(1);
			else
				return _cookingFireIntensityConsumptionTable.GetVec2ForValue(0);
		}
	}

	public Vector2 _FireIntensityConsumption
	{
		get
		{
			return GetFireIntensityConsumption();
		}
	}

	#endregion
	#region Food

	/// <summary>
	/// A negative quantity lowers an existing entry and removes it at zero or below.
	/// </summary>
	public void AddFoodToBeCooked(string itemId, int quantity)
	{
		AddFoodToList(ref _foodToBeCooked, itemId, quantity);
	}

	public void AddCookedFood(string itemId, int quantity)
	{
		AddFoodToList(ref _cookedFood, itemId, quantity);
	}

	/// <summary>
	/// For each queued item with a reverse effect id and a found effects list, the list is executed
	/// once per unit. Other items are just dropped when the queue is cleared.
	/// </summary>
	public void ResetFoodToBeCooked()
	{
		foreach (DataInventoryEntry foodEntry in _foodToBeCooked)
		{
			string reverseCookingFood;
			if (_cookingInputReverseEffectsLookup.TryGetValue(foodEntry.ItemId, out reverseCookingFood) == false)
				continue;

			DataUsableItemEffectList reversedEffect = DataLookup.GetEffectsList(reverseCookingFood);
			if (reversedEffect == null)
				continue;

			for (int i = 0; i < foodEntry.Quantity; i++)
			{
				reversedEffect.Execute();
			}
		}
		
		ClearFoodList(ref _foodToBeCooked);
	}

	/// <summary>
	/// Merges by item id. An existing entry gets the quantity added and is removed once it reaches
	/// zero or below, while a missing entry is created only for a positive quantity. For example,
	/// an entry of 2 given -3 ends at -1 and is removed, yet the change event still fires with that
	/// entry and -3.
	/// </summary>
	protected void AddFoodToList(ref List<DataInventoryEntry> list, string itemId,
								 int quantity)
	{
		if (list == null)
			return;


		DataInventoryEntry entry;
		if (TryGetEntry(ref list, itemId, out entry) == true)
		{
			if (_extendedDebug.Logs)
				TPDebug.Log($"Entry with ID \"{itemId}\" found, adding {quantity} quantity to it.", this);

			entry.Quantity += quantity;

			if (entry.Quantity <= 0)
			{
				list.Remove(entry);

				if (_extendedDebug.Logs)
					TPDebug.Log($"-- Entry is now empty => Removing it.", this);
			}
		}
		else if (quantity > 0)
		{
			if (_extendedDebug.Logs)
				TPDebug.Log($"Entry with ID \"{itemId}\" doesn't exist yet, adding it with {quantity} quantity.", this);

			entry = new DataInventoryEntry(itemId, quantity);
			list.Add(entry);
		}

		// No event fires for the cooked list, for a zero quantity, or when a negative quantity
		// targeted an id that was not queued, since entry then stays null.
		if (list == _foodToBeCooked && entry !=  null && quantity != 0)
		{
			_OnFoodToBeCookedChanged.Invoke(entry, quantity);
		}
	}

	/// <summary>
	/// Only clearing the queue raises the cleared event.
	/// </summary>
	protected void ClearFoodList(ref List<DataInventoryEntry> list)
	{
		if (list == null)
			return;

		list.Clear();

		if (list == _foodToBeCooked)
		{
			_OnFoodToBeCookedCleared.Invoke();
		}
	}

	private DataInventoryEntryOffsetEvent _onFoodToBeCookedChanged;
	/// <summary>
	/// Created on first access so listeners can subscribe before anything is queued. It receives
	/// the entry and the offset applied to it.
	/// </summary>
	public DataInventoryEntryOffsetEvent _OnFoodToBeCookedChanged
	{
		get
		{
			if (_onFoodToBeCookedChanged == null)
			{
				_onFoodToBeCookedChanged = new DataInventoryEntryOffsetEvent();
			}

			return _onFoodToBeCookedChanged;
		}
	}

	private UnityEvent _onFoodToBeCookedCleared;
	public UnityEvent _OnFoodToBeCookedCleared
	{
		get
		{
			if (_onFoodToBeCookedCleared == null)
			{
				_onFoodToBeCookedCleared = new UnityEvent();
			}

			return _onFoodToBeCookedCleared;
		}
	}

	/// <summary>
	/// Matches by exact item id and returns the first entry found. A null list yields false with a
	/// null entry.
	/// </summary>
	protected bool TryGetEntry(ref List<DataInventoryEntry> list, string itemId, out DataInventoryEntry entry)
	{
		if (list == null)
		{
			entry = null;
			return false;
		}

		entry = list.Find((DataInventoryEntry ent) => ent.ItemId == itemId);
		return entry != null;
	}

	public int GetRecipeQuantity(string itemId)
	{
		DataInventoryEntry wantedFood;
		if (TryGetEntry(ref _foodToBeCooked, itemId, out wantedFood))
		{
			return wantedFood.Quantity;
		}

		return 0;
	}

	/// <summary>
	/// Sum of quantities across entries, not the number of distinct items, and this is what scales
	/// fire cost.
	/// </summary>
	public int _NbFoodToBeCooked
	{
		get
		{
			int nb = 0;
			foreach (DataInventoryEntry entry in _foodToBeCooked)
			{
				nb += entry.Quantity;
			}

			return nb;
		}
	}
	
	public bool _ThereIsFoodToBeCooked
	{
		get
		{
			return _foodToBeCooked.Count > 0;
		}
	}
	
	/// <summary>
	/// Only the minimum cost is compared with the current fire value.
	/// </summary>
	public bool _IsThereEnoughFireToCook
	{
		get
		{
			return _FireIntensityConsumption.x <= FireIntensityManager.Get().Value;
		}
	}
	
	#endregion

	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	
	[System.Serializable]
	public class CookingDebug
	{
	}

	#region DebugVariables
	#pragma warning disable 0414
	public CookingDebug DbgDataCooking;
	#pragma warning restore 0414
	#endregion
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static lookup from item effect list id ("ITEM_" + the item's key in DataLookup's item table, see
/// DataLookup.GetItemEffectsListId) to the effects applied when a character uses or eats that
/// item. Every item of the table has an entry, built once when the type is first used; materials
/// have an empty list. The amounts follow the files beside it: a meal takes off what a night adds
/// to hunger (Night_Hunger_Effects), a healing item heals as the medical tent's default patient
/// part, and one forged from two powders as its specialised parts; a whetstone or an armor gives
/// the Sharp Weapon or Strong Armor trait of its tier, and a relic raises the one skill its name
/// points to (Tyr Gauntlets: Strength) by the first skill-trait tier's 5.
/// </summary>
public static class DataItemsEffects
{
	private static readonly Vector2 __MEAL_HUNGER = new Vector2(-15f, -20f);
	private static readonly Vector2 __HEAL = new Vector2(-8f, -14f);
	private static readonly Vector2 __STRONG_HEAL = new Vector2(-16f, -28f);
	private static readonly Vector2 __STRONG_HEAL_TRAIT_OFFSET = new Vector2(15f, 15f);
	private static readonly Vector2 __RELIC_SKILL_GAIN = new Vector2(5f, 5f);

	private static readonly Dictionary<string, DataUsableItemEffectList> _effectsLists = BuildEffectsLists();

	private static Dictionary<string, DataUsableItemEffectList> BuildEffectsLists()
	{
		Dictionary<string, DataUsableItemEffectList> lists = new Dictionary<string, DataUsableItemEffectList>
		{
			{ "Bandage",				Heal("Injury", E_TraitType.Wounds, false) },
			{ "Worms Poultice",			Heal("Injury", E_TraitType.Wounds, false) },
			{ "Cure Potion",			Heal("Sickness", E_TraitType.Diseases, false) },
			{ "Sea Weeds",				Heal("Sickness", E_TraitType.Diseases, false) },
			{ "Foul Smelling Potion",	Heal("Sickness", E_TraitType.Diseases, true) },
			{ "Beer",					new DataUIEList_And(DataUIE.AddToState("Depression", __HEAL)) },
			{ "Mead",					new DataUIEList_And(DataUIE.AddToState("Depression", __HEAL)) },
			{ "Strange Mushrooms",		new DataUIEList_And(DataUIE.AddToState("Depression", __HEAL)) },
			{ "Kola Nuts",				new DataUIEList_And(DataUIE.AddToState("Fatigue", __HEAL)) },
			{ "Kola Potion",			new DataUIEList_And(DataUIE.AddToState("Fatigue", __STRONG_HEAL)) },
		};
		foreach (string plant in new[] { "Celandine", "Yarrow", "Angelica", "Wormwood", "Verbena", "Sage" })
		{
			lists.Add(plant + " Powder", Heal("Sickness", E_TraitType.Diseases, false));
			lists.Add(plant + " Potion", Heal("Sickness", E_TraitType.Diseases, true));
			lists.Add(plant + " Ointment", Heal("Injury", E_TraitType.Wounds, true));
		}
		string[] tiers = { "Wooden", "Stone", "Iron", "Steel" };
		string[] armors = { "Woolen", "Fur", "Iron", "Steel" };
		for (int i = 0; i < tiers.Length; i++)
		{
			lists.Add(tiers[i] + " Weapon", new DataUIEList_And(DataUIE.AddTraits("Sharp Weapon " + (i + 1))));
			lists.Add(armors[i] + " Armor", new DataUIEList_And(DataUIE.AddTraits("Strong Armor " + (i + 1))));
		}
		string[][] relics =
		{
			new[] { "Tyr Gauntlets", "Strength" }, new[] { "Vidar Shoes", "Agility" }, new[] { "Hoder Armor", "Constitution" },
			new[] { "Loki Cape", "Stealth" }, new[] { "Runic Tablets", "Intelligence" }, new[] { "Heimdall Necklace", "Courage" },
			new[] { "Baldr Crown", "Charisma" }, new[] { "Mimir Bracelet", "Wisdom" }, new[] { "Sif Golden Arrow", "Hunting" },
			new[] { "Njord Nest", "Fishing" }, new[] { "Aromatic Salts", "Cooking" }, new[] { "Shepherd Crook", "Beast Handling" },
			new[] { "Smelly Fertilizer", "Gardening" }, new[] { "Healing Dust", "Medecine" }, new[] { "Weird Zooming Device", "Exploration" },
			new[] { "Saga Axe", "Forestry" }, new[] { "Dwarven Pickaxe", "Mining" }, new[] { "Luck Stone", "Scavenging" },
			new[] { "Magic Pouch", "Harvesting" }, new[] { "Elven Hammer", "Crafting" },
		};
		foreach (string[] relic in relics)
		{
			lists.Add(relic[0], new DataUIEList_And(DataUIE.AddToSkill(relic[1], __RELIC_SKILL_GAIN)));
		}

		Dictionary<string, DataUsableItemEffectList> byListId = new Dictionary<string, DataUsableItemEffectList>();
		foreach (KeyValuePair<string, DataItem> item in DataLookup._ItemsDic)
		{
			DataUsableItemEffectList list;
			if (!lists.TryGetValue(item.Key, out list))
			{
				// A food item's list holds its hunger effect at index 0 (FoodSharingSlot reads it there).
				list = (item.Value._Type == E_ItemType.Food) ? new DataUIEList_And(DataUIE.AddToState("Hunger", __MEAL_HUNGER)) : new DataUIEList_And();
			}
			byListId.Add(DataLookup.GetItemEffectsListId(item.Key), list);
		}
		return byListId;
	}

	/// <summary>
	/// Lowers a state as the medical tent does and may heal a random trait of the given type; a
	/// strong remedy heals as its specialised parts, with their trait heal offset.
	/// </summary>
	private static DataUsableItemEffectList Heal(string stateId, E_TraitType traitType, bool strong)
	{
		DataUIE_HealTrait healTrait = DataUIE.HealRandomTrait(traitType);
		if (strong)
		{
			healTrait.SetDifficultyDecreaseOffset(__STRONG_HEAL_TRAIT_OFFSET);
		}
		return new DataUIEList_And(DataUIE.AddToState(stateId, strong ? __STRONG_HEAL : __HEAL), healTrait);
	}

	/// <summary>
	/// Returns the effect list for an item effect list id, or null when the id has no entry. The
	/// list returned is the same shared instance on every call.
	/// </summary>
	public static DataUsableItemEffectList GetEffectsList(string listId)
	{
		DataUsableItemEffectList value;
		return (!_effectsLists.TryGetValue(listId, out value)) ? null : value;
	}
}

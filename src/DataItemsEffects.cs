using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static lookup from item effect list id ("ITEM_" + the item's key in DataLookup's item table, see
/// DataLookup.GetItemEffectsListId) to the effects applied when a character uses or eats that
/// item. Every item of the table has an entry, built once when the type is first used. The entries
/// are neutral: a food item's list holds, at index 0, its hunger effect with a zero range; the
/// other items' lists are empty.
/// </summary>
public static class DataItemsEffects
{
	private static readonly Dictionary<string, DataUsableItemEffectList> _effectsLists = BuildEffectsLists();

	private static Dictionary<string, DataUsableItemEffectList> BuildEffectsLists()
	{
		Dictionary<string, DataUsableItemEffectList> lists = new Dictionary<string, DataUsableItemEffectList>();
		foreach (KeyValuePair<string, DataItem> item in DataLookup._ItemsDic)
		{
			DataUsableItemEffectList list;
			if (item.Value._Type == E_ItemType.Food)
			{
				list = new DataUIEList_And(DataUIE.AddToState("Hunger", Vector2.zero));
			}
			else
			{
				list = new DataUIEList_And();
			}
			lists.Add(DataLookup.GetItemEffectsListId(item.Key), list);
		}
		return lists;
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

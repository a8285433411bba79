using System.Collections.Generic;

/// <summary>
/// Static lookup from entity effect list id ("ENTITY_" + an id, e.g. a dialogue line's id, which
/// the dialogue popup tries after the "DIALOGUE_" one) to the effect list applied. The code names
/// no such id, so the table holds no entry and every lookup gives null, which callers handle.
/// </summary>
public static class DataEntitiesEffects
{
	private static readonly Dictionary<string, DataUsableItemEffectList> _effectsLists = new Dictionary<string, DataUsableItemEffectList>();

	/// <summary>
	/// Returns the effect list for an id, or null when the id has no entry.
	/// </summary>
	public static DataUsableItemEffectList GetEffectsList(string listId)
	{
		DataUsableItemEffectList value;
		return (!_effectsLists.TryGetValue(listId, out value)) ? null : value;
	}
}

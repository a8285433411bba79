using System.Collections.Generic;

/// <summary>
/// Static lookup from dialogue effect list id ("DIALOGUE_" + a dialogue line's complete id, which
/// the dialogue popup tries first) to the effect list the line applies. The code names no such
/// id, so the table holds no entry and every lookup gives null, which callers handle (the popup
/// then tries the "ENTITY_" list).
/// </summary>
public static class DataDialoguesEffects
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

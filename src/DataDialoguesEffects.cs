using System.Collections.Generic;

/// <summary>
/// Static lookup from dialogue effect list id to the effect list a dialogue line applies once it
/// has been read. The dialogue popup names a line's list "DIALOGUE_" + the line's complete id
/// ("DIALOGUE_D0001_008": conversation 1, entry 8 of the master database,
/// Resources/Dialogues/MasterDatabase.asset.json), unless the line's "Override Effects List" field
/// names another. All data is built once, when the type is first used, and every caller shares it.
/// </summary>
public static class DataDialoguesEffects
{
	private static readonly Dictionary<string, DataUsableItemEffectList> _effectsLists = new Dictionary<string, DataUsableItemEffectList>
	{
		// First dialogue of a Story game: the beach was searched.
		{
			"DIALOGUE_D0001_008",
			new DataUIEList_And(DataUIE.GiveItem("Wood", 2))
		},
		// Entity dialogue (Rune01): the runes were read, by the dialogue's actor.
		{
			"DIALOGUE_D0002_008",
			new DataUIEList_And(DataUIE.AddToSkill("Intelligence", new UnityEngine.Vector2(1f, 1f)))
		},
		// First night's dialogue: the watch kept the fire going.
		{
			"DIALOGUE_D0011_008",
			new DataUIEList_And(DataUIE.AddToFireIntensity(new UnityEngine.Vector2(1f, 1f)))
		},
	};

	/// <summary>
	/// Returns the effect list for an id, or null when the id has no entry.
	/// </summary>
	public static DataUsableItemEffectList GetEffectsList(string listId)
	{
		DataUsableItemEffectList value;
		return (!_effectsLists.TryGetValue(listId, out value)) ? null : value;
	}
}

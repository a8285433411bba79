/*
 * Draws starting traits (the defined ones plus two random picks) and level-up trait offers from
 * serialized name pools. Level-up draws come from a working copy of the pool made by Init, which
 * must run before any selection. The current offer is cached, so repeated calls return it until
 * ResetSelection or Init clears it. RemoveLevelUpTraits takes names out of the working pool until
 * the next Init.
 */
using System.Collections.Generic;
using UnityEngine;

// OBSOLETE
[CreateAssetMenu(fileName = "New DataCharacterTraits", menuName = "DeadInGames/Character Traits (old)", order = 1000)]
public class DataCharacterTraits : ScriptableObject
{
	private const int RandomTraitsNumber = 2;

	[SerializeField]
	private List<string> _definedInitialTraits;

	[SerializeField]
	private List<string> _randomInitialTraitsPool;

	[SerializeField]
	private List<string> _levelUpTraitsPool;

	/// <summary>
	/// Working pool; selections reorder it in place and removals shrink it.
	/// </summary>
	private List<string> _currentLevelUpTraitsPool;

	/// <summary>
	/// Cached offer; null means a fresh one is drawn on the next request.
	/// </summary>
	private string[] _levelUpTraitsSelection;

	public void Init()
	{
		_currentLevelUpTraitsPool = new List<string>(_levelUpTraitsPool);
		_levelUpTraitsSelection = null;
	}

	public List<string> GetStartingTraits()
	{
		List<string> traits = new List<string>(_definedInitialTraits);
		List<string> pool = new List<string>(_randomInitialTraitsPool);
		// Same swap-to-end sampling, stopping early when the pool has fewer than two entries.
		for (int i = 0; i < RandomTraitsNumber; i++)
		{
			if (pool.Count - i <= 0)
			{
				return traits;
			}
			int picked = Random.Range(0, pool.Count - i);
			traits.Add(pool[picked]);
			TPHelpers.Swap<string>(pool, picked, pool.Count - (i + 1));
		}
		return traits;
	}

	/// <summary>
	/// Array length is the smaller of traitsNumber and the working pool size, so 3 requested from a
	/// pool of 2 gives 2. While a selection is cached, later calls ignore traitsNumber.
	/// </summary>
	public string[] GetLevelUpTraitsSelection(int traitsNumber)
	{
		if (_levelUpTraitsSelection == null)
		{
			_levelUpTraitsSelection = new string[Mathf.Min(traitsNumber, _currentLevelUpTraitsPool.Count)];
			for (int i = 0; i < traitsNumber && i < _currentLevelUpTraitsPool.Count; i++)
			{
				int picked = Random.Range(0, _currentLevelUpTraitsPool.Count - i);
				_levelUpTraitsSelection[i] = _currentLevelUpTraitsPool[picked];
				TPHelpers.Swap<string>(_currentLevelUpTraitsPool, picked, _currentLevelUpTraitsPool.Count - (i + 1));
			}
		}
		return _levelUpTraitsSelection;
	}

	/// <summary>
	/// Replaces the cache as given, so the next GetLevelUpTraitsSelection returns this array
	/// without drawing.
	/// </summary>
	public void LoadLevelUpTraitsSelection(string[] traits)
	{
		_levelUpTraitsSelection = traits;
	}

	/// <summary>
	/// List.Remove drops only the first matching entry for each name; names not in the pool are
	/// ignored.
	/// </summary>
	public void RemoveLevelUpTraits(string[] traitsNames)
	{
		for (int i = 0; i < traitsNames.Length; i++)
		{
			_currentLevelUpTraitsPool.Remove(traitsNames[i]);
		}
	}

	public void ResetSelection()
	{
		_levelUpTraitsSelection = null;
	}
}

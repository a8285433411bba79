/*
 * Produces a character's starting trait names: every defined trait, plus random picks from a pool.
 * The number of picks is the serialized default adjusted by the current difficulty.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New DataCharacterStartingTraits", menuName = "DeadInGames/Starting Traits", order = 1000)]
public class DataCharacterStartingTraits : ScriptableObject
{
	[SerializeField]
	protected List<string> _definedInitialTraits;

	[SerializeField]
	protected List<string> _randomInitialTraitsPool;

	[SerializeField] protected int _randomInitialTraitsNumber = 2;

	/// <summary>
	/// Each pick is drawn from the first Count - i entries, then swapped to the end so it cannot be
	/// drawn again. The loop stops early if the pool runs out.
	/// </summary>
	public List<string> GetStartingTraits()
	{
		List<string> traits = new List<string>(_definedInitialTraits);
		List<string> pool = new List<string>(_randomInitialTraitsPool);
		for (int i = 0; i < _RandomInitialTraitsNumber; i++)
		{
			if (pool.Count - i <= 0)
			{
				return traits;
			}
			int picked = Random.Range(0, pool.Count - i);
			traits.Add(pool[picked]);
			TPHelpers.Swap(pool, picked, pool.Count - (i + 1));
		}
		return traits;
	}

	/// <summary>
	/// Lets the difficulty manager adjust the serialized count by reference, then floors it; 2
	/// adjusted to 2.7 gives 2.
	/// </summary>
	int _RandomInitialTraitsNumber
	{
		get
		{
			float currentDifficultyAmount = _randomInitialTraitsNumber;
			TPSingleton<Logic>.Get(false)._DifficultyManager.GetDifficultyModifier(E_DifficultyModifierID.StartingBadTraitsCount, ref currentDifficultyAmount);

			return Mathf.FloorToInt(currentDifficultyAmount);
		}
	}
}

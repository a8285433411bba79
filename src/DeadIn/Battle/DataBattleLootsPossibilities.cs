/*
 * Loot rules that each roll one inventory entry: a fixed item with a random quantity, or a random
 * pick among nested rules, so rules can nest into trees.
 */
using System;
using UnityEngine;

namespace DeadIn.Battle
{
	[Serializable]
	public abstract class PossibleLoot
	{
		public abstract DataInventoryEntry Compute(int looterQuantity);
	}

	[Serializable]
	public class PossibleLoot_Unique : PossibleLoot
	{
		public PossibleLoot_Unique(
			string itemID,
			Vector2 quantityRange,
			bool looterOnly = false)
		{
			_itemID = itemID;
			_quantityRange = quantityRange;
			_looterOnly = looterOnly;
		}

		/// <summary>
		/// Quantity is one roll over the range, multiplied by looterQuantity when _looterOnly is
		/// set; e.g. range (2,4) with looterQuantity 3 gives three times the roll.
		/// </summary>
		public override DataInventoryEntry Compute(int looterQuantity)
		{
			return new DataInventoryEntry(
				_itemID,
				(_looterOnly ? looterQuantity : 1) *
				RandomManager.RandomInt(
					(int)_quantityRange.x,
					(int)_quantityRange.y,
					false));
		}

		[SerializeField]
		protected Vector2 _quantityRange;

		[SerializeField]
		protected string _itemID;

		[SerializeField]
		protected bool _looterOnly = true;
	}

	[Serializable]
	public class PossibleLoot_Or : PossibleLoot
	{
		public PossibleLoot_Or(params PossibleLoot[] loots)
		{
			_loots = loots;
		}

		public override DataInventoryEntry Compute(int looterQuantity)
		{
			return TPHelpers.RandomElement(_loots).Compute(looterQuantity);
		}

		[SerializeField]
		protected PossibleLoot[] _loots;
	}
}

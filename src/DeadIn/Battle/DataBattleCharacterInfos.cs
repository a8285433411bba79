/*
 * Describes one battle character as an ID plus optional stats, class, passive and traits, filled
 * through chainable setters. Traits are split into a buff list and a debuff list according to
 * whether they carry a battle buff or a battle debuff. Stat offsets, a combined buff and tooltip
 * texts are all derived from those two lists. Stats default to -1, which Mask treats as unset when
 * overlaying one description on another.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DeadIn.Battle
{
	[Serializable]
	public class DataBattleCharacterInfos
	{
		[SerializeField]
		private DataBattleClass _class;

		[SerializeField]
		private DataBattlePassive _passive;

		/// <summary>
		/// Only the ID is set; stats stay -1, and class, passive and trait lists stay null until
		/// set.
		/// </summary>
		public DataBattleCharacterInfos(string characterID)
		{
			_characterID = characterID;
		}

		public DataBattleCharacterInfos SetStats(
			int hp,
			int ap,
			int init,
			int effectResist)
		{
			_hp = hp;
			_ap = ap;
			_init = init;
			_effectRes = effectResist;

			return this;
		}

		public DataBattleCharacterInfos SetClass(DataBattleClass battleClass)
		{
			_class = battleClass;

			return this;
		}

		public DataBattleCharacterInfos SetPassive(
			DataBattlePassive battlePassive)
		{
			_passive = battlePassive;

			return this;
		}

		/// <summary>
		/// Rebuilds both lists from scratch; a trait carrying both a buff and a debuff lands in
		/// both. Passing null sets both lists to null instead of emptying them.
		/// </summary>
		public DataBattleCharacterInfos SetTraits(List<DataTrait> traits)
		{
			if (traits != null)
			{
				if (_debuffTraits == null)
				{
					_debuffTraits = new List<DataTrait>();
				}
				else
				{
					_debuffTraits.Clear();
				}

				if (_buffTraits == null)
				{
					_buffTraits = new List<DataTrait>();
				}
				else
				{
					_buffTraits.Clear();
				}

				for (int t = 0; t < traits.Count; t++)
				{
					if (traits[t]._BattleBuff != null)
					{
						_buffTraits.Add(traits[t]);
					}

					if (traits[t]._BattleDebuff != null)
					{
						_debuffTraits.Add(traits[t]);
					}
				}
			}
			else
			{
				_debuffTraits = null;
				_buffTraits = null;
			}

			return this;
		}

		/// <summary>
		/// Looks the trait up by ID; if the lookup yields null, the null guard in the other
		/// overload makes this a no-op.
		/// </summary>
		public DataBattleCharacterInfos AddTrait(string traitID)
		{
			DataTrait trait = DataLookup.GetTrait(traitID, true);
			return AddTrait(trait);
		}

		public DataBattleCharacterInfos AddTrait(DataTrait trait)
		{
			if (trait != null)
			{
				if (trait._BattleBuff != null)
				{
					if (_buffTraits == null)
					{
						_buffTraits = new List<DataTrait>();
					}
					_buffTraits.Add(trait);
				}

				if (trait._BattleDebuff != null)
				{
					if (_debuffTraits == null)
					{
						_debuffTraits = new List<DataTrait>();
					}
					_debuffTraits.Add(trait);
				}
			}

			return this;
		}

		/// <summary>
		/// Picks up to count entries by a partial shuffle: each pass picks a random index in the
		/// not-yet-used front part, Swaps it into the shrinking tail, then adds that tail entry.
		/// Example: with 4 IDs and count 2, the first pick comes from indices 0-3 into slot 3, the
		/// second from 0-2 into slot 2. The caller's array is reordered in place, and a count above
		/// the length is capped by the loop bound.
		/// </summary>
		public DataBattleCharacterInfos AddTraitsRandom(
			int count,
			params string[] traitsIDs)
		{
			for (int t = 0; t < count && t < traitsIDs.Length; t++)
			{
				int index = UnityEngine.Random.Range(0, traitsIDs.Length - t);
				TPHelpers.Swap(traitsIDs, index, traitsIDs.Length - 1 - t);

				AddTrait(traitsIDs[traitsIDs.Length - 1 - t]);
			}

			return this;
		}

		public DataBattleCharacterInfos AddTraitsRandom(
			int count,
			params DataTrait[] traits)
		{
			for (int t = 0; t < count && t < traits.Length; t++)
			{
				int index = UnityEngine.Random.Range(0, traits.Length - t);
				TPHelpers.Swap(traits, index, traits.Length - 1 - t);

				AddTrait(traits[traits.Length - 1 - t]);
			}

			return this;
		}

		public string _CharacterID => _characterID;

		public int _HP => _hp;

		public int _AP => _ap;

		public int _Init => _init;

		public int _EffectRes => _effectRes;

		public List<DataTrait> _BuffTraits => _buffTraits;

		public List<DataTrait> _DebuffTraits => _debuffTraits;

		/// <summary>
		/// Returns null, not an empty string, when no localization entry exists for this
		/// character's title key.
		/// </summary>
		public string _BattleTitle
		{
			get
			{
				string titleEntry = "BattleCharacter_Title_" + _characterID;

				return Localization.Exists(titleEntry)
						   ? Localization.Get("BattleCharacter_Title_" +
											  _characterID)
						   : null;
			}
		}

		public DataBattleClass _Class => _class;

		public DataBattlePassive _Passive => _passive;

		/// <summary>
		/// Sums this stat's offset over every buff trait and every debuff trait.
		/// </summary>
		public int GetBuffsOffsetForStat(E_BuffEffectStat stat)
		{
			int total = 0;

			if (_buffTraits != null)
			{
				foreach (DataTrait trait in _buffTraits)
				{
					total += trait._BattleBuff.GetOffsetForStat(stat);
				}
			}

			if (_debuffTraits != null)
			{
				foreach (DataTrait trait in _debuffTraits)
				{
					total += trait._BattleDebuff.GetOffsetForStat(stat);
				}
			}

			return total;
		}

		/// <summary>
		/// Folds all trait buffs into a fresh buff through DataBattleBuff.Add. The fresh buff
		/// starts as a non-debuff, and Add keeps the flag only when both buffs are debuffs, so the
		/// result always reports _IsDebuff false.
		/// </summary>
		public DataBattleBuff GetBuffsCombination()
		{
			DataBattleBuff b = new DataBattleBuff(null);

			if (_buffTraits != null)
			{
				foreach (DataTrait trait in _buffTraits)
				{
					b.Add(trait._BattleBuff);
				}
			}

			if (_debuffTraits != null)
			{
				foreach (DataTrait trait in _debuffTraits)
				{
					b.Add(trait._BattleDebuff);
				}
			}

			return b;
		}

		/// <summary>
		/// Buff section first and debuff section second, with a newline only when both are
		/// non-empty; returns empty if neither has text.
		/// </summary>
		public string GetBuffTooltipText()
		{
			string buffTooltip = GetBuffTooltipText(false);
			string debuffTooltip = GetBuffTooltipText(true);

			if (!string.IsNullOrEmpty(buffTooltip) &&
				!string.IsNullOrEmpty(debuffTooltip))
			{
				buffTooltip += "\n";
			}

			if (!string.IsNullOrEmpty(debuffTooltip))
			{
				buffTooltip += debuffTooltip;
			}

			return buffTooltip;
		}

		/// <summary>
		/// A colored title line followed by one bulleted line per trait, each filling the format
		/// key with the trait name and its uncolored buff text. Returns an empty string when the
		/// list is null or empty.
		/// </summary>
		public string GetBuffTooltipText(bool debuff)
		{
			List<DataTrait> traits = debuff ? _debuffTraits : _buffTraits;

			if (traits != null && traits.Count > 0)
			{
				string tooltip = TPHelpers.NguiFormattedColoredStringDisplay(
					Localization.Get(
						debuff
							? "BattleStat_PermanentDebuff_Title"
							: "BattleStat_PermanentBuff_Title"),
					DataLookupBattle.GetBuffColor(debuff));

				for (int t = 0; t < traits.Count; t++)
				{
					tooltip =
						$"{tooltip}\n• {Localization.Format("BattleStat_PermanentBuff_Format", traits[t]._Name, debuff ? traits[t]._BattleDebuff.GetTooltipText(false, false) : traits[t]._BattleBuff.GetTooltipText(false, false))}";
				}

				return tooltip;
			}

			return string.Empty;
		}

		/// <summary>
		/// Null when the traits net to 0 on this stat; otherwise the signed total, in the buff
		/// color when positive and the debuff color when negative.
		/// </summary>
		public string GetStatBuffTooltipText(E_BuffEffectStat stat)
		{
			int offset = GetBuffsOffsetForStat(stat);

			return offset != 0
					   ? Localization.Format(
						   "BattleStat_Traits_Modifier",
						   TPHelpers.NguiFormattedSignedAndColoredIntDisplay(
							   offset,
							   DataLookupBattle.GetBuffColor(false),
							   DataLookupBattle.GetBuffColor(true),
							   false,
							   false,
							   false))
					   : null;
		}

		/// <summary>
		/// Overlays mask onto this instance in place, and only fields the mask sets replace ours: a
		/// non-empty ID, a non-null class, passive or trait list, and stats of 0 or more. Example:
		/// a mask with hp 40 and ap -1 sets hp to 40 and keeps our ap. Trait lists are assigned by
		/// reference, so both instances then share them.
		/// </summary>
		public DataBattleCharacterInfos Mask(DataBattleCharacterInfos mask)
		{
			if (!string.IsNullOrEmpty(mask._characterID))
			{
				_characterID = mask._characterID;
			}

			if (mask._class != null)
			{
				_class = mask._class;
			}

			if (mask._passive != null)
			{
				_passive = mask._passive;
			}

			if (mask._hp >= 0)
			{
				_hp = mask._hp;
			}

			if (mask._ap >= 0)
			{
				_ap = mask._ap;
			}

			if (mask._init >= 0)
			{
				_init = mask._init;
			}

			if (mask._effectRes >= 0)
			{
				_effectRes = mask._effectRes;
			}

			if (mask._buffTraits != null)
			{
				_buffTraits = mask._buffTraits;
			}

			if (mask._debuffTraits != null)
			{
				_debuffTraits = mask._debuffTraits;
			}

			return this;
		}

		protected string _characterID;

		/// <summary>
		/// -1 marks the stat as unset, which Mask relies on, so 0 is a real value.
		/// </summary>
		[SerializeField]
		protected int _hp = -1;

		[SerializeField]
		protected int _ap = -1;

		[SerializeField]
		protected int _init = -1;

		[SerializeField]
		protected int _effectRes = -1;

		protected List<DataTrait> _buffTraits;
		protected List<DataTrait> _debuffTraits;
	}
}

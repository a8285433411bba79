/*
 * Describes one battle setup through chainable builder calls. It holds up to three characters per
 * side, victory and defeat loot tables, victory and defeat flag maps, weather and time of day, a
 * game-over switch and a wound threshold. Adding a player 2 character also appends that
 * character's victory loot and, in endless mode, difficulty traits, so loot and traits depend on
 * when those calls happen. ComputeLoot later rolls the chosen loot table and merges the results by
 * item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DeadIn.Battle
{
	[Serializable]
	public class DataBattle
	{
		public List<DataBattleCharacterInfos> _Player1Characters =>
			_player1Characters;

		public List<DataBattleCharacterInfos> _Player2Characters =>
			_player2Characters;

		public Dictionary<string, bool> _VictoryFlags => _victoryFlags;

		public Dictionary<string, bool> _DefeatFlags => _defeatFlags;

		public E_Weather _Weather => _weather;

		public int _TimeOfDay => _timeOfDay;

		/// <summary>
		/// _Final exposes _triggerGameOver, which only SetTriggerGameOver turns on; nothing here
		/// turns it off.
		/// </summary>
		public bool _Final => _triggerGameOver;

		public int _MaxLethalDamageForWounds => _maxLethalDamageForWounds;

		protected E_Weather _weather;
		protected int _timeOfDay;

		protected List<DataBattleCharacterInfos> _player1Characters =
			new List<DataBattleCharacterInfos>();

		protected List<DataBattleCharacterInfos> _player2Characters =
			new List<DataBattleCharacterInfos>();

		protected bool _triggerGameOver;

		protected List<PossibleLoot> _victoryLoot =
			new List<PossibleLoot>();

		protected List<PossibleLoot> _defeatLoot =
			new List<PossibleLoot>();

		protected Dictionary<string, bool> _victoryFlags =
			new Dictionary<string, bool>();

		protected Dictionary<string, bool> _defeatFlags =
			new Dictionary<string, bool>();

		protected int _maxLethalDamageForWounds =
			10; // by default, receiving 10 damages or more inflicts wounds.

		/// <summary>
		/// Rolls each PossibleLoot of the victory or defeat table once, passing looterQuantity
		/// through, and merges entries that share an ItemId by summing their quantities into the
		/// first one. Example: rolls of A×2, B×1 and A×3 give [A×5, B×1]. An empty table gives an
		/// empty list.
		/// </summary>
		public List<DataInventoryEntry> ComputeLoot(
			bool victory,
			int looterQuantity)
		{
			List<DataInventoryEntry> entries = new List<DataInventoryEntry>();

			List<PossibleLoot> loot = victory ? _victoryLoot : _defeatLoot;

			foreach (PossibleLoot l in loot)
			{
				DataInventoryEntry entry = l.Compute(looterQuantity);

				// index ends equal to entries.Count only when no existing entry matched, which is
				// the signal to append.
				int index = 0;
				for (; index < entries.Count; ++index)
				{
					if (entries[index].ItemId == entry.ItemId)
					{
						entries[index].Quantity += entry.Quantity;
						break;
					}
				}

				if (index == entries.Count)
				{
					entries.Add(entry);
				}
			}

			return entries;
		}

		/// <summary>
		/// Player 1 defaults to assureUnicity true, so the same character ID cannot appear twice on
		/// that side unless the caller turns it off; player 2 defaults to false, which allows
		/// repeated enemies.
		/// </summary>
		public DataBattle AddPlayer1Character(
			string characterResourcePath,
			bool assureUnicity = true)
		{
			return AddPlayerCharacter(
				true,
				new DataBattleCharacterInfos(characterResourcePath),
				assureUnicity);
		}

		public DataBattle AddPlayer1Character(
			DataBattleCharacterInfos character,
			bool assureUnicity = true)
		{
			return AddPlayerCharacter(true, character, assureUnicity);
		}

		public DataBattle AddPlayer2Character(
			string characterResourcePath,
			bool assureUnicity = false)
		{
			return AddPlayerCharacter(
				false,
				new DataBattleCharacterInfos(characterResourcePath),
				assureUnicity);
		}

		public DataBattle AddPlayer2Character(
			DataBattleCharacterInfos character,
			bool assureUnicity = false)
		{
			return AddPlayerCharacter(false, character, assureUnicity);
		}

		/// <summary>
		/// Replaces the table with a copy of the given array. A null array leaves the current table
		/// untouched, while an empty one clears it.
		/// </summary>
		public DataBattle OverrideVictoryLoot(
			params PossibleLoot[] possibleLoots)
		{
			if (possibleLoots != null)
			{
				_victoryLoot = new List<PossibleLoot>(possibleLoots);
			}

			return this;
		}

		/// <summary>
		/// Appends rather than replaces, so it stacks with the loot AddPlayerCharacter adds for
		/// each enemy.
		/// </summary>
		public DataBattle AddVictoryLoot(params PossibleLoot[] possibleLoots)
		{
			if (possibleLoots != null)
			{
				if (_victoryLoot == null)
				{
					_victoryLoot = new List<PossibleLoot>(possibleLoots);
				}
				else
				{
					_victoryLoot.AddRange(possibleLoots);
				}
			}

			return this;
		}

		public DataBattle OverrideDefeatLoot(params PossibleLoot[] possibleLoots)
		{
			if (possibleLoots != null)
			{
				_defeatLoot = new List<PossibleLoot>(possibleLoots);
			}

			return this;
		}

		public DataBattle AddDefeatLoot(params PossibleLoot[] possibleLoots)
		{
			if (possibleLoots != null)
			{
				if (_defeatLoot == null)
				{
					_defeatLoot = new List<PossibleLoot>(possibleLoots);
				}
				else
				{
					_defeatLoot.AddRange(possibleLoots);
				}
			}

			return this;
		}

		/// <summary>
		/// Indexer assignment, so a repeated flagID overwrites the earlier value instead of
		/// throwing.
		/// </summary>
		public DataBattle AddVictoryFlag(string flagID, bool value)
		{
			_victoryFlags[flagID] = value;

			return this;
		}

		public DataBattle AddDefeatFlag(string flagID, bool value)
		{
			_defeatFlags[flagID] = value;

			return this;
		}

		public DataBattle SetTriggerGameOver()
		{
			_triggerGameOver = true;

			return this;
		}

		public DataBattle SetMaxLethalDamageForWounds(
			int maxLethalDamageForWounds)
		{
			_maxLethalDamageForWounds = maxLethalDamageForWounds;

			return this;
		}

		/// <summary>
		/// Unlike the other setters this returns void, so it cannot sit inside a builder chain.
		/// </summary>
		public void SetWeatherData(E_Weather weather, int timeOfDay)
		{
			_weather = weather;
			_timeOfDay = timeOfDay;
		}

		/// <summary>
		/// When the side already holds three characters, or assureUnicity finds the same
		/// _CharacterID, this only logs an error; either way it returns this so chains continue.
		/// </summary>
		protected DataBattle AddPlayerCharacter(
			bool player1,
			DataBattleCharacterInfos character,
			bool assureUnicity = false)
		{
			List<DataBattleCharacterInfos> battleground =
				player1 ? _player1Characters : _player2Characters;

			if (battleground.Count < 3)
			{
				if
					(!assureUnicity ||
					 battleground.FindIndex(
						 x => x._CharacterID == character._CharacterID) == -1)
				{
					battleground.Add(character);

					// Only player 2 characters get loot and traits attached; player 1 characters
					// are stored as given.
					if (!player1)
					{
						// it's an enemy, let's add their basic loot
						AddVictoryLoot(
							DataBattleCharactersLoots.GetLoot(
								character._CharacterID));

						// Reads the Logic and BattleLauncher singletons at add time, so the traits
						// follow whatever endless mode and difficulty are current at that moment.
						if (TPSingleton<Logic>.Get(false)._EndlessMode)
						{
							var traits = DataBattleCharacterTraits.GetTraits(
								TPSingleton<BattleLauncher>
									.Get(false).BattleDifficulty);
							// AddTrait mutates the passed character object, so the traits land on
							// the same instance already stored in the list.
							for (int i = 0, count = traits.Count; i < count; ++i)
							{
								character.AddTrait(traits[i]);
							}
						}
					}
				}
				else
				{
					Debug.LogErrorFormat(
						"player {0} battleground already countain {1}, and assureUnicity is on",
						(player1 ? 1 : 2),
						character._CharacterID);
				}
			}
			else
			{
				Debug.LogErrorFormat(
					"cannot add {0}, player {1} battleground is full",
					character._CharacterID,
					(player1 ? 1 : 2));
			}

			return this;
		}
	}
}

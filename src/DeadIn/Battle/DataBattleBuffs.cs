using System.Collections.Generic;
using UnityEngine;

namespace DeadIn.Battle
{
	/// <summary>
	/// The battle buffs that are named by their ID: the ones traits attach with
	/// DataTrait.SetBattleBuff(string) and the ones skill effects and enemy strategies name. They
	/// carry no stat offset yet; an ID ending in "_Debuff" is a debuff.
	/// </summary>
	public static class DataBattleBuffs
	{
		/// <summary>
		/// Keys are the buff IDs; each DataBattleBuff is built with the same ID.
		/// </summary>
		private static readonly Dictionary<string, DataBattleBuff> _buffs = new Dictionary<string, DataBattleBuff>()
		{
			// Traits (DataTraitsList)
			{ "Kari's Doggie 1_Buff",		new DataBattleBuff("Kari's Doggie 1_Buff") },
			{ "Kari's Doggie 2_Buff",		new DataBattleBuff("Kari's Doggie 2_Buff") },
			{ "Guard Dog 1_Buff",			new DataBattleBuff("Guard Dog 1_Buff") },
			{ "Guard Dog 2_Buff",			new DataBattleBuff("Guard Dog 2_Buff") },
			{ "Battle Dog 1_Buff",			new DataBattleBuff("Battle Dog 1_Buff") },
			{ "Battle Dog 2_Buff",			new DataBattleBuff("Battle Dog 2_Buff") },

			// Skills (DataStrategyArcher, DataStrategySlaverElite)
			{ "ArrowToTheKnee_Debuff",		new DataBattleBuff("ArrowToTheKnee_Debuff").SetIsDebuff() },
			{ "Ensnare_Debuff",				new DataBattleBuff("Ensnare_Debuff").SetIsDebuff() },
			{ "Ensnare_Self_Debuff",		new DataBattleBuff("Ensnare_Self_Debuff").SetIsDebuff() },
			{ "FightForMe_Buff",			new DataBattleBuff("FightForMe_Buff") },
		};

		/// <summary>
		/// The shared buff of that ID, or null (with a warning) for an unknown one.
		/// </summary>
		public static DataBattleBuff GetBuff(string buffID)
		{
			DataBattleBuff buff = null;

			if (string.IsNullOrEmpty(buffID) || !_buffs.TryGetValue(buffID, out buff))
			{
				TPDebug.LogWarning(string.Format("DataBattleBuffs: no battle buff \"{0}\"", buffID));
			}

			return buff;
		}

		/// <summary>
		/// The buff's localized name ("BattleBuff_Name_" + ID), or the ID when there is none.
		/// </summary>
		public static string GetName(string buffID)
		{
			string key = "BattleBuff_Name_" + buffID;

			return Localization.Exists(key) ? Localization.Get(key) : buffID;
		}
	}
}

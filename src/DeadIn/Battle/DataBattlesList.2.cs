using System;
using System.Collections.Generic;

namespace DeadIn.Battle
{
	public static partial class DataBattlesList
	{
		/// <summary>
		/// The battles the code names by ID: "TEST", which the test effect lists register
		/// (DataMiscEffects REGISTER_BATTLE), against the "Test" fighter whose strategy is
		/// DataStrategyTest. Each entry builds a fresh DataBattle.
		/// </summary>
		static DataBattlesList()
		{
			_battles = new Dictionary<string, Func<DataBattle>>
			{
				{ "TEST", () => new DataBattle().AddPlayer2Character("Test") },
			};
		}
	}
}

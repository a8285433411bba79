using UnityEngine;

namespace DeadIn.Battle
{
	/// <summary>
	/// A fighter's battle passive, shown beside its class. Like DataBattleClass, the icon and the
	/// description keys come from the asset name.
	/// </summary>
	[CreateAssetMenu(fileName = "New Battle Passive",
					 menuName = "DeadInGames/Battle Passive",
					 order = 1022)]
	public class DataBattlePassive : ScriptableObject
	{
		public string _IconSpritename =>
			"UI_Combat_PassiveSymbols_" + name;

		public string _Description => Localization.Get("BattlePassive_Description_" + name);
	}
}

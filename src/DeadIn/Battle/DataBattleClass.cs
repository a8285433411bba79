/*
 * A ScriptableObject asset whose icon sprite name and description localization key come from the
 * asset name, listing skills set in the inspector.
 */
using UnityEngine;

namespace DeadIn.Battle
{
	[CreateAssetMenu(fileName = "New Battle Class",
					 menuName = "DeadInGames/Battle Class",
					 order = 1020)]
	public class DataBattleClass : ScriptableObject
	{
		public string _IconSpritename =>
			"UI_Combat_ClassSymbols_" + name;

		public string _Description => Localization.Get("BattleClass_Description_" + name);

		public DataBattleSkill[] _Skills => _skills;

		[SerializeField]
		protected DataBattleSkill[] _skills;
	}
}

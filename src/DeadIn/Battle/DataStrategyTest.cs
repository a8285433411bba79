/*
 * Test AI strategy listing weighted actions for five melee skills. Two move actions are tied to a
 * skill and override its row and targeting info, and War Cry is paired with Bull Charge.
 */
using System.Collections.Generic;

namespace DeadIn.Battle
{
	public class DataStrategyTest : Strategy
	{
		protected const string BerzerkAttack = "Berzerk Attack";
		protected const string BullCharge = "Bull Charge";
		protected const string MeleeStrike = "Melee Strike";
		protected const string WarCry = "War Cry";
		protected const string WildSwing = "Wild Swing";

		public DataStrategyTest()
		{
			DataStrategyTest that = this;
			List<StrategyAction> actions = new List<StrategyAction>();

			actions.Add(Strategy.CreateAction(BerzerkAttack).SetWeight(2));

			// This move is tied to Berzerk Attack with the same weight, 2. It overrides the skill
			// info with back row, any lane, enemy ground and front row targeting.
			actions.Add(Strategy.CreateAction(__MOVE, BerzerkAttack)
								.SetWeight(2)
								.OverrideSkillInfos(E_BattleRow.Back,
													E_BattleLaneTargeting.Any,
													E_BattleGroundTargeting.Enemy,
													E_BattleRowTargeting.Front,
													false));

			actions.Add(Strategy.CreateAction(MeleeStrike));

			actions.Add(Strategy.CreateAction(__MOVE, MeleeStrike)
								.OverrideSkillInfos(E_BattleRow.Back,
													E_BattleLaneTargeting.Any,
													E_BattleGroundTargeting.Enemy,
													E_BattleRowTargeting.Front,
													false));

			actions.Add(Strategy.CreateAction(WarCry, BullCharge));

			actions.Add(Strategy.CreateAction(WildSwing).SetWeight(5));

			that._actions = actions;
		}
	}
}

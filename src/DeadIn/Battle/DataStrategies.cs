/*
 * Maps strategy names to prebuilt Strategy objects and returns them by name. It also defines the
 * archer strategy as an ordered list of weighted, constrained actions built in its constructor.
 * The map creates one instance per key during type initialization, so every caller asking for the
 * same name gets the same object.
 */
using System.Collections.Generic;

using UnityEngine;

using Sirenix.OdinInspector;

namespace DeadIn.Battle
{
	public static class DataStrategies
	{
		/// <summary>
		/// Keys are exact and case-sensitive, so callers must match spellings such as
		/// "ShieldMaiden" and "BjornImba" exactly. A duplicate key would throw during type
		/// initialization.
		/// </summary>
		static Dictionary<string,Strategy> _strategies = new Dictionary<string, Strategy>
		{
			{"Test",						new DataStrategyTest()},
			{"KnivesGuy",					new DataStrategyKnivesGuy()},
			{"KnivesGuy Elite",				new DataStrategyKnivesGuyElite()},
			{"Plunderer",					new DataStrategyPlunderer()},
			{"Plunderer Elite",				new DataStrategyPlundererElite()},
			{"Archer",						new DataStrategyArcher()},
			{"Archer Elite",				new DataStrategyArcherElite()},
			{"Drunkard",					new DataStrategyDrunkard()},
			{"Drunkard Elite",				new DataStrategyDrunkardElite()},
			{"Slaver",						new DataStrategySlaver()},
			{"Slaver Elite",				new DataStrategySlaverElite()},
			{"Berserker",					new DataStrategyBerserker()},
			{"Berserker Elite",				new DataStrategyBerserkerElite()},
			{"ShieldMaiden",				new DataStrategyShieldMaiden()},
			{"ShieldMaiden Elite",			new DataStrategyShieldMaidenElite()},
			{"Egill",						new DataStrategyEgill()},
			{"Njall",						new DataStrategyNjall()},
			{"Gwendolen",					new DataStrategyGwendolen()},
			{"Grim",						new DataStrategyGrim()},
			{"Bjorn",						new DataStrategyBjorn()},
			{"BjornImba",						new DataStrategyBjornImba()}
		};

		public static Strategy GetStrategy(string strategyID)
		{

			Strategy strategy;
			// An unknown name returns null, but a null strategyID throws ArgumentNullException
			// from TryGetValue, so callers need a non-null id.
			if(_strategies.TryGetValue(strategyID, out strategy))
				return strategy;
			else
				return null;

		}
	}

	public class DataStrategyArcher : Strategy
	{
		/// <summary>
		/// These are the skill names passed to CreateAction, plus the id used as a target-selection
		/// constraint for Arrow To The Knee.
		/// </summary>
		protected const string __ARROW_TO_THE_KNEE = "Arrow To The Knee";
		protected const string __ARROW_TO_THE_KNEE_DEBUFF = "ArrowToTheKnee_Debuff";
		protected const string __LETHAL_ARROW = "Lethal Arrow";
		protected const string __OPPORTUNISTIC = "Opportunistic";
		protected const string __STRAIGHT_SHOT = "Straight Shot";

		public DataStrategyArcher()
		{
			// Each entry chains calls on the action that CreateAction returns. The move and Lethal
			// Arrow entries get weight 100 and the end-turn entry gets 0.5, while entries without
			// SetWeight keep whatever CreateAction gives them. The ap thresholds gate some
			// actions: end turn needs ap of at most 2, Opportunistic needs at most 4, and the move
			// needs ap other than 3.
			_actions = new List<StrategyAction>()
			{
				// PRIORITY
				{CreateAction(__MOVE)								// can't back off if cornered
				 .OverrideSkillInfos	(E_BattleRow.Front, E_BattleLaneTargeting.Self, E_BattleGroundTargeting.Ally, E_BattleRowTargeting.Current)
				 .AddConstraint			(E_WeightModifierType.Self, "cornered", TPHelpers.E_GenericComparison.Equal, 0f)
				 .AddConstraint			(E_WeightModifierType.Self, "alliesCounts", TPHelpers.E_GenericComparison.More, 0f)
				 .AddConstraint			(E_WeightModifierType.Self, "ap", TPHelpers.E_GenericComparison.NotEqual, 3f)
				 .SetWeight				(100f)},

				{CreateAction(__LETHAL_ARROW)						// guaranteed kill
				 .SetWeight				(100f)},

				{CreateAction(__END_TURN)							// ap recovery on back row
				 .OverrideSkillInfos	(E_BattleRow.Back, E_BattleLaneTargeting.Self, E_BattleGroundTargeting.Ally, E_BattleRowTargeting.Current)
				 .AddConstraint			(E_WeightModifierType.Self, "ap", TPHelpers.E_GenericComparison.LessEqual, 2f)
				 .SetWeight				(0.5f)},

				{CreateAction(__ARROW_TO_THE_KNEE)					// debuff
				 .AddConstraintForTargetSelection(__ARROW_TO_THE_KNEE_DEBUFF, TPHelpers.E_GenericComparison.Equal, 0f)},

				{CreateAction(__STRAIGHT_SHOT)						// best damage output low ap to kill front
				},

				{CreateAction(__OPPORTUNISTIC)						// cheaper opportunity kill
				 .AddConstraint			(E_WeightModifierType.Self, "ap", TPHelpers.E_GenericComparison.LessEqual, 4f)},

			};
		}
	}
}

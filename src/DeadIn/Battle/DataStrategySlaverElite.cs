/*
 * Builds a fixed, ordered list of weighted AI actions for an enemy and stores it in the inherited
 * _actions list at construction. Each action names a skill, or the inherited move and end-turn
 * actions. It then attaches conditions on self or on targets, plus weight modifiers, all keyed by
 * strings such as "row", "preferedRow", "cornered" or buff IDs compared against numbers. Several
 * skills appear more than once with different conditions, so the same skill gets different
 * weighting in each situation.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DeadIn.Battle
{
	public class DataStrategySlaverElite : Strategy
	{
		/// <summary>
		/// These identifiers are passed to CreateAction as action names and as condition keys, so
		/// they must change together with the skill and buff names they stand for.
		/// </summary>
		protected const string __AMPLE_WHIP = "Ample Whip 1";
		protected const string __COME_SAY_HI = "Come Say Hi 1";
		protected const string __ENSNARE = "Ensnare";
		protected const string __ENSNARE_DEBUFF = "Ensnare_Debuff";
		protected const string __ENSNARE_SELF_DEBUFF = "Ensnare_Self_Debuff";
		protected const string __FIGHT_FOR_ME = "Fight For Me";
		protected const string __FIGHT_FOR_ME_BUFF = "FightForMe_Buff";

		public DataStrategySlaverElite()
		{
			DataStrategySlaverElite that = this;
			List<StrategyAction> actions = new List<StrategyAction>();

			// Ensnare is offered only on targets whose Ensnare_Debuff value is 0, and only while
			// this character's Ensnare_Self_Debuff value is 0 and its alliesCounts value is above
			// 0.
			actions.Add(
				Strategy.CreateAction(__ENSNARE)
						.AddConstraintForTargetSelection(__ENSNARE_DEBUFF, TPHelpers.E_GenericComparison.Equal, 0)
						.AddConstraint(Strategy.E_WeightModifierType.Self,
									   __ENSNARE_SELF_DEBUFF,
									   TPHelpers.E_GenericComparison.Equal,
									   0)
						.AddConstraint(Strategy.E_WeightModifierType.Self,
									   "alliesCounts",
									   TPHelpers.E_GenericComparison.More,
									   0));

			// Ample Whip requires charCounts of at least 2 in target selection, and gets weight
			// modifier 100 when charCounts equals 3.
			actions.Add(Strategy.CreateAction(__AMPLE_WHIP)
								.AddConstraintForTargetSelection("charCounts", TPHelpers.E_GenericComparison.MoreEqual, 2)
								.AddWeightModifier(Strategy.E_WeightModifierType.Targets,
												   "charCounts",
												   TPHelpers.E_GenericComparison.Equal,
												   3,
												   100));

			// First Come Say Hi variant, for targets on row 1. In target selection, preferedRow -1
			// gets modifier 10 and preferedRow 1 gets 0.1; on targets, they get 2 and 0.1.
			actions.Add(
				Strategy.CreateAction(__COME_SAY_HI)
						.AddConstraintForTargetSelection("row", TPHelpers.E_GenericComparison.Equal, 1)
						.AddWeightModifierForTargetSelection("preferedRow", TPHelpers.E_GenericComparison.Equal, -1, 10)
						.AddWeightModifierForTargetSelection("preferedRow", TPHelpers.E_GenericComparison.Equal, 1, 0.1f)
						.AddWeightModifier(Strategy.E_WeightModifierType.Targets,
										   "preferedRow",
										   TPHelpers.E_GenericComparison.Equal,
										   -1,
										   2)
						.AddWeightModifier(Strategy.E_WeightModifierType.Targets,
										   "preferedRow",
										   TPHelpers.E_GenericComparison.Equal,
										   1,
										   0.1f));

			// Second variant, for cornered targets: it uses the same target-selection values as
			// the first but much smaller target modifiers, 0.2 and 0.01.
			actions.Add(
				Strategy.CreateAction(__COME_SAY_HI)
						.AddConstraintForTargetSelection("cornered", TPHelpers.E_GenericComparison.Equal, 1)
						.AddWeightModifierForTargetSelection("preferedRow", TPHelpers.E_GenericComparison.Equal, -1, 10.0f)
						.AddWeightModifierForTargetSelection("preferedRow", TPHelpers.E_GenericComparison.Equal, 1, 0.1f)
						.AddWeightModifier(Strategy.E_WeightModifierType.Targets,
										   "preferedRow",
										   TPHelpers.E_GenericComparison.Equal,
										   -1,
										   0.2f)
						.AddWeightModifier(Strategy.E_WeightModifierType.Targets,
										   "preferedRow",
										   TPHelpers.E_GenericComparison.Equal,
										   1,
										   0.01f));

			// Third variant, for row 0, with base weight 0.001, the smallest base weight set in
			// this list.
			actions.Add(Strategy.CreateAction(__COME_SAY_HI)
								.AddConstraintForTargetSelection("row", TPHelpers.E_GenericComparison.Equal, 0)
								.SetWeight(0.001f));

			// Fight For Me when not cornered: targets must have FightForMe_Buff at 0 and a
			// preferedRow that is neither -1 nor 0, with modifier 100 for preferedRow 1 and for
			// row 1.
			actions.Add(Strategy.CreateAction(__FIGHT_FOR_ME)
								.AddConstraint(Strategy.E_WeightModifierType.Self,
											   "cornered",
											   TPHelpers.E_GenericComparison.Equal,
											   0)
								.AddConstraintForTargetSelection(__FIGHT_FOR_ME_BUFF,
																 TPHelpers.E_GenericComparison.Equal,
																 0)
								.AddConstraintForTargetSelection("preferedRow",
																 TPHelpers.E_GenericComparison.NotEqual,
																 -1)
								.AddConstraintForTargetSelection("preferedRow",
																 TPHelpers.E_GenericComparison.NotEqual,
																 0)
								.AddWeightModifierForTargetSelection("preferedRow",
																	 TPHelpers.E_GenericComparison.Equal,
																	 1,
																	 100)
								.AddWeightModifierForTargetSelection("row", TPHelpers.E_GenericComparison.Equal, 1, 100));

			// En fait il y a deux cas de move différents : un générique pour ranger nos copains, et un biaisé quand on souhaite se rapprocher du héros.

			actions.Add(Strategy.CreateAction(__MOVE)
								.AddConstraint(Strategy.E_WeightModifierType.Self,
											   "ap",
											   TPHelpers.E_GenericComparison.NotEqual,
											   2)
								.AddConstraint(Strategy.E_WeightModifierType.Self,
											   "alliesCounts",
											   TPHelpers.E_GenericComparison.More,
											   0)
								.SetWeight(0.3f));

			// Cornered counterpart of Fight For Me: it drops the buff check and carries base
			// weight 1000, like the cornered move after it.
			actions.Add(
				Strategy.CreateAction(__FIGHT_FOR_ME)
						.AddConstraint(Strategy.E_WeightModifierType.Self,
									   "cornered",
									   TPHelpers.E_GenericComparison.Equal,
									   1)
						.AddConstraintForTargetSelection("preferedRow", TPHelpers.E_GenericComparison.NotEqual, -1)
						.AddConstraintForTargetSelection("preferedRow", TPHelpers.E_GenericComparison.NotEqual, 0)
						.AddWeightModifierForTargetSelection("preferedRow", TPHelpers.E_GenericComparison.Equal, 1, 10)
						.SetWeight(1000));

			// Move when cornered and allies remain, with base weight 1000; the earlier move uses
			// 0.3 and requires ap not equal to 2.
			actions.Add(Strategy.CreateAction(__MOVE)
								.AddConstraint(Strategy.E_WeightModifierType.Self,
											   "alliesCounts",
											   TPHelpers.E_GenericComparison.More,
											   0)
								.AddConstraint(Strategy.E_WeightModifierType.Self,
											   "cornered",
											   TPHelpers.E_GenericComparison.Equal,
											   1)
								.SetWeight(1000));

			// End turn is offered when this character's ap equals 1; it sets no weight of its own.
			actions.Add(Strategy.CreateAction(__END_TURN)
								.AddConstraint(Strategy.E_WeightModifierType.Self,
											   "ap",
											   TPHelpers.E_GenericComparison.Equal,
											   1));

			// The full list replaces the inherited one, keeping the order in which the actions
			// were built.
			that._actions = actions;
		}
	}
}

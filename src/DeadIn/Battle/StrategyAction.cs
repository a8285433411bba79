using System.Collections.Generic;
using UnityEngine;

namespace DeadIn.Battle
{
	/// <summary>
	/// One entry of an enemy strategy table: a skill (named as in the character's class, or
	/// Strategy.__MOVE / __END_TURN), the conditions under which it may be chosen and how likely it
	/// is. Built by chaining from Strategy.CreateAction.
	///
	/// - Constraints must all hold. AddConstraint tests the caster (Self) or the chosen target
	///   (Targets); AddConstraintForTargetSelection filters the candidate targets.
	/// - The action's weight is its base weight (1, or SetWeight) times the multiplier of each
	///   AddWeightModifier whose test holds; a candidate target's weight is the product of the
	///   AddWeightModifierForTargetSelection multipliers whose test holds.
	/// - A linked skill (CreateAction's second name) is the skill this action prepares: the caster
	///   must have it and afford both.
	/// - OverrideSkillInfos replaces the skill's own caster row and targeting. With ownTargets false,
	///   those infos are not the action's targets but the targets the linked skill must find (a move
	///   made to reach them); the action then keeps its skill's own targets.
	/// The keys tested are those of Strategy.GetValue.
	/// </summary>
	public class StrategyAction
	{
		#region Nested types

		/// <summary>
		/// A key compared with a value; for a weight modifier, the multiplier it applies.
		/// </summary>
		protected class Condition
		{
			public Strategy.E_WeightModifierType Type;
			public string Key;
			public TPHelpers.E_GenericComparison Comparison;
			public float Value;
			public float Multiplier = 1f;

			public bool IsMetBy(BattleCharacter character, int groupCount)
			{
				return TPHelpers.GenericComparison(Strategy.GetValue(character, Key, groupCount), Value, Comparison);
			}
		}

		/// <summary>
		/// The caster row and targeting that replace the skill's own ones.
		/// </summary>
		protected class SkillInfos
		{
			public E_BattleRowTargeting SourceRow;
			public E_BattleLaneTargeting Lane;
			public E_BattleGroundTargeting Ground;
			public E_BattleRowTargeting Row;
			public bool OwnTargets;
		}

		/// <summary>
		/// What an action decided for a caster: the skill, its target and the action's weight.
		/// </summary>
		public class Choice
		{
			public DataBattleSkill Skill;
			public BattleCharacter Target;
			public float Weight;

			public Choice(DataBattleSkill skill, BattleCharacter target, float weight)
			{
				Skill = skill;
				Target = target;
				Weight = weight;
			}
		}

		#endregion

		#region Fields

		protected string _skillName;
		protected string _linkedSkillName;
		protected float _weight = 1f;
		protected SkillInfos _overriddenInfos;
		protected List<Condition> _constraints = new List<Condition>();
		protected List<Condition> _targetConstraints = new List<Condition>();
		protected List<Condition> _weightModifiers = new List<Condition>();
		protected List<Condition> _targetWeightModifiers = new List<Condition>();

		#endregion

		public StrategyAction(string skillName, string linkedSkillName)
		{
			_skillName = skillName;
			_linkedSkillName = linkedSkillName;
		}

		#region Building

		public StrategyAction SetWeight(float weight)
		{
			_weight = Mathf.Max(0f, weight);

			return this;
		}

		public StrategyAction OverrideSkillInfos(E_BattleRow sourceRow,
												 E_BattleLaneTargeting laneTargeting,
												 E_BattleGroundTargeting groundTargeting,
												 E_BattleRowTargeting rowTargeting,
												 bool ownTargets = true)
		{
			_overriddenInfos = new SkillInfos
			{
				SourceRow = sourceRow == E_BattleRow.Front ? E_BattleRowTargeting.Front : E_BattleRowTargeting.Back,
				Lane = laneTargeting,
				Ground = groundTargeting,
				Row = rowTargeting,
				OwnTargets = ownTargets
			};

			return this;
		}

		public StrategyAction AddConstraint(Strategy.E_WeightModifierType type,
											string key,
											TPHelpers.E_GenericComparison comparison,
											float value)
		{
			_constraints.Add(new Condition { Type = type, Key = key, Comparison = comparison, Value = value });

			return this;
		}

		public StrategyAction AddConstraintForTargetSelection(string key,
															  TPHelpers.E_GenericComparison comparison,
															  float value)
		{
			_targetConstraints.Add(new Condition { Type = Strategy.E_WeightModifierType.Targets, Key = key, Comparison = comparison, Value = value });

			return this;
		}

		public StrategyAction AddWeightModifier(Strategy.E_WeightModifierType type,
												string key,
												TPHelpers.E_GenericComparison comparison,
												float value,
												float multiplier)
		{
			_weightModifiers.Add(new Condition { Type = type, Key = key, Comparison = comparison, Value = value, Multiplier = multiplier });

			return this;
		}

		public StrategyAction AddWeightModifierForTargetSelection(string key,
																  TPHelpers.E_GenericComparison comparison,
																  float value,
																  float multiplier)
		{
			_targetWeightModifiers.Add(new Condition { Type = Strategy.E_WeightModifierType.Targets, Key = key, Comparison = comparison, Value = value, Multiplier = multiplier });

			return this;
		}

		#endregion

		#region Evaluation

		/// <summary>
		/// What this action would do for the caster now, or null when it can't be chosen (the caster
		/// lacks the skill or the AP, stands in the wrong row, a constraint fails or no target is
		/// left).
		/// </summary>
		public Choice Evaluate(BattleCharacter caster)
		{
			BattleManager manager = TPSingleton<BattleManager>.Get();

			DataBattleSkill skill = Strategy.ResolveSkill(caster, _skillName);
			if (skill == null || caster.Ap < skill._ApCost)
			{
				return null;
			}

			DataBattleSkill linkedSkill = null;
			if (!string.IsNullOrEmpty(_linkedSkillName))
			{
				linkedSkill = Strategy.ResolveSkill(caster, _linkedSkillName);
				if (linkedSkill == null || caster.Ap < skill._ApCost + linkedSkill._ApCost)
				{
					return null;
				}
			}

			// Constraints on the caster.
			for (int i = 0; i < _constraints.Count; i++)
			{
				if (_constraints[i].Type == Strategy.E_WeightModifierType.Self && !_constraints[i].IsMetBy(caster, 1))
				{
					return null;
				}
			}

			// The caster's row and the candidate targets.
			bool ownTargets = _overriddenInfos == null || _overriddenInfos.OwnTargets;
			E_BattleRowTargeting sourceRow = _overriddenInfos != null ? _overriddenInfos.SourceRow : skill._SourceRow;
			if (!DataBattleSkill.IsRowAllowed(sourceRow, caster._GameplayRow))
			{
				return null;
			}

			List<BattleCharacter> candidates;
			if (_overriddenInfos != null)
			{
				candidates = manager.GetTargets(caster, _overriddenInfos.Ground, _overriddenInfos.Row, _overriddenInfos.Lane);
			}
			else
			{
				candidates = manager.GetTargets(caster, skill);
			}

			// Filter and weigh the candidates, then draw one.
			DataBattleSkill groupSkill = ownTargets ? skill : linkedSkill;
			List<BattleCharacter> kept = new List<BattleCharacter>();
			List<float> weights = new List<float>();
			for (int c = 0; c < candidates.Count; c++)
			{
				int groupCount = groupSkill != null ? manager.GetAffectedCharacters(groupSkill, candidates[c]).Count : 1;

				if (!AreTargetConditionsMet(candidates[c], groupCount))
				{
					continue;
				}

				float targetWeight = 1f;
				for (int m = 0; m < _targetWeightModifiers.Count; m++)
				{
					if (_targetWeightModifiers[m].IsMetBy(candidates[c], groupCount))
					{
						targetWeight *= _targetWeightModifiers[m].Multiplier;
					}
				}

				if (targetWeight > 0f)
				{
					kept.Add(candidates[c]);
					weights.Add(targetWeight);
				}
			}

			int index = Strategy.WeightedRandomIndex(weights);
			if (index < 0)
			{
				return null;
			}

			BattleCharacter chosen = kept[index];
			int chosenGroupCount = groupSkill != null ? manager.GetAffectedCharacters(groupSkill, chosen).Count : 1;

			// The action's own target: the chosen one, or the skill's own target when the infos
			// described the linked skill's targets.
			BattleCharacter target = chosen;
			if (!ownTargets)
			{
				List<BattleCharacter> skillTargets = manager.GetTargets(caster, skill);
				if (skillTargets.Count == 0)
				{
					return null;
				}

				target = skillTargets.Contains(caster) ? caster : skillTargets.RandomElement();
			}

			// The action's weight.
			float weight = _weight;
			for (int m = 0; m < _weightModifiers.Count; m++)
			{
				BattleCharacter tested = _weightModifiers[m].Type == Strategy.E_WeightModifierType.Self ? caster : chosen;
				int groupCount = _weightModifiers[m].Type == Strategy.E_WeightModifierType.Self ? 1 : chosenGroupCount;
				if (_weightModifiers[m].IsMetBy(tested, groupCount))
				{
					weight *= _weightModifiers[m].Multiplier;
				}
			}

			return weight > 0f ? new Choice(skill, target, weight) : null;
		}

		/// <summary>
		/// The target selection constraints, and the Targets constraints of AddConstraint, on one
		/// candidate.
		/// </summary>
		protected bool AreTargetConditionsMet(BattleCharacter candidate, int groupCount)
		{
			for (int i = 0; i < _targetConstraints.Count; i++)
			{
				if (!_targetConstraints[i].IsMetBy(candidate, groupCount))
				{
					return false;
				}
			}

			for (int i = 0; i < _constraints.Count; i++)
			{
				if (_constraints[i].Type == Strategy.E_WeightModifierType.Targets && !_constraints[i].IsMetBy(candidate, groupCount))
				{
					return false;
				}
			}

			return true;
		}

		public override string ToString()
		{
			return string.IsNullOrEmpty(_linkedSkillName) ? _skillName : _skillName + " (for " + _linkedSkillName + ")";
		}

		#endregion
	}
}

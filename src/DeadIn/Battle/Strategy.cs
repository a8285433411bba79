using System.Collections.Generic;
using UnityEngine;

namespace DeadIn.Battle
{
	/// <summary>
	/// How a computer-controlled character picks what to do: a table of StrategyActions, filled by
	/// each DataStrategy* constructor. Each time the character may act, every action of the table
	/// is evaluated and one of those that can be taken is drawn, with a chance in proportion to its
	/// weight. When none can be taken, the character ends its turn. A character whose table is
	/// empty uses any of its class skills it can use, on a random target, or else moves to the
	/// other row when its skills can be used from there.
	/// </summary>
	public abstract class Strategy
	{
		#region Nested types

		/// <summary>
		/// Who a constraint or a weight modifier tests: the caster, or the target it chose.
		/// </summary>
		public enum E_WeightModifierType
		{
			Self,
			Targets,
		}

		#endregion

		#region Constants

		/// <summary>
		/// Skill names standing for the fight scene's move and end-turn skills.
		/// </summary>
		public const string __MOVE = "__Move";
		public const string __END_TURN = "__EndTurn";

		#endregion

		protected List<StrategyAction> _actions { get; set; }

		protected Strategy()
		{
			_actions = new List<StrategyAction>();
		}

		#region Building

		public static StrategyAction CreateAction(string skillName, string linkedSkillName = null)
		{
			return new StrategyAction(skillName, linkedSkillName);
		}

		#endregion

		#region Choice

		/// <summary>
		/// The action the caster takes now, or null when it should end its turn.
		/// </summary>
		public StrategyAction.Choice ChooseAction(BattleCharacter caster)
		{
			if (_actions == null || _actions.Count == 0)
			{
				return ChooseDefaultAction(caster);
			}

			List<StrategyAction.Choice> choices = new List<StrategyAction.Choice>();
			List<float> weights = new List<float>();
			for (int i = 0; i < _actions.Count; i++)
			{
				StrategyAction.Choice choice = _actions[i].Evaluate(caster);
				if (choice != null)
				{
					choices.Add(choice);
					weights.Add(choice.Weight);
				}
			}

			int index = WeightedRandomIndex(weights);
			return index >= 0 ? choices[index] : null;
		}

		/// <summary>
		/// Any class skill the caster can use now, on a random target of it; else the move to the
		/// other row when its class skills can be used from there; null when neither.
		/// </summary>
		public static StrategyAction.Choice ChooseDefaultAction(BattleCharacter caster)
		{
			BattleManager manager = TPSingleton<BattleManager>.Get();
			List<StrategyAction.Choice> choices = new List<StrategyAction.Choice>();

			for (int i = 0; i < caster._Skills.Count; i++)
			{
				DataBattleSkill skill = caster._Skills[i];
				if (skill == null || !manager.CanUseSkill(caster, skill))
				{
					continue;
				}

				List<BattleCharacter> targets = manager.GetTargets(caster, skill);
				if (targets.Count > 0)
				{
					choices.Add(new StrategyAction.Choice(skill, targets.RandomElement(), 1f));
				}
			}

			if (choices.Count > 0)
			{
				return choices.RandomElement();
			}

			// Cornered: it moves to the other row when its skills can be used from there.
			DataBattleSkill move = manager._moveDataSkill;
			E_BattleRow otherRow = caster._GameplayRow == E_BattleRow.Front ? E_BattleRow.Back : E_BattleRow.Front;
			if (manager.CanUseSkill(caster, move) && !manager.IsCornered(caster, otherRow))
			{
				List<BattleCharacter> moveTargets = manager.GetTargets(caster, move);
				if (moveTargets.Contains(caster))
				{
					return new StrategyAction.Choice(move, caster, 1f);
				}
			}

			return null;
		}

		#endregion

		#region Helpers

		/// <summary>
		/// The skill a strategy names: the scene's move or end turn, or the caster's class skill of
		/// that name. Null when the caster has no such skill.
		/// </summary>
		public static DataBattleSkill ResolveSkill(BattleCharacter caster, string skillName)
		{
			if (skillName == __MOVE)
			{
				return TPSingleton<BattleManager>.Get()._moveDataSkill;
			}

			if (skillName == __END_TURN)
			{
				return TPSingleton<BattleManager>.Get()._endTurnDataSkill;
			}

			for (int i = 0; i < caster._Skills.Count; i++)
			{
				if (caster._Skills[i] != null && caster._Skills[i]._ID == skillName)
				{
					return caster._Skills[i];
				}
			}

			return null;
		}

		/// <summary>
		/// The value a strategy key reads on a character:
		/// "ap" its AP; "hp" its health; "row" 0 in the front row, 1 in the back row;
		/// "preferedRow" the row its class skills are used from (0 front, 1 back, -1 either);
		/// "cornered" 1 when none of its class skills can be used where it stands, else 0;
		/// "alliesCounts" how many of its allies are still standing; "charCounts" how many
		/// characters the skill affects through this target; any other key is a buff ID, and
		/// reads how many stacks of that buff the character bears.
		/// </summary>
		public static float GetValue(BattleCharacter character, string key, int groupCount)
		{
			switch (key)
			{
				case "ap":
					return character.Ap;
				case "hp":
					return character._Hp;
				case "row":
					return character._GameplayRow == E_BattleRow.Front ? 0 : 1;
				case "preferedRow":
					return character._PreferedRow;
				case "cornered":
					return TPSingleton<BattleManager>.Get().IsCornered(character) ? 1 : 0;
				case "alliesCounts":
					return TPSingleton<BattleManager>.Get().GetLivingAllies(character).Count;
				case "charCounts":
					return groupCount;
				default:
					return character.GetBuffStacks(key);
			}
		}

		/// <summary>
		/// An index drawn with a chance in proportion to its weight; -1 when no weight is above 0.
		/// </summary>
		public static int WeightedRandomIndex(List<float> weights)
		{
			float total = 0f;
			for (int i = 0; i < weights.Count; i++)
			{
				total += Mathf.Max(0f, weights[i]);
			}

			if (total <= 0f)
			{
				return -1;
			}

			float roll = RandomManager.Random(0f, total);
			int last = -1;
			for (int i = 0; i < weights.Count; i++)
			{
				if (weights[i] <= 0f)
				{
					continue;
				}

				last = i;
				roll -= weights[i];
				if (roll < 0f)
				{
					return i;
				}
			}

			return last;
		}

		#endregion
	}
}

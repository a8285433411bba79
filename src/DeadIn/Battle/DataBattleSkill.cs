using System.Collections.Generic;
using UnityEngine;

namespace DeadIn.Battle
{
	/// <summary>
	/// A battle skill: what it costs, where its caster must stand, whom it targets, the attack it
	/// makes (which may differ from the front and the back row) and its effects. Like
	/// DataBattleClass, the name, description and icon keys come from the asset name, which is also
	/// the name enemy strategies give the skill.
	/// </summary>
	[CreateAssetMenu(fileName = "New Battle Skill",
					 menuName = "DeadInGames/Battle Skill",
					 order = 1021)]
	public class DataBattleSkill : ScriptableObject
	{
		#region Serialized fields

		[Header("Cost")]
		[SerializeField] protected int _apCost = 1;
		[SerializeField] protected bool _endsTurn;

		[Header("Caster")]
		[Tooltip("Row the caster must stand in; Current means either row.")]
		[SerializeField] protected E_BattleRowTargeting _sourceRow = E_BattleRowTargeting.Current;

		[Header("Targeting")]
		[SerializeField] protected E_BattleGroundTargeting _groundTargeting = E_BattleGroundTargeting.Enemy;
		[SerializeField] protected E_BattleRowTargeting _rowTargeting = E_BattleRowTargeting.Front;
		[SerializeField] protected E_BattleLaneTargeting _laneTargeting = E_BattleLaneTargeting.Any;
		[Tooltip("Hits every character of the target's row instead of the target alone.")]
		[SerializeField] protected bool _hitsWholeRow;

		[Header("Attack")]
		[SerializeField] protected bool _noAttack;
		[SerializeField] protected DataBattleSkillAttack _attackFromFront = new DataBattleSkillAttack();
		[SerializeField] protected DataBattleSkillAttack _attackFromBack = new DataBattleSkillAttack();

		[Header("Effects")]
		[SerializeField] protected List<DataBattleSkillEffect> _effects = new List<DataBattleSkillEffect>();

		[Header("Sounds")]
		[SerializeField] protected DataBattleSkillSounds _sounds = new DataBattleSkillSounds();

		#endregion

		#region Accessors

		public string _ID => name;

		public string _Name => GetName(null);

		public string _Description
		{
			get
			{
				string key = "BattleSkill_Description_" + name;
				return Localization.Exists(key) ? Localization.Get(key) : string.Empty;
			}
		}

		public string _IconSpritename => "UI_Combat_Skills_" + name;

		public int _ApCost => Mathf.Max(0, _apCost);

		public bool _EndsTurn => _endsTurn;

		public E_BattleRowTargeting _SourceRow => _sourceRow;

		public E_BattleGroundTargeting _GroundTargeting => _groundTargeting;

		public E_BattleRowTargeting _RowTargeting => _rowTargeting;

		public E_BattleLaneTargeting _LaneTargeting => _laneTargeting;

		public bool _HitsWholeRow => _hitsWholeRow;

		public bool _NoAttack => _noAttack;

		public List<DataBattleSkillEffect> _Effects => _effects;

		public DataBattleSkillSounds _Sounds => _sounds;

		#endregion

		#region Rules

		/// <summary>
		/// The skill's name; a character may have its own wording ("BattleSkill_Name_" + skill +
		/// "_" + character ID). Falls back to the asset name when there is no localization.
		/// </summary>
		public string GetName(string characterID)
		{
			string key = "BattleSkill_Name_" + name;

			if (!string.IsNullOrEmpty(characterID) && Localization.Exists(key + "_" + characterID))
			{
				return Localization.Get(key + "_" + characterID);
			}

			return Localization.Exists(key) ? Localization.Get(key) : name;
		}

		/// <summary>
		/// A copy of the attack the skill makes from that row, without any buff.
		/// </summary>
		public DataBattleSkillAttack ComputeAttack(E_BattleRow row)
		{
			DataBattleSkillAttack attack = new DataBattleSkillAttack();
			attack.Copy(row == E_BattleRow.Front ? _attackFromFront : _attackFromBack);

			return attack;
		}

		/// <summary>
		/// Whether a caster standing in that row may use the skill.
		/// </summary>
		public bool IsUsableFromRow(E_BattleRow row)
		{
			return IsRowAllowed(_sourceRow, row);
		}

		/// <summary>
		/// Whether a row condition (Front, Back, or Current for either row) allows that row.
		/// </summary>
		public static bool IsRowAllowed(E_BattleRowTargeting condition, E_BattleRow row)
		{
			switch (condition)
			{
				case E_BattleRowTargeting.Front:
					return row == E_BattleRow.Front;
				case E_BattleRowTargeting.Back:
					return row == E_BattleRow.Back;
				default:
					return true;
			}
		}

		/// <summary>
		/// The skill's name, AP cost, attack (with the given attack buffs, when there are some) and
		/// effects, for the skill buttons' tooltip.
		/// </summary>
		public string GetTooltip(string characterID, E_BattleRow row, DataBattleSkillAttack buffsOffset)
		{
			string tooltip = string.Format("[b]{0}[/b]  ({1})",
										   GetName(characterID),
										   Localization.Format("BattleSkill_ApCost", _ApCost));

			string description = _Description;
			if (!string.IsNullOrEmpty(description))
			{
				tooltip += "\n" + description;
			}

			if (!_noAttack)
			{
				DataBattleSkillAttack attack = ComputeAttack(row);
				DataBattleSkillAttack buffed = buffsOffset != null ? (attack + buffsOffset).Clamp() : attack;

				tooltip += "\n" + Localization.Format("BattleSkill_Attack",
													  buffed.GetFormattedBuffedHit(attack.Hit),
													  buffed.GetFormattedBuffedDamage(attack.Damage),
													  buffed.GetFormattedBuffedCrit(attack.Crit));
			}

			for (int i = 0; i < _effects.Count; i++)
			{
				string effectText = _effects[i].GetTooltipText();
				if (!string.IsNullOrEmpty(effectText))
				{
					tooltip += "\n• " + effectText;
				}
			}

			return tooltip;
		}

		#endregion

		#region Scene defaults

		/// <summary>
		/// The move a fight scene uses when none is set: for 1 AP, the caster steps to the other row
		/// of its lane.
		/// </summary>
		public static DataBattleSkill CreateDefaultMove()
		{
			DataBattleSkill skill = CreateInstance<DataBattleSkill>();
			skill.name = "Move";
			skill._apCost = 1;
			skill.SetSelfTargeting();
			skill._effects.Add(new DataBattleSkillEffect(E_BattleSkillEffectTargeting.Caster, E_MoveTarget.Switch));

			return skill;
		}

		/// <summary>
		/// The end of turn a fight scene uses when none is set: free, on the caster, ends its turn.
		/// </summary>
		public static DataBattleSkill CreateDefaultEndTurn()
		{
			DataBattleSkill skill = CreateInstance<DataBattleSkill>();
			skill.name = "End Turn";
			skill._apCost = 0;
			skill._endsTurn = true;
			skill.SetSelfTargeting();

			return skill;
		}

		protected void SetSelfTargeting()
		{
			_sourceRow = E_BattleRowTargeting.Current;
			_groundTargeting = E_BattleGroundTargeting.Ally;
			_rowTargeting = E_BattleRowTargeting.Current;
			_laneTargeting = E_BattleLaneTargeting.Self;
			_noAttack = true;
		}

		#endregion
	}
}

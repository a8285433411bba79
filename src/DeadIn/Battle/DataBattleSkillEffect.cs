using System;
using UnityEngine;

namespace DeadIn.Battle
{
	/// <summary>
	/// One effect of a battle skill, applied to the skill's targets (when the attack hits them, or
	/// always for a skill without attack) or to its caster, and only when the caster stands in the
	/// source row. An effect can add a buff for some turns, move, purge buffs, make the caster guard
	/// the target, offset health and give a trait.
	/// </summary>
	[Serializable]
	public class DataBattleSkillEffect
	{
		[SerializeField] protected E_BattleSkillEffectTargeting _targeting = E_BattleSkillEffectTargeting.Targets;
		[SerializeField] protected E_BattleRowTargeting _sourceRow = E_BattleRowTargeting.Current;

		[Header("Buff")]
		[SerializeField] protected string _buffID = string.Empty;
		[SerializeField] protected int _buffDuration = 1;

		[Header("Move")]
		[SerializeField] protected bool _move;
		[SerializeField] protected E_MoveTarget _moveTarget = E_MoveTarget.Switch;

		[Header("Others")]
		[SerializeField] protected E_BuffType _purge = E_BuffType.None;
		[SerializeField] protected bool _guard;
		[SerializeField] protected int _healthOffset;
		[SerializeField] protected string _traitID = string.Empty;

		public DataBattleSkillEffect()
		{
		}

		public DataBattleSkillEffect(E_BattleSkillEffectTargeting targeting, E_MoveTarget moveTarget)
		{
			_targeting = targeting;
			_move = true;
			_moveTarget = moveTarget;
		}

		public E_BattleSkillEffectTargeting _Targeting => _targeting;

		public E_BattleRowTargeting _SourceRow => _sourceRow;

		/// <summary>
		/// The buff this effect adds, or null.
		/// </summary>
		public DataBattleBuff _Buff => string.IsNullOrEmpty(_buffID) ? null : DataBattleBuffs.GetBuff(_buffID);

		/// <summary>
		/// In turns of the character who bears the buff.
		/// </summary>
		public int _BuffDuration => Mathf.Max(1, _buffDuration);

		public bool _Move => _move;

		public E_MoveTarget _MoveTarget => _moveTarget;

		public E_BuffType _Purge => _purge;

		public bool _Guard => _guard;

		public int _HealthOffset => _healthOffset;

		/// <summary>
		/// The trait this effect gives, or null.
		/// </summary>
		public DataTrait _Trait => string.IsNullOrEmpty(_traitID) ? null : DataLookup.GetTrait(_traitID);

		/// <summary>
		/// Whether the effect harms whom it hits: a debuff, a move, a purge of buffs, lost health or
		/// a trait with a battle debuff. Such effects can be resisted by an opponent.
		/// </summary>
		public bool _IsNegative
		{
			get
			{
				DataBattleBuff buff = _Buff;
				DataTrait trait = _Trait;

				return (buff != null && buff._IsDebuff)
					|| _move
					|| _purge == E_BuffType.Buffs
					|| _purge == E_BuffType.All
					|| _healthOffset < 0
					|| (trait != null && trait._BattleDebuff != null);
			}
		}

		/// <summary>
		/// One line per part of the effect, for the skill tooltip.
		/// </summary>
		public string GetTooltipText()
		{
			string text = string.Empty;

			DataBattleBuff buff = _Buff;
			if (buff != null)
			{
				string buffText = buff.GetTooltipText(true, false);
				text = AddLine(text, Localization.Format("BattleSkillEffect_Buff",
														 DataBattleBuffs.GetName(buff._ID),
														 _BuffDuration,
														 buffText));
			}

			if (_move)
			{
				text = AddLine(text, TPHelpers.NguiFormattedColoredStringDisplay(Localization.Get("BattleSkillEffect_Move_" + _moveTarget.ToString()),
																				  DataLookupBattle.GetMoveEffectColor()));
			}

			if (_purge != E_BuffType.None)
			{
				text = AddLine(text, Localization.Get("BattleSkillEffect_Purge_" + _purge.ToString()));
			}

			if (_guard)
			{
				text = AddLine(text, TPHelpers.NguiFormattedColoredStringDisplay(Localization.Get("BattleSkillEffect_Guard"),
																				  DataLookupBattle.GetGuardEffectColor()));
			}

			if (_healthOffset != 0)
			{
				text = AddLine(text, DataBattleBuff.FormatBuffEffectStat(E_BuffEffectStat.Hp, _healthOffset));
			}

			DataTrait trait = _Trait;
			if (trait != null)
			{
				text = AddLine(text, Localization.Format("BattleSkillEffect_Trait", trait._Name));
			}

			if (string.IsNullOrEmpty(text))
			{
				return text;
			}

			text = string.Format("{0}: {1}", DataLookupBattle.GetSkillEffectTargetingName(_targeting), text);
			return DataLookupBattle.GetBattleSkillEffectSourceRowConditionDisplay(_sourceRow, text);
		}

		protected static string AddLine(string text, string line)
		{
			return string.IsNullOrEmpty(text) ? line : text + ", " + line;
		}
	}
}

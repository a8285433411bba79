/*
 * Gathers battle tuning constants and display helpers that turn stat enums and row conditions into
 * localized, color-tinted text. It also defines small serializable data types for attacks, attack
 * results, applied effects and skill sounds. DataBattleSkillAttack uses the hit, damage and crit
 * limits both for its inspector sliders and in Clamp. Its formatting methods pick a color from
 * DataLookupBattle by comparing the buffed value against the unbuffed one. Localization keys are
 * built by appending an enum member's ToString to a fixed prefix, so renaming an enum member
 * changes the key that gets looked up.
 */
using System.Collections.Generic;

using UnityEngine;

using Sirenix.OdinInspector;

using DeadIn;

namespace DeadIn.Battle
{
	public static class DataLookupBattle
	{

	public static readonly Vector2 __BATTLESTAT_PERMANENT_HP_RANGE = new Vector2(1, 20);
	public static readonly Vector2 __BATTLESTAT_PERMANENT_AP_RANGE = new Vector2(0, 12);
	public static readonly Vector2 __BATTLESTAT_PERMANENT_INIT_RANGE = new Vector2(0, 99);
	public static readonly Vector2 __BATTLESTAT_PERMANENT_EFFECTRES_RANGE = new Vector2(0, 100);
	public const int __BATTLEGROUND_MAX_CHARACTER = 3;
	public const float __VICTORY_XPGAIN = 0.25f;
	public const float __BATTLESTAT_EFFECTRES_MULT = 1.5f;
	public const int __BATTLESTAT_MAX_VITAL_HEALTH = 10;
	public const int __BATTLESTAT_MIN_AP = 3;

	public const int __BATTLESKILL_ATTACK_MAX_HIT = 100;
	public const int __BATTLESKILL_ATTACK_MAX_DEG = 99;
	public const int __BATTLESKILL_ATTACK_MAX_CRIT = 100;
	public const float __BATTLESKILL_ATTACK_CRIT_DEFAULT_MULT = 1.5f;

	public const float __BATTLESKILLEFFECT_GUARD_TRANSFERRED_DAMAGE = 0.66f;

	/// <summary>
	/// Index order matters: GetBuffColor reads 0 or 1, GetMoveEffectColor reads 2 and
	/// GetGuardEffectColor reads 3, so reordering the array swaps the colors shown.
	/// </summary>
	private static Color[] _effectsColors = new Color[]
	{
		new Color(0.36862746f, 0.7294118f, 0.9490196f), // buff
		new Color(0.91764706f, 0.45490196f, 1f), // debuff
		new Color(0.56078434f, 0.99607843f, 0f), // move
		new Color(1f, 0.99607843f, 0.654902f), // guard
	};

	//  ==============================
	// DISPLAY MANAGEMENT

	public static string GetBuffEffectStatName(E_BuffEffectStat buffEffectStat)
	{
		return Localization.Get($"BattleStat_Buff_{buffEffectStat.ToString()}");
	}

	/// <summary>
	/// Prefers a stat-specific key and falls back to the buff key. For Hp it checks BattleStat_Hp
	/// and, if that key is absent, returns the text for BattleStat_Buff_Hp.
	/// </summary>
	public static string GetStatName(E_BuffEffectStat buffEffectStat)
	{
		if (Localization.Exists($"BattleStat_{buffEffectStat.ToString()}"))
		{
			return Localization.Get($"BattleStat_{buffEffectStat.ToString()}");
		}
		else
		{
			return GetBuffEffectStatName(buffEffectStat);
		}
	}

	public static string AttenuateString(string content)
	{
		// The attenuated tag opens and the full-alpha tag closes, so any text after the result is
		// drawn at full alpha again.
		return string.Format("{0}{1}{2}", __BBCODE_ATTENUATED, content, __BBCODE_FULL_ALPHA);
	}

	public const string __BBCODE_FULL_ALPHA = "[FF]";
	public const string __BBCODE_ATTENUATED = "[66]";

	public static string GetBattleSkillEffectSourceRowConditionDisplay(E_BattleRowTargeting sourceRow, string normalString = null, bool attenuated = false)
	{
		// Only Front and Back add a condition; any other row returns normalString unchanged, which
		// may be null.
		if (sourceRow != E_BattleRowTargeting.Front && sourceRow != E_BattleRowTargeting.Back)
		{
			return normalString;
		}

		string additionnalConditionString = $"[{Localization.Get("BattleSkillSourceRowCondition_" + sourceRow.ToString())}]";

		// For example, Front with "Heal" gives "[<Front text>] Heal", while Front with null or
		// empty text gives only the bracketed condition.
		if (string.IsNullOrEmpty(normalString))
		{
			return additionnalConditionString;
		}
		else
		{
			return $"{additionnalConditionString} {normalString}";
		}
	}

	public static string GetSkillEffectTargetingName(E_BattleSkillEffectTargeting skillEffectTargeting)
	{
		return Localization.Get("BattleSkillEffectTargeting_" + skillEffectTargeting.ToString());
	}

	public static Color GetBuffColor(bool debuff)
	{
		return _effectsColors[debuff ? 1 : 0];
	}

	public static Color GetMoveEffectColor()
	{
		return _effectsColors[2];
	}

	public static Color GetGuardEffectColor()
	{
		return _effectsColors[3];
	}
	}

	[System.Serializable]
	public class DataBattleSkillAttack
	{
		[Range(0, DataLookupBattle.__BATTLESKILL_ATTACK_MAX_HIT)]
		public int Hit = 0;
		/// <summary>
		/// x is the minimum damage and y the maximum, which is how Clamp and
		/// GetFormattedBuffedDamage treat them.
		/// </summary>
		public Vector2 Damage = new Vector2(0, 0);
		[Range(0, DataLookupBattle.__BATTLESKILL_ATTACK_MAX_CRIT)]
		public int Crit = 0;

		public DataBattleSkillAttack()
		{
		}

		[System.Obsolete("we will need to display directly the damage range")]
		public float GetAverageDamage()
		{
			return 666;
		}

		/// <summary>
		/// Vector2 is a struct, so Damage is copied by value, and later edits to either object do
		/// not affect the other.
		/// </summary>
		public void Copy(DataBattleSkillAttack original)
		{
			Hit = original.Hit;
			Damage = original.Damage;
			Crit = original.Crit;
		}

		/// <summary>
		/// x is clamped before y so that y's lower bound is the already-clamped minimum, which
		/// keeps min &lt;= max. For example, Damage (120, 50) becomes (99, 99), and Hit -5 becomes
		/// 0. It returns this, so it can be chained after the + operator.
		/// </summary>
		public DataBattleSkillAttack Clamp()
		{
			Hit = Mathf.Clamp(Hit, 0, DataLookupBattle.__BATTLESKILL_ATTACK_MAX_HIT);
			Damage.x = Mathf.Clamp(Damage.x, 0, DataLookupBattle.__BATTLESKILL_ATTACK_MAX_DEG);
			Damage.y = Mathf.Clamp(Damage.y, Damage.x, DataLookupBattle.__BATTLESKILL_ATTACK_MAX_DEG);
			Crit = Mathf.Clamp(Crit, 0, DataLookupBattle.__BATTLESKILL_ATTACK_MAX_CRIT);
			return this;
		}

		//	Operators
		public static DataBattleSkillAttack operator +(DataBattleSkillAttack a, DataBattleSkillAttack b)
		{
			// Sums component-wise into a new object without clamping and leaves both operands
			// unchanged. So Hit 90 + 20 gives 110 until Clamp brings it down to 100.
			return new DataBattleSkillAttack()
			{
				Hit = a.Hit + b.Hit,
				Damage = a.Damage + b.Damage,
				Crit = a.Crit + b.Crit
			};
		}

		public string GetFormattedBuffedHit(int unbuffedHit)
		{
			// A value higher than the unbuffed one gets the buff color, a lower one gets the
			// debuff color, and an equal one stays uncolored. For example, Hit 75 against 70 is
			// tinted as a buff.
			int sign = System.Math.Sign(Hit - unbuffedHit);
			string _HitDisplay = Hit.ToString();
			if (sign != 0)
			{
				_HitDisplay = TPHelpers.NguiFormattedColoredStringDisplay(_HitDisplay, DataLookupBattle.GetBuffColor(sign < 0));
			}

			return _HitDisplay;
		}

		public string GetFormattedBuffedCrit(int unbuffedCrit)
		{
			int sign = System.Math.Sign(Crit - unbuffedCrit);
			string _CritDisplay = Crit.ToString();
			if (sign != 0)
			{
				_CritDisplay = TPHelpers.NguiFormattedColoredStringDisplay(_CritDisplay, DataLookupBattle.GetBuffColor(sign < 0));
			}

			return _CritDisplay;
		}

		public string GetFormattedBuffedDamage(Vector2 unbuffedDamage)
		{
			// Min and max are compared and tinted separately. Damage (3, 6) against (3, 4) leaves
			// the 3 plain, gives the 6 the buff color, and yields "3 - 6" with color markup around
			// the 6.
			float signMin = System.Math.Sign(Damage.x - unbuffedDamage.x);
			float signMax = System.Math.Sign(Damage.y - unbuffedDamage.y);
			string _DamageMinDisplay = Damage.x.ToString();
			string _DamageMaxDisplay = Damage.y.ToString();

			if (signMin != 0)
			{
				_DamageMinDisplay = TPHelpers.NguiFormattedColoredStringDisplay(_DamageMinDisplay, DataLookupBattle.GetBuffColor(signMin < 0));
			}

			if (signMax != 0)
			{
				_DamageMaxDisplay = TPHelpers.NguiFormattedColoredStringDisplay(_DamageMaxDisplay, DataLookupBattle.GetBuffColor(signMax < 0));
			}

			return $"{_DamageMinDisplay} - {_DamageMaxDisplay}";
		}
	}

	[System.Serializable]
	public class DataBattleSkillAttackResult
	{
		public E_AttackResultType ResultType;
		public int Damage;
		public BattleCharacter Guardian;
		public int DamageOnGuardian;

		public DataBattleSkillAttackResult()
		{
		}
	}

	[System.Serializable]
	public class DataBattleSkillEffectsResult
	{
		public bool HasResistedEffects;
		public bool ContainedSomeNegativeEffectsThatHaveBeenResisted;
		/// <summary>
		/// The lists start empty rather than null so effect code can add to them directly. Purge
		/// starts at E_BuffType.None and HealthOffset at 0.
		/// </summary>
		public List<E_MoveTarget> Moves = new List<E_MoveTarget>();
		public List<KeyValuePair<DataBattleBuff, int>> Buffs = new List<KeyValuePair<DataBattleBuff, int>>();
		public E_BuffType Purge = E_BuffType.None;
		public List<DataTrait> Traits = new List<DataTrait>();
		public BattleCharacter Caster;
		public bool Guard;
		public int HealthOffset = 0;

		/// <summary>
		/// Only the caster and the resist flag are set here; every other field keeps its
		/// initializer default until it is filled.
		/// </summary>
		public DataBattleSkillEffectsResult(BattleCharacter caster, bool hasResistedEffects)
		{
			Caster = caster;
			HasResistedEffects = hasResistedEffects;
		}
	}

	[System.Serializable]
	public class DataBuffAndCharacter
	{
		public string BuffId = null;
		public BattleCharacter Character;

		public DataBuffAndCharacter(string buffId, BattleCharacter character)
		{
			BuffId = buffId;
			Character = character;
		}
	}

	[System.Serializable]
	public class DataBattleSkillSounds
	{
		/// <summary>
		/// Both clips come from serialized private fields, so they are set in the inspector and
		/// exposed read-only.
		/// </summary>
		[SerializeField]
		private AudioClip _skillUseClip = null;
		[SerializeField]
		private DataAudioClipTable _attackHitClips = null;

		public AudioClip _SkillUseClip
		{
			get
			{
				return _skillUseClip;
			}
		}

		/// <summary>
		/// Not cached: each read asks the table's _RandomClip again.
		/// </summary>
		public AudioClip _AttackHitClip
		{
			get
			{
				return _attackHitClips._RandomClip;
			}
		}

		public DataBattleSkillSounds()
		{
		}
	}
}

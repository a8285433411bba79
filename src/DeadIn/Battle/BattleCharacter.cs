using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace DeadIn.Battle
{
	/// <summary>
	/// A fighter on the battlefield: its battle infos (class, passive, stats and trait buffs), where
	/// it stands (side, lane, row), its health and action points, the temporary buffs it bears and
	/// who guards it. Stats are the infos' values plus the offsets of its trait buffs and temporary
	/// buffs, clamped to DataLookupBattle's ranges. The scene's clicks and hovers on it go to
	/// BattleManager.
	/// </summary>
	public class BattleCharacter : TPBehavior
	{
		#region Nested classes

		/// <summary>
		/// A temporary buff borne: how many times it is stacked and for how many more of the
		/// bearer's turns it lasts.
		/// </summary>
		public class AppliedBuff
		{
			public DataBattleBuff Buff;
			public int Stacks;
			public int TurnsLeft;
		}

		#endregion

		#region Serialized fields

		[Header("Battle infos")]
		[Tooltip("This fighter's own class, passive and stats; the battle's infos are laid over them.")]
		[SerializeField] protected DataBattleCharacterInfos _defaultInfos;

		#endregion

		#region State

		protected DataBattleCharacterInfos _infos;
		protected CharacterEntity _characterEntity;
		protected bool _player1;
		protected BattleLane _lane;
		protected E_BattleRow _row;
		protected int _hp;
		protected int _ap;
		protected int _hpMax;
		protected bool _isDead;
		protected List<DataBattleSkill> _skills = new List<DataBattleSkill>();
		protected List<AppliedBuff> _buffs = new List<AppliedBuff>();
		protected BattleCharacter _guardian;
		protected List<DataTrait> _gainedTraits = new List<DataTrait>();
		protected CharacterHud _hud;

		#endregion

		#region Events

		private UnityEvent _onDeath;
		private UnityEvent _onHpValueChanged;
		private UnityEvent _onApValueChanged;
		private UnityEvent _onApMaxValueChanged;
		private UnityEvent _onInitValueChanged;
		private UnityEvent _onEffectsResValueChanged;

		public UnityEvent _OnDeath { get { if (_onDeath == null) { _onDeath = new UnityEvent(); } return _onDeath; } }
		public UnityEvent _OnHpValueChanged { get { if (_onHpValueChanged == null) { _onHpValueChanged = new UnityEvent(); } return _onHpValueChanged; } }
		public UnityEvent _OnApValueChanged { get { if (_onApValueChanged == null) { _onApValueChanged = new UnityEvent(); } return _onApValueChanged; } }
		public UnityEvent _OnApMaxValueChanged { get { if (_onApMaxValueChanged == null) { _onApMaxValueChanged = new UnityEvent(); } return _onApMaxValueChanged; } }
		public UnityEvent _OnInitValueChanged { get { if (_onInitValueChanged == null) { _onInitValueChanged = new UnityEvent(); } return _onInitValueChanged; } }
		public UnityEvent _OnEffectsResValueChanged { get { if (_onEffectsResValueChanged == null) { _onEffectsResValueChanged = new UnityEvent(); } return _onEffectsResValueChanged; } }

		/// <summary>
		/// An effect icon to show (true) or to take off (false): raised when the character gets its
		/// first buff, debuff, guard or trait buff of a kind, and when it loses its last one.
		/// </summary>
		public event UnityAction<E_HudEffectType, bool> EffectApplied;

		/// <summary>
		/// Raised when a buff offset of any stat may have changed.
		/// </summary>
		public event UnityAction SecondaryStatsValueChanged;

		#endregion

		#region Init

		/// <summary>
		/// Sets the fighter up: its infos are this prefab's own ones with the battle's laid over
		/// them; it starts with full health and action points.
		/// </summary>
		public void Init(DataBattleCharacterInfos battleInfos, CharacterEntity characterEntity, bool player1, BattleLane lane, E_BattleRow row, CharacterHud hud)
		{
			_infos = new DataBattleCharacterInfos(battleInfos._CharacterID);
			if (_defaultInfos != null)
			{
				_infos.Mask(_defaultInfos);
			}
			_infos.Mask(battleInfos);

			_characterEntity = characterEntity;
			_player1 = player1;
			_hud = hud;

			_skills.Clear();
			if (_infos._Class != null && _infos._Class._Skills != null)
			{
				for (int i = 0; i < _infos._Class._Skills.Length; i++)
				{
					if (_infos._Class._Skills[i] != null)
					{
						_skills.Add(_infos._Class._Skills[i]);
					}
				}
			}

			_lane = lane;
			_lane._Character = this;
			SetRow(row);

			// The other side faces the other way.
			Vector3 scale = transform.localScale;
			scale.x = Mathf.Abs(scale.x) * (player1 ? 1f : -1f);
			transform.localScale = scale;

			_hpMax = ComputeHpMax();
			_hp = _hpMax;
			_ap = _ApMaxWithOffsets;
		}

		#endregion

		#region Accessors

		public DataBattleCharacterInfos _Infos => _infos;

		public string _CharacterID => _infos != null ? _infos._CharacterID : name;

		/// <summary>
		/// The camp character who fights, null for the others.
		/// </summary>
		public CharacterEntity _CharacterEntity => _characterEntity;

		public bool _Player1 => _player1;

		/// <summary>
		/// The human player plays his own side's characters; the other side plays its strategies.
		/// </summary>
		public bool IsHumanControlled => _player1;

		public BattleLane _Lane => _lane;

		public E_BattleRow _GameplayRow => _row;

		public CharacterHud _Hud => _hud;

		public DataBattleClass _Class => _infos._Class;

		public DataBattlePassive _Passive => _infos._Passive;

		public string _BattleTitle => _infos._BattleTitle;

		public List<DataBattleSkill> _Skills => _skills;

		public string _Name
		{
			get
			{
				if (_characterEntity != null)
				{
					return CharacterEntity.GetLocalizedName(_CharacterID);
				}

				string key = "BattleCharacter_Name_" + _CharacterID;
				return Localization.Exists(key) ? Localization.Get(key) : _CharacterID;
			}
		}

		public string _PortraitBgSmallSpriteName => "UI_Combat_Portrait_Small_Bg_" + _CharacterID;

		public string _PortraitFgSmallSpriteName => "UI_Combat_Portrait_Small_" + _CharacterID;

		public string _PortraitTurnOrderSpriteName => "UI_Combat_Portrait_TurnOrder_" + _CharacterID;

		public bool _IsDead => _isDead;

		public int _Hp => _hp;

		public int _HpMax => _hpMax;

		public int Ap
		{
			get { return _ap; }
			set
			{
				int ap = Mathf.Clamp(value, 0, _ApMaxWithOffsets);
				if (ap != _ap)
				{
					_ap = ap;
					_OnApValueChanged.Invoke();
				}
			}
		}

		public int _ApMaxWithOffsets
		{
			get
			{
				int ap = (int)TPHelpers.Clamp(_infos._AP + GetBuffsOffsetForStat(E_BuffEffectStat.Ap), DataLookupBattle.__BATTLESTAT_PERMANENT_AP_RANGE);
				return Mathf.Max(DataLookupBattle.__BATTLESTAT_MIN_AP, ap);
			}
		}

		public int _InitWithOffsets => (int)TPHelpers.Clamp(_infos._Init + GetBuffsOffsetForStat(E_BuffEffectStat.Init), DataLookupBattle.__BATTLESTAT_PERMANENT_INIT_RANGE);

		public int _EffectsResWithOffsets => (int)TPHelpers.Clamp(_infos._EffectRes + GetBuffsOffsetForStat(E_BuffEffectStat.EffectsResist), DataLookupBattle.__BATTLESTAT_PERMANENT_EFFECTRES_RANGE);

		public bool _HasPermanentBuffs => _infos._BuffTraits != null && _infos._BuffTraits.Count > 0;

		public bool _HasPermanentDebuffs => _infos._DebuffTraits != null && _infos._DebuffTraits.Count > 0;

		public bool _HasBuffs => _buffs.Exists(b => !b.Buff._IsDebuff);

		public bool _HasDebuffs => _buffs.Exists(b => b.Buff._IsDebuff);

		/// <summary>
		/// The living ally who guards this character, or null.
		/// </summary>
		public BattleCharacter _Guardian => _guardian != null && !_guardian._IsDead ? _guardian : null;

		public bool _Guarded => _Guardian != null;

		/// <summary>
		/// The traits the character got during the battle.
		/// </summary>
		public List<DataTrait> _GainedTraits => _gainedTraits;

		/// <summary>
		/// The row its class skills are used from: 0 when they all need the front row, 1 the back
		/// row, -1 when they need neither or both.
		/// </summary>
		public int _PreferedRow
		{
			get
			{
				bool front = false;
				bool back = false;
				for (int i = 0; i < _skills.Count; i++)
				{
					front |= _skills[i]._SourceRow == E_BattleRowTargeting.Front;
					back |= _skills[i]._SourceRow == E_BattleRowTargeting.Back;
				}

				if (front == back)
				{
					return -1;
				}

				return front ? 0 : 1;
			}
		}

		#endregion

		#region Statistics (camp characters)

		public int _DamageReceived { get; protected set; }
		public int _DamageDealt { get; set; }
		public int _MaxDamage { get; set; }
		public int _HitCount { get; set; }
		public int _MissCount { get; set; }
		public int _KillCount { get; set; }

		#endregion

		#region Stats and buffs

		/// <summary>
		/// Trait buffs plus temporary buffs (times their stacks).
		/// </summary>
		public int GetBuffsOffsetForStat(E_BuffEffectStat stat)
		{
			int offset = _infos.GetBuffsOffsetForStat(stat);

			for (int i = 0; i < _buffs.Count; i++)
			{
				offset += _buffs[i].Buff.GetOffsetForStat(stat) * _buffs[i].Stacks;
			}

			return offset;
		}

		public int GetBuffStacks(string buffID)
		{
			AppliedBuff applied = _buffs.Find(b => b.Buff._ID == buffID);

			return applied != null ? applied.Stacks : 0;
		}

		/// <summary>
		/// What the character's buffs add to the attacks it makes.
		/// </summary>
		public DataBattleSkillAttack GetAttackBuffsOffset()
		{
			return new DataBattleSkillAttack()
			{
				Hit = GetBuffsOffsetForStat(E_BuffEffectStat.Hit),
				Crit = GetBuffsOffsetForStat(E_BuffEffectStat.Crit),
				Damage = new Vector2(GetBuffsOffsetForStat(E_BuffEffectStat.DmgMin), GetBuffsOffsetForStat(E_BuffEffectStat.DmgMax))
			};
		}

		/// <summary>
		/// What the character's resistances take off the attacks made on it.
		/// </summary>
		public DataBattleSkillAttack GetAttackOnMeBuffsOffset()
		{
			int dmgResist = GetBuffsOffsetForStat(E_BuffEffectStat.DmgResist);

			return new DataBattleSkillAttack()
			{
				Hit = -GetBuffsOffsetForStat(E_BuffEffectStat.HitResist),
				Crit = -GetBuffsOffsetForStat(E_BuffEffectStat.CritResist),
				Damage = new Vector2(-dmgResist, -dmgResist)
			};
		}

		public float GetCritMultiplier()
		{
			return DataLookupBattle.__BATTLESKILL_ATTACK_CRIT_DEFAULT_MULT;
		}

		/// <summary>
		/// Adds a stack (up to the buff's maximum) and makes it last at least that many of the
		/// bearer's turns.
		/// </summary>
		public void AddBuff(DataBattleBuff buff, int duration)
		{
			bool hadBuffs = _HasBuffs;
			bool hadDebuffs = _HasDebuffs;

			AppliedBuff applied = _buffs.Find(b => b.Buff._ID == buff._ID);
			if (applied == null)
			{
				applied = new AppliedBuff { Buff = buff, Stacks = 0, TurnsLeft = 0 };
				_buffs.Add(applied);
			}

			applied.Stacks = Mathf.Min(applied.Stacks + 1, Mathf.Max(1, buff._MaxStack));
			applied.TurnsLeft = Mathf.Max(applied.TurnsLeft, duration);

			OnBuffsChanged(hadBuffs, hadDebuffs);
		}

		/// <summary>
		/// Removes the temporary buffs of that kind; returns whether any was removed.
		/// </summary>
		public bool Purge(E_BuffType buffType)
		{
			bool hadBuffs = _HasBuffs;
			bool hadDebuffs = _HasDebuffs;

			int removed = _buffs.RemoveAll(b => buffType == E_BuffType.All
											 || (buffType == E_BuffType.Buffs && !b.Buff._IsDebuff)
											 || (buffType == E_BuffType.Debuffs && b.Buff._IsDebuff));

			OnBuffsChanged(hadBuffs, hadDebuffs);
			return removed > 0;
		}

		/// <summary>
		/// The trait's battle buff and debuff count for the rest of the battle, and the camp
		/// character gets the trait after it.
		/// </summary>
		public void AddTrait(DataTrait trait)
		{
			bool hadPermanent = _HasPermanentBuffs || _HasPermanentDebuffs;

			_infos.AddTrait(trait);
			_gainedTraits.Add(trait);

			if (!hadPermanent && (_HasPermanentBuffs || _HasPermanentDebuffs))
			{
				RaiseEffectApplied(E_HudEffectType.PermanentBuff, true);
			}

			OnStatsChanged();
		}

		public void SetGuardian(BattleCharacter guardian)
		{
			bool wasGuarded = _Guarded;
			_guardian = guardian;

			if (wasGuarded != _Guarded)
			{
				RaiseEffectApplied(E_HudEffectType.Guard, _Guarded);
			}
		}

		protected void OnBuffsChanged(bool hadBuffs, bool hadDebuffs)
		{
			if (hadBuffs != _HasBuffs)
			{
				RaiseEffectApplied(E_HudEffectType.Buff, _HasBuffs);
			}

			if (hadDebuffs != _HasDebuffs)
			{
				RaiseEffectApplied(E_HudEffectType.Debuff, _HasDebuffs);
			}

			OnStatsChanged();
		}

		/// <summary>
		/// After a buff change: health and AP follow their new maximums, and the stats' listeners
		/// hear of it.
		/// </summary>
		protected void OnStatsChanged()
		{
			int hpMax = ComputeHpMax();
			if (hpMax != _hpMax)
			{
				_hpMax = hpMax;
				_hp = Mathf.Min(_hp, _hpMax);
				_OnHpValueChanged.Invoke();
			}

			_ap = Mathf.Min(_ap, _ApMaxWithOffsets);

			_OnApMaxValueChanged.Invoke();
			_OnInitValueChanged.Invoke();
			_OnEffectsResValueChanged.Invoke();
			if (SecondaryStatsValueChanged != null)
			{
				SecondaryStatsValueChanged();
			}
		}

		protected int ComputeHpMax()
		{
			return (int)TPHelpers.Clamp(_infos._HP + GetBuffsOffsetForStat(E_BuffEffectStat.Hp), DataLookupBattle.__BATTLESTAT_PERMANENT_HP_RANGE);
		}

		protected void RaiseEffectApplied(E_HudEffectType effectType, bool doAdd)
		{
			if (EffectApplied != null)
			{
				EffectApplied(effectType, doAdd);
			}

			if (_hud != null && _hud.isActiveAndEnabled)
			{
				_hud.StartCoroutine(_hud.UpdateEffect(effectType, doAdd));
			}
		}

		#endregion

		#region Health, rows and turns

		/// <summary>
		/// Takes health off (never below 0); returns how much was taken.
		/// </summary>
		public int TakeDamage(int damage)
		{
			int taken = Mathf.Clamp(damage, 0, _hp);
			_hp -= taken;
			_DamageReceived += taken;
			_OnHpValueChanged.Invoke();

			return taken;
		}

		/// <summary>
		/// Offsets health within 0 and its maximum; returns the offset applied.
		/// </summary>
		public int OffsetHealth(int offset)
		{
			int hp = Mathf.Clamp(_hp + offset, 0, _hpMax);
			int applied = hp - _hp;
			if (applied < 0)
			{
				_DamageReceived -= applied;
			}

			_hp = hp;
			_OnHpValueChanged.Invoke();

			return applied;
		}

		public void SetRow(E_BattleRow row)
		{
			_row = row;

			Transform spot = _lane != null ? _lane.GetSpot(row) : null;
			if (spot != null)
			{
				transform.position = spot.position;
			}
		}

		/// <summary>
		/// Moves the character within its lane; returns whether its row changed.
		/// </summary>
		public bool Move(E_MoveTarget moveTarget)
		{
			E_BattleRow row = _row;
			switch (moveTarget)
			{
				case E_MoveTarget.Front:
					row = E_BattleRow.Front;
					break;
				case E_MoveTarget.Back:
					row = E_BattleRow.Back;
					break;
				case E_MoveTarget.Switch:
					row = _row == E_BattleRow.Front ? E_BattleRow.Back : E_BattleRow.Front;
					break;
			}

			if (row == _row)
			{
				return false;
			}

			SetRow(row);
			return true;
		}

		/// <summary>
		/// A turn starts with all action points back.
		/// </summary>
		public void StartTurn()
		{
			Ap = _ApMaxWithOffsets;
		}

		/// <summary>
		/// A turn ends: the temporary buffs last one turn less, and those that ran out go.
		/// </summary>
		public void EndTurn()
		{
			bool hadBuffs = _HasBuffs;
			bool hadDebuffs = _HasDebuffs;

			for (int i = 0; i < _buffs.Count; i++)
			{
				_buffs[i].TurnsLeft--;
			}

			if (_buffs.RemoveAll(b => b.TurnsLeft <= 0) > 0)
			{
				OnBuffsChanged(hadBuffs, hadDebuffs);
			}
		}

		public void Die()
		{
			if (_isDead)
			{
				return;
			}

			_isDead = true;
			_hp = 0;
			SetGuardian(null);
			_OnDeath.Invoke();
		}

		#endregion

		#region HUD feedbacks

		public IEnumerator ShowHp()
		{
			if (_hud != null)
			{
				yield return _hud.UpdateHp(_hp);
			}
		}

		public IEnumerator ShowResisted()
		{
			if (_hud != null)
			{
				yield return _hud.DisplayResisted();
			}
		}

		public IEnumerator ShowNewBuff(DataBattleBuff buff)
		{
			if (_hud != null)
			{
				yield return _hud.DisplayNewBuff(buff);
			}
		}

		public IEnumerator ShowNewTrait(DataTrait trait)
		{
			if (_hud != null)
			{
				yield return trait._BattleDebuff != null ? _hud.DisplayNewPermaDebuff(trait) : _hud.DisplayNewPermaBuff(trait);
			}
		}

		public IEnumerator ShowGuarded()
		{
			if (_hud != null)
			{
				yield return _hud.DisplayGuarded();
			}
		}

		public IEnumerator ShowPurge()
		{
			if (_hud != null)
			{
				yield return _hud.DisplayPurge();
			}
		}

		public IEnumerator ShowHealthOffset(int offset)
		{
			if (_hud != null)
			{
				yield return _hud.DisplayHealthOffset(offset);
			}
		}

		public IEnumerator ShowTargeting(BattleCharacter source, DataBattleSkill skill)
		{
			if (_hud != null && _hud.isActiveAndEnabled)
			{
				yield return _hud.ShowTargeting(source, skill);
			}
		}

		#endregion

		#region Tooltips

		public string GetStatBuffTooltip(E_BuffEffectStat stat)
		{
			string tooltip = _infos.GetStatBuffTooltipText(stat);

			int temporaryOffset = GetBuffsOffsetForStat(stat) - _infos.GetBuffsOffsetForStat(stat);
			if (temporaryOffset != 0)
			{
				string temporary = Localization.Format("BattleStat_Buffs_Modifier",
													   TPHelpers.NguiFormattedSignedAndColoredIntDisplay(temporaryOffset,
																										 DataLookupBattle.GetBuffColor(false),
																										 DataLookupBattle.GetBuffColor(true),
																										 false,
																										 false,
																										 false));
				tooltip = string.IsNullOrEmpty(tooltip) ? temporary : tooltip + "\n" + temporary;
			}

			return tooltip;
		}

		public string GetPermanentBuffTooltip()
		{
			return _infos.GetBuffTooltipText();
		}

		public string GetTemporaryBuffTooltip(bool showDebuffs)
		{
			string tooltip = TPHelpers.NguiFormattedColoredStringDisplay(Localization.Get(showDebuffs ? "BattleStat_TemporaryDebuff_Title" : "BattleStat_TemporaryBuff_Title"),
																		  DataLookupBattle.GetBuffColor(showDebuffs));

			for (int i = 0; i < _buffs.Count; i++)
			{
				if (_buffs[i].Buff._IsDebuff != showDebuffs)
				{
					continue;
				}

				tooltip = string.Format("{0}\n• {1}{2} ({3}): {4}",
										tooltip,
										DataBattleBuffs.GetName(_buffs[i].Buff._ID),
										_buffs[i].Stacks > 1 ? " x" + _buffs[i].Stacks : string.Empty,
										Localization.Format("BattleStat_TurnsLeft", _buffs[i].TurnsLeft),
										_buffs[i].Buff.GetTooltipText(false, false));
			}

			return tooltip;
		}

		public string GetGuardTooltip()
		{
			if (!_Guarded)
			{
				return string.Empty;
			}

			return TPHelpers.NguiFormattedColoredStringDisplay(Localization.Format("BattleStat_Guard_Tooltip",
																				   _Guardian._Name,
																				   Mathf.RoundToInt(DataLookupBattle.__BATTLESKILLEFFECT_GUARD_TRANSFERRED_DAMAGE * 100f)),
															   DataLookupBattle.GetGuardEffectColor());
		}

		#endregion

		#region Inputs

		/// <summary>
		/// The pointer over this character, here or on its turn order entry.
		/// </summary>
		public void OnForwardedHover(bool isOver)
		{
			BattleManager manager = TPSingleton<BattleManager>.Get(true);
			if (manager != null)
			{
				manager.OnCharacterHovered(this, isOver);
			}
		}

		/// <summary>
		/// A click on this character, here or on its turn order entry; leftClick is false for the
		/// right button.
		/// </summary>
		public void OnForwardedClick(bool leftClick)
		{
			BattleManager manager = TPSingleton<BattleManager>.Get(true);
			if (manager != null)
			{
				manager.OnCharacterClicked(this, leftClick);
			}
		}

		// NGUI's messages on the character's own collider.
		protected void OnHover(bool isOver)
		{
			if (!_isDead)
			{
				OnForwardedHover(isOver);
			}
		}

		protected void OnClick()
		{
			if (!_isDead)
			{
				OnForwardedClick(UICamera.currentTouchID != -2);
			}
		}

		#endregion

		protected override void DebugInputs()
		{
			base.DebugInputs();
		}
	}
}

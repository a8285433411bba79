using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using CydaRex;

namespace DeadIn.Battle
{
	/// <summary>
	/// Runs the battle of the Fight scene, which BattleLauncher loads on top of the camp and starts
	/// with StartBattle.
	///
	/// The battlefield: each side (player 1, the human player's characters; player 2, the others)
	/// has DataLookupBattle.__BATTLEGROUND_MAX_CHARACTER lanes, one character per lane, standing in
	/// the front or the back row of its lane.
	///
	/// The rules:
	/// - Rounds: every living character plays one turn per round, by initiative (highest first;
	///   on a tie player 1 first, then by lane).
	/// - Turns: a character starts its turn with all its action points; each skill costs its AP.
	///   The turn ends with a skill that ends it (the end turn), or when the character can use no
	///   skill any more. Temporary buffs last a number of their bearer's turns.
	/// - Skills: a skill is used from the row it asks for, on a target of the side, row and lanes
	///   it targets (or on the target's whole row). An attack hits with its Hit chance, crits with
	///   its Crit chance, and deals a damage drawn in its range, times the crit multiplier on a
	///   crit; the caster's Hit, Crit and damage buffs add to it and the target's resistances take
	///   off it. A guarded target passes DataLookupBattle.__BATTLESKILLEFFECT_GUARD_TRANSFERRED_DAMAGE
	///   of the damage to its guardian. Effects apply to the targets hit (all of them for a skill
	///   without attack) and to the caster; an opponent resists the harmful ones with its effects
	///   resistance. A wound trait is only given by a hit of at least the battle's
	///   _MaxLethalDamageForWounds damage.
	/// - A character at 0 health is dead. The battle is won when player 2 has nobody standing, and
	///   lost when player 1 has nobody standing.
	/// - Then the camp characters who fought get their statistics, the traits they got, the
	///   victory XP, or die; the battle's loot goes to the inventory; and BattleFinished tells
	///   BattleLauncher, which unloads the scene.
	///
	/// The human player drives his characters' turns: a skill button (or the keys 1 to 9) selects a
	/// skill, a click on a character uses it on him when he is a target of it (a skill that can only
	/// target its caster is used at once), and a click on the background drops the selection.
	/// Player 2's characters play their DataStrategies table.
	/// </summary>
	public class BattleManager : TPSingleton<BattleManager>
	{
		#region Constants

		/// <summary>
		/// Where a fighter's own prefab is looked for, by character ID; fighters without one use
		/// the scene's character prefab.
		/// </summary>
		public const string __CHARACTERS_PREFABS_PATH = "Prefabs/Battle/Characters/";

		/// <summary>
		/// A computer-controlled character ends its turn after this many actions.
		/// </summary>
		protected const int __MAX_AI_ACTIONS_PER_TURN = 12;

		protected static readonly KeyCode[] __SKILL_KEYS = new KeyCode[]
		{
			KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3, KeyCode.Alpha4, KeyCode.Alpha5,
			KeyCode.Alpha6, KeyCode.Alpha7, KeyCode.Alpha8, KeyCode.Alpha9
		};

		#endregion

		#region Serialized fields

		[Header("Skills")]
		[Tooltip("The move every character has; a default one (1 AP, to the other row) when unset.")]
		public DataBattleSkill _moveDataSkill;
		[Tooltip("The end of turn every character has; a default one (free) when unset.")]
		public DataBattleSkill _endTurnDataSkill;

		[Header("Characters")]
		[SerializeField] protected BattleCharacter _battleCharacterPrefab;
		[SerializeField] protected CharacterHud _characterHudPrefab;
		[SerializeField] protected Transform _charactersHolder;
		[SerializeField] protected Transform _hudsHolder;

		[Header("Lanes (laid out from the spacings below where unset)")]
		[SerializeField] protected BattleLane[] _player1Lanes = new BattleLane[0];
		[SerializeField] protected BattleLane[] _player2Lanes = new BattleLane[0];
		[SerializeField] protected float _lanesSpacing = 120f;
		[SerializeField] protected float _rowsSpacing = 180f;
		[SerializeField] protected float _frontRowsDistance = 150f;

		[Header("UI")]
		[SerializeField] protected SelectedCharacterInfoDisplay _selectedCharacterInfoDisplay;
		[SerializeField] protected TurnOrderDisplay _turnOrderDisplay;
		[SerializeField] protected UsedSkillDisplay _usedSkillDisplay;

		[Header("Timings (divided by the battle feedbacks speed)")]
		[SerializeField] protected float _aiActionDelay = 0.6f;
		[SerializeField] protected float _endOfBattleDelay = 1.5f;

		[Header("Sound")]
		[SerializeField] protected AudioSource _skillsAudioSource;

		#endregion

		#region State

		protected DataBattle _battleData;
		protected List<BattleCharacter> _characters = new List<BattleCharacter>();
		protected BattleCharacter _currentCharacter;
		protected DataBattleSkill _selectedSkill;
		protected List<BattleCharacter> _highlightedTargets = new List<BattleCharacter>();
		protected bool _resolvingSkill;
		protected bool _turnEnded;
		protected bool _battleOver;
		protected bool _playerWon;
		protected int _round;

		#endregion

		#region Events

		private FloatEvent _onOverallSpeedMultChanged;

		/// <summary>
		/// Raised with the new battle feedbacks speed multiplier.
		/// </summary>
		public FloatEvent _OnOverallSpeedMultChanged { get { if (_onOverallSpeedMultChanged == null) { _onOverallSpeedMultChanged = new FloatEvent(); } return _onOverallSpeedMultChanged; } }

		/// <summary>
		/// Raised once the battle is over and its consequences are applied.
		/// </summary>
		public event UnityAction BattleFinished;

		#endregion

		#region Accessors

		public BattleCharacter _CurrentCharacter => _currentCharacter;

		public DataBattleSkill _SelectedSkill => _selectedSkill;

		public List<BattleCharacter> _Characters => _characters;

		public bool _PlayerWon => _playerWon;

		/// <summary>
		/// The battle feedbacks speed of the settings (1 without settings).
		/// </summary>
		public float _OverallSpeedMult
		{
			get
			{
				SettingsManager settings = TPSingleton<SettingsManager>.Get(true);
				return settings != null && settings._BattleFeedbacksSpeedMult > 0f ? settings._BattleFeedbacksSpeedMult : 1f;
			}
		}

		/// <summary>
		/// The "sticky character info" setting: a hovered character's info stays shown when the
		/// pointer leaves it.
		/// </summary>
		public bool _KeepCharacterInfoDisplayedOnHoverOut
		{
			get
			{
				SettingsManager settings = TPSingleton<SettingsManager>.Get(true);
				return settings == null || settings._BattleStickyCharInfo;
			}
		}

		#endregion

		#region TPBehavior implementation

		protected override void Awake()
		{
			base.Awake();

			if (!_IsValid)
			{
				return;
			}

			if (_moveDataSkill == null)
			{
				_moveDataSkill = DataBattleSkill.CreateDefaultMove();
			}

			if (_endTurnDataSkill == null)
			{
				_endTurnDataSkill = DataBattleSkill.CreateDefaultEndTurn();
			}

			SettingsManager settings = TPSingleton<SettingsManager>.Get(true);
			if (settings != null)
			{
				settings._OnBattleFeedbacksSpeedSettingChanged.AddListener(OnBattleFeedbacksSpeedChanged);
			}
		}

		protected void OnDestroy()
		{
			SettingsManager settings = TPSingleton<SettingsManager>.Get(true);
			if (settings != null)
			{
				settings._OnBattleFeedbacksSpeedSettingChanged.RemoveListener(OnBattleFeedbacksSpeedChanged);
			}
		}

		protected override void Update()
		{
			base.Update();

			// The number keys select the current character's skills, in the skill buttons' order.
			if (IsWaitingForPlayer() && _selectedCharacterInfoDisplay != null)
			{
				for (int i = 0; i < __SKILL_KEYS.Length; i++)
				{
					if (Input.GetKeyDown(__SKILL_KEYS[i]))
					{
						// The keys act for the current character, whose buttons are shown again first.
						ShowCharacterInfo(_currentCharacter);
						_selectedCharacterInfoDisplay.SelectSkillAtIndex(i);
					}
				}
			}
		}

		protected void OnBattleFeedbacksSpeedChanged(float speedMult)
		{
			_OnOverallSpeedMultChanged.Invoke(_OverallSpeedMult);
		}

		#endregion

		#region Battle flow

		public IEnumerator StartBattle()
		{
			BattleLauncher launcher = TPSingleton<BattleLauncher>.Get(true);
			_battleData = launcher != null ? launcher._BattleData : null;
			_characters.Clear();
			_round = 0;
			_battleOver = false;
			_playerWon = false;

			if (_battleData == null)
			{
				TPDebug.LogError("BattleManager: no battle to start.", this);
				_battleOver = true;
				RaiseBattleFinished();
				yield break;
			}

			_player1Lanes = SetupLanes(_player1Lanes, true);
			_player2Lanes = SetupLanes(_player2Lanes, false);
			SpawnSide(true, _battleData._Player1Characters, _player1Lanes);
			SpawnSide(false, _battleData._Player2Characters, _player2Lanes);

			LogBattle(string.Format("the battle starts ({0}, time of day {1}): {2} against {3}",
									_battleData._Weather,
									_battleData._TimeOfDay,
									DescribeCharacters(_characters.FindAll(c => c._Player1)),
									DescribeCharacters(_characters.FindAll(c => !c._Player1))));

			for (int i = 0; i < _characters.Count; i++)
			{
				if (_characters[i]._Hud != null)
				{
					_characters[i]._Hud.SetVisibleAfterBattleInit();
				}
			}

			CheckBattleEnd();
			while (!_battleOver)
			{
				_round++;
				List<BattleCharacter> order = GetTurnOrder();
				LogBattle(string.Format("round {0}, turn order: {1}", _round, string.Join(", ", order.Select(c => c.name + " (init " + c._InitWithOffsets + ")").ToArray())));

				if (_turnOrderDisplay != null && _turnOrderDisplay.isActiveAndEnabled)
				{
					yield return _turnOrderDisplay.ChangeContent(order);
				}

				for (int i = 0; i < order.Count && !_battleOver; i++)
				{
					if (!order[i]._IsDead)
					{
						yield return PlayTurn(order[i]);
					}
				}
			}

			yield return EndBattle();
		}

		/// <summary>
		/// Living characters by initiative, highest first; on a tie player 1 first, then by lane.
		/// </summary>
		public List<BattleCharacter> GetTurnOrder()
		{
			return _characters.Where(c => !c._IsDead)
							  .OrderByDescending(c => c._InitWithOffsets)
							  .ThenBy(c => c._Player1 ? 0 : 1)
							  .ThenBy(c => c._Lane._Index)
							  .ToList();
		}

		protected IEnumerator PlayTurn(BattleCharacter character)
		{
			_currentCharacter = character;
			_selectedSkill = null;
			_turnEnded = false;

			// The guard a character gives lasts until its next turn.
			for (int i = 0; i < _characters.Count; i++)
			{
				if (_characters[i]._Guardian == character)
				{
					_characters[i].SetGuardian(null);
				}
			}

			character.StartTurn();
			LogBattle(string.Format("{0}'s turn: HP {1}/{2}, AP {3}/{4}, {5} row",
									character.name, character._Hp, character._HpMax, character.Ap, character._ApMaxWithOffsets, character._GameplayRow));

			if (_turnOrderDisplay != null && _turnOrderDisplay.isActiveAndEnabled)
			{
				StartCoroutine(_turnOrderDisplay.Select(character));
			}

			ShowCharacterInfo(character);
			RefreshSkillButtons();

			if (!CanStillAct(character))
			{
				_turnEnded = true;
			}

			if (character.IsHumanControlled)
			{
				if (!_turnEnded)
				{
					LogBattle(string.Format("{0} waits for orders; skills: {1}", character.name, DescribeSkills(character)));
				}

				yield return new WaitUntil(() => _turnEnded || _battleOver || character._IsDead);
			}
			else
			{
				yield return PlayComputerTurn(character);
			}

			UnselectSkill();
			if (!character._IsDead)
			{
				character.EndTurn();
			}
		}

		protected IEnumerator PlayComputerTurn(BattleCharacter character)
		{
			Strategy strategy = DataStrategies.GetStrategy(character._CharacterID);
			int actions = 0;

			while (!_turnEnded && !_battleOver && !character._IsDead)
			{
				yield return new WaitForSeconds(_aiActionDelay / _OverallSpeedMult);

				StrategyAction.Choice choice = null;
				if (actions < __MAX_AI_ACTIONS_PER_TURN)
				{
					choice = strategy != null ? strategy.ChooseAction(character) : Strategy.ChooseDefaultAction(character);
				}

				if (choice == null)
				{
					choice = new StrategyAction.Choice(_endTurnDataSkill, character, 1f);
				}

				yield return UseSkill(character, choice.Skill, choice.Target);
				actions++;
			}
		}

		protected IEnumerator EndBattle()
		{
			_currentCharacter = null;
			_selectedSkill = null;
			LogBattle(_playerWon ? "victory" : "defeat");

			ApplyCampConsequences();
			GiveLoot();

			yield return new WaitForSeconds(_endOfBattleDelay / _OverallSpeedMult);

			RaiseBattleFinished();

			// A final battle lost is the end of the game.
			Logic logic = TPSingleton<Logic>.Get(true);
			if (_battleData._Final && !_playerWon && logic != null)
			{
				logic.GameOverInfos = DataGameOverInfos.CreateBadGameOverInfos(TPSingleton<DayManager>.Get()._DayNumber, "Battle");
				logic.GameOver();
			}
		}

		protected void RaiseBattleFinished()
		{
			if (BattleFinished != null)
			{
				BattleFinished();
			}
		}

		/// <summary>
		/// Ends the battle once a side has nobody standing.
		/// </summary>
		protected void CheckBattleEnd()
		{
			bool player1Standing = _characters.Exists(c => c._Player1 && !c._IsDead);
			bool player2Standing = _characters.Exists(c => !c._Player1 && !c._IsDead);

			if (!player2Standing)
			{
				_battleOver = true;
				_playerWon = player1Standing;
			}
			else if (!player1Standing)
			{
				_battleOver = true;
				_playerWon = false;
			}
		}

		#endregion

		#region Setup

		/// <summary>
		/// One lane per possible character of the side; the missing ones are made here, player 1 on
		/// the left, player 2 on the right, the front rows facing each other.
		/// </summary>
		protected BattleLane[] SetupLanes(BattleLane[] lanes, bool player1)
		{
			BattleLane[] result = new BattleLane[DataLookupBattle.__BATTLEGROUND_MAX_CHARACTER];
			float side = player1 ? -1f : 1f;

			for (int i = 0; i < result.Length; i++)
			{
				BattleLane lane = lanes != null && i < lanes.Length ? lanes[i] : null;
				if (lane == null)
				{
					GameObject laneObject = new GameObject((player1 ? "Player1Lane" : "Player2Lane") + i);
					laneObject.transform.SetParent(transform, false);
					laneObject.transform.localPosition = new Vector3(0f, -i * _lanesSpacing, 0f);
					lane = laneObject.AddComponent<BattleLane>();
				}

				lane.Setup(player1,
						   i,
						   new Vector3(side * _frontRowsDistance, 0f, 0f),
						   new Vector3(side * (_frontRowsDistance + _rowsSpacing), 0f, 0f));
				result[i] = lane;
			}

			return result;
		}

		protected void SpawnSide(bool player1, List<DataBattleCharacterInfos> infosList, BattleLane[] lanes)
		{
			CharactersManager charactersManager = TPSingleton<CharactersManager>.Get(true);

			for (int i = 0; i < infosList.Count && i < lanes.Length; i++)
			{
				DataBattleCharacterInfos infos = infosList[i];
				CharacterEntity entity = player1 && charactersManager != null ? charactersManager.GetCharacter(infos._CharacterID) : null;

				BattleCharacter prefab = Resources.Load<BattleCharacter>(__CHARACTERS_PREFABS_PATH + infos._CharacterID);
				if (prefab == null)
				{
					prefab = _battleCharacterPrefab;
				}

				Transform holder = _charactersHolder != null ? _charactersHolder : transform;
				BattleCharacter character = prefab != null
												? Instantiate(prefab, holder)
												: new GameObject("BattleCharacter").AddComponent<BattleCharacter>();
				character.transform.SetParent(holder, false);
				character.name = string.Format("{0}{1}_{2}", player1 ? "Ally" : "Enemy", i + 1, infos._CharacterID);
				character.gameObject.SetActive(true);

				CharacterHud hud = null;
				if (_characterHudPrefab != null)
				{
					hud = Instantiate(_characterHudPrefab, _hudsHolder != null ? _hudsHolder : transform);
					hud.name = "Hud_" + character.name;
					hud.gameObject.SetActive(true);
				}

				character.Init(infos, entity, player1, lanes[i], E_BattleRow.Front, hud);
				if (character._PreferedRow == 1)
				{
					character.SetRow(E_BattleRow.Back);
				}

				if (hud != null)
				{
					hud.Init(character);
				}

				_characters.Add(character);
			}
		}

		#endregion

		#region Targeting

		/// <summary>
		/// The living characters a skill can target now (whatever the caster's row and AP).
		/// </summary>
		public List<BattleCharacter> GetTargets(BattleCharacter caster, DataBattleSkill skill)
		{
			return GetTargets(caster, skill._GroundTargeting, skill._RowTargeting, skill._LaneTargeting);
		}

		/// <summary>
		/// The living characters of that side (seen from the caster), in that row (Current: the
		/// caster's row), in the caster's lane or any lane.
		/// </summary>
		public List<BattleCharacter> GetTargets(BattleCharacter caster,
												E_BattleGroundTargeting groundTargeting,
												E_BattleRowTargeting rowTargeting,
												E_BattleLaneTargeting laneTargeting)
		{
			return GetTargets(caster, caster._GameplayRow, groundTargeting, rowTargeting, laneTargeting);
		}

		protected List<BattleCharacter> GetTargets(BattleCharacter caster,
												   E_BattleRow casterRow,
												   E_BattleGroundTargeting groundTargeting,
												   E_BattleRowTargeting rowTargeting,
												   E_BattleLaneTargeting laneTargeting)
		{
			bool player1Side = groundTargeting == E_BattleGroundTargeting.Ally ? caster._Player1 : !caster._Player1;
			E_BattleRow row = rowTargeting == E_BattleRowTargeting.Front ? E_BattleRow.Front
							: rowTargeting == E_BattleRowTargeting.Back ? E_BattleRow.Back
							: casterRow;

			return _characters.FindAll(c => !c._IsDead
										 && c._Player1 == player1Side
										 && c._GameplayRow == row
										 && (laneTargeting == E_BattleLaneTargeting.Any || c._Lane._Index == caster._Lane._Index));
		}

		/// <summary>
		/// The characters a skill used on that target affects: the target, or its whole row.
		/// </summary>
		public List<BattleCharacter> GetAffectedCharacters(DataBattleSkill skill, BattleCharacter target)
		{
			if (!skill._HitsWholeRow)
			{
				return new List<BattleCharacter> { target };
			}

			return _characters.FindAll(c => !c._IsDead && c._Player1 == target._Player1 && c._GameplayRow == target._GameplayRow);
		}

		public List<BattleCharacter> GetLivingAllies(BattleCharacter character)
		{
			return _characters.FindAll(c => c != character && !c._IsDead && c._Player1 == character._Player1);
		}

		/// <summary>
		/// Whether the character has the AP for the skill and stands in a row it is used from.
		/// </summary>
		public bool CanUseSkill(BattleCharacter character, DataBattleSkill skill)
		{
			return skill != null
				&& !character._IsDead
				&& character.Ap >= skill._ApCost
				&& skill.IsUsableFromRow(character._GameplayRow);
		}

		/// <summary>
		/// Whether the human player may use the skill now: it is his character's turn, nothing is
		/// being resolved, and the skill can be used on someone.
		/// </summary>
		public bool CanPlayerUseSkill(BattleCharacter character, DataBattleSkill skill)
		{
			return !_battleOver
				&& !_resolvingSkill
				&& !_turnEnded
				&& character == _currentCharacter
				&& character.IsHumanControlled
				&& CanUseSkill(character, skill)
				&& GetTargets(character, skill).Count > 0;
		}

		/// <summary>
		/// Whether none of the character's class skills can be used where it stands (whatever its
		/// AP).
		/// </summary>
		public bool IsCornered(BattleCharacter character)
		{
			return IsCornered(character, character._GameplayRow);
		}

		/// <summary>
		/// Whether none of the character's class skills could be used if it stood in that row.
		/// </summary>
		public bool IsCornered(BattleCharacter character, E_BattleRow row)
		{
			for (int i = 0; i < character._Skills.Count; i++)
			{
				DataBattleSkill skill = character._Skills[i];
				if (skill.IsUsableFromRow(row)
					&& GetTargets(character, row, skill._GroundTargeting, skill._RowTargeting, skill._LaneTargeting).Count > 0)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Whether the character can still use a class skill or the move on someone.
		/// </summary>
		protected bool CanStillAct(BattleCharacter character)
		{
			if (CanUseSkill(character, _moveDataSkill) && GetTargets(character, _moveDataSkill).Count > 0)
			{
				return true;
			}

			for (int i = 0; i < character._Skills.Count; i++)
			{
				if (!character._Skills[i]._EndsTurn && CanUseSkill(character, character._Skills[i]) && GetTargets(character, character._Skills[i]).Count > 0)
				{
					return true;
				}
			}

			return false;
		}

		#endregion

		#region Skill resolution

		/// <summary>
		/// The caster uses the skill on the target: pays its AP, attacks every affected character,
		/// applies the effects, then the deaths, the end of the battle and of the turn.
		/// </summary>
		public IEnumerator UseSkill(BattleCharacter caster, DataBattleSkill skill, BattleCharacter target)
		{
			_resolvingSkill = true;

			caster.Ap -= skill._ApCost;
			List<BattleCharacter> affected = GetAffectedCharacters(skill, target);
			LogBattle(string.Format("{0} uses {1} on {2} (AP left {3})",
									caster.name,
									skill.GetName(caster._CharacterID),
									string.Join(", ", affected.Select(c => c.name).ToArray()),
									caster.Ap));

			if (_skillsAudioSource != null && skill._Sounds != null && skill._Sounds._SkillUseClip != null)
			{
				_skillsAudioSource.PlayOneShot(skill._Sounds._SkillUseClip);
			}

			if (_usedSkillDisplay != null && _usedSkillDisplay.isActiveAndEnabled && !skill._EndsTurn)
			{
				yield return _usedSkillDisplay.Display(skill.GetName(caster._CharacterID));
			}

			// The attack.
			List<BattleCharacter> reached = new List<BattleCharacter>();
			Dictionary<BattleCharacter, int> damages = new Dictionary<BattleCharacter, int>();
			for (int i = 0; i < affected.Count; i++)
			{
				if (skill._NoAttack)
				{
					reached.Add(affected[i]);
					continue;
				}

				DataBattleSkillAttackResult result = ComputeAttackResult(caster, skill, affected[i]);
				yield return ApplyAttackResult(caster, affected[i], result);
				if (result.ResultType != E_AttackResultType.Miss)
				{
					reached.Add(affected[i]);
					damages[affected[i]] = result.Damage;
				}
			}

			// The effects, on the targets reached, then on the caster.
			for (int i = 0; i < reached.Count; i++)
			{
				if (!reached[i]._IsDead && reached[i]._Hp > 0)
				{
					int damage;
					damages.TryGetValue(reached[i], out damage);
					DataBattleSkillEffectsResult effects = ComputeEffectsResult(caster, skill, reached[i], E_BattleSkillEffectTargeting.Targets, damage);
					yield return ApplyEffectsResult(reached[i], effects);
				}
			}

			if (!caster._IsDead && caster._Hp > 0)
			{
				DataBattleSkillEffectsResult effects = ComputeEffectsResult(caster, skill, caster, E_BattleSkillEffectTargeting.Caster, 0);
				yield return ApplyEffectsResult(caster, effects);
			}

			ResolveDeaths(caster);
			CheckBattleEnd();

			if (skill._EndsTurn || caster._IsDead || !CanStillAct(caster))
			{
				_turnEnded = true;
				if (skill._EndsTurn)
				{
					LogBattle(caster.name + " ends its turn");
				}
			}

			_resolvingSkill = false;

			// The panel comes back to the character who still has to play.
			if (caster == _currentCharacter && caster.IsHumanControlled && !_turnEnded && !_battleOver)
			{
				ShowCharacterInfo(caster);
			}

			RefreshSkillButtons();
		}

		/// <summary>
		/// Rolls one attack of the skill on one target.
		/// </summary>
		public DataBattleSkillAttackResult ComputeAttackResult(BattleCharacter caster, DataBattleSkill skill, BattleCharacter target)
		{
			DataBattleSkillAttack attack = (skill.ComputeAttack(caster._GameplayRow) + caster.GetAttackBuffsOffset() + target.GetAttackOnMeBuffsOffset()).Clamp();
			DataBattleSkillAttackResult result = new DataBattleSkillAttackResult();

			if (!RandomManager.RandomBool(attack.Hit / 100f))
			{
				result.ResultType = E_AttackResultType.Miss;
				return result;
			}

			bool crit = RandomManager.RandomBool(attack.Crit / 100f);
			int damage = RandomManager.RandomInt(Mathf.RoundToInt(attack.Damage.x), Mathf.RoundToInt(attack.Damage.y));
			if (crit)
			{
				damage = Mathf.RoundToInt(damage * caster.GetCritMultiplier());
			}

			result.ResultType = crit ? E_AttackResultType.Crit : E_AttackResultType.Hit;

			BattleCharacter guardian = target._Guardian;
			if (guardian != null && guardian != caster && damage > 0)
			{
				result.Guardian = guardian;
				result.DamageOnGuardian = Mathf.RoundToInt(damage * DataLookupBattle.__BATTLESKILLEFFECT_GUARD_TRANSFERRED_DAMAGE);
				damage -= result.DamageOnGuardian;
			}

			result.Damage = damage;
			return result;
		}

		protected IEnumerator ApplyAttackResult(BattleCharacter caster, BattleCharacter target, DataBattleSkillAttackResult result)
		{
			if (result.ResultType == E_AttackResultType.Miss)
			{
				caster._MissCount++;
				LogBattle(string.Format("{0} misses {1}", caster.name, target.name));
				yield break;
			}

			int taken = target.TakeDamage(result.Damage);
			caster._HitCount++;
			caster._DamageDealt += taken;
			caster._MaxDamage = Mathf.Max(caster._MaxDamage, taken);
			LogBattle(string.Format("{0} {1} {2} for {3} damage: HP {4}/{5}",
									caster.name,
									result.ResultType == E_AttackResultType.Crit ? "crits" : "hits",
									target.name,
									taken,
									target._Hp,
									target._HpMax));
			yield return target.ShowHp();

			if (result.Guardian != null)
			{
				int guardianTaken = result.Guardian.TakeDamage(result.DamageOnGuardian);
				LogBattle(string.Format("{0} guards {1} and takes {2} damage: HP {3}/{4}",
										result.Guardian.name,
										target.name,
										guardianTaken,
										result.Guardian._Hp,
										result.Guardian._HpMax));
				yield return result.Guardian.ShowHp();
			}
		}

		/// <summary>
		/// The effects of the skill of that targeting, for one character. An opponent makes one
		/// effects resistance roll; when it succeeds, the harmful effects are resisted.
		/// </summary>
		public DataBattleSkillEffectsResult ComputeEffectsResult(BattleCharacter caster,
																 DataBattleSkill skill,
																 BattleCharacter character,
																 E_BattleSkillEffectTargeting targeting,
																 int damageTaken)
		{
			DataBattleSkillEffectsResult result = new DataBattleSkillEffectsResult(caster, false);
			bool opponent = character._Player1 != caster._Player1;
			bool rolled = false;

			for (int i = 0; i < skill._Effects.Count; i++)
			{
				DataBattleSkillEffect effect = skill._Effects[i];
				if (effect._Targeting != targeting || !DataBattleSkill.IsRowAllowed(effect._SourceRow, caster._GameplayRow))
				{
					continue;
				}

				if (opponent && effect._IsNegative)
				{
					if (!rolled)
					{
						result.HasResistedEffects = RandomManager.RandomBool(character._EffectsResWithOffsets / 100f);
						rolled = true;
					}

					if (result.HasResistedEffects)
					{
						result.ContainedSomeNegativeEffectsThatHaveBeenResisted = true;
						continue;
					}
				}

				DataBattleBuff buff = effect._Buff;
				if (buff != null)
				{
					result.Buffs.Add(new KeyValuePair<DataBattleBuff, int>(buff, effect._BuffDuration));
				}

				if (effect._Move)
				{
					result.Moves.Add(effect._MoveTarget);
				}

				if (effect._Purge != E_BuffType.None)
				{
					result.Purge = result.Purge == E_BuffType.None || result.Purge == effect._Purge ? effect._Purge : E_BuffType.All;
				}

				result.Guard |= effect._Guard;
				result.HealthOffset += effect._HealthOffset;

				DataTrait trait = effect._Trait;
				if (trait != null && (trait._Type != E_TraitType.Wounds || damageTaken >= _battleData._MaxLethalDamageForWounds))
				{
					result.Traits.Add(trait);
				}
			}

			return result;
		}

		protected IEnumerator ApplyEffectsResult(BattleCharacter character, DataBattleSkillEffectsResult result)
		{
			if (result.ContainedSomeNegativeEffectsThatHaveBeenResisted)
			{
				LogBattle(character.name + " resists the effects");
				yield return character.ShowResisted();
			}

			if (result.Purge != E_BuffType.None && character.Purge(result.Purge))
			{
				LogBattle(string.Format("{0} loses its {1}", character.name, result.Purge.ToString().ToLowerInvariant()));
				yield return character.ShowPurge();
			}

			for (int i = 0; i < result.Buffs.Count; i++)
			{
				character.AddBuff(result.Buffs[i].Key, result.Buffs[i].Value);
				LogBattle(string.Format("{0} gets {1} for {2} turn(s)", character.name, result.Buffs[i].Key._ID, result.Buffs[i].Value));
				yield return character.ShowNewBuff(result.Buffs[i].Key);
			}

			for (int i = 0; i < result.Moves.Count; i++)
			{
				if (character.Move(result.Moves[i]))
				{
					LogBattle(string.Format("{0} moves to the {1} row", character.name, character._GameplayRow.ToString().ToLowerInvariant()));
				}
			}

			if (result.Guard && result.Caster != character)
			{
				character.SetGuardian(result.Caster);
				LogBattle(string.Format("{0} guards {1}", result.Caster.name, character.name));
				yield return character.ShowGuarded();
			}

			if (result.HealthOffset != 0)
			{
				int applied = character.OffsetHealth(result.HealthOffset);
				LogBattle(string.Format("{0}'s health changes by {1}: HP {2}/{3}", character.name, applied, character._Hp, character._HpMax));
				yield return character.ShowHealthOffset(applied);
				yield return character.ShowHp();
			}

			for (int i = 0; i < result.Traits.Count; i++)
			{
				character.AddTrait(result.Traits[i]);
				LogBattle(string.Format("{0} gets the trait {1}", character.name, result.Traits[i]._ID));
				yield return character.ShowNewTrait(result.Traits[i]);
			}
		}

		/// <summary>
		/// Characters at 0 health die; the killer counts the opponents it killed.
		/// </summary>
		protected void ResolveDeaths(BattleCharacter killer)
		{
			for (int i = 0; i < _characters.Count; i++)
			{
				BattleCharacter character = _characters[i];
				if (character._IsDead || character._Hp > 0)
				{
					continue;
				}

				character.Die();
				LogBattle(character.name + " dies");

				if (killer != null && killer._Player1 != character._Player1)
				{
					killer._KillCount++;
				}

				if (_selectedCharacterInfoDisplay != null && _selectedCharacterInfoDisplay.Character == character && _currentCharacter != null && !_currentCharacter._IsDead)
				{
					ShowCharacterInfo(_currentCharacter);
				}
			}
		}

		#endregion

		#region End of battle

		/// <summary>
		/// The camp characters who fought: statistics; then death, or the traits they got and, on a
		/// victory, the victory XP.
		/// </summary>
		protected void ApplyCampConsequences()
		{
			for (int i = 0; i < _characters.Count; i++)
			{
				BattleCharacter character = _characters[i];
				CharacterEntity entity = character._CharacterEntity;
				if (entity == null)
				{
					continue;
				}

				DataCharacterStatistics statistics = entity._SavedData.Statistics;
				statistics.HitCount += character._HitCount;
				statistics.MissCount += character._MissCount;
				statistics.KillCount += character._KillCount;
				statistics.TotalDamageReceived += character._DamageReceived;
				statistics.MaxDamage = Mathf.Max(statistics.MaxDamage, character._MaxDamage);

				if (character._IsDead)
				{
					entity.Kill("Battle");
					continue;
				}

				for (int t = 0; t < character._GainedTraits.Count; t++)
				{
					entity.AddTrait(character._GainedTraits[t]._ID);
				}

				if (_playerWon)
				{
					entity.AddToXpAndLevelUp(DataLookupBattle.__VICTORY_XPGAIN);
				}
			}

			SteamStatsAndAchievements steamStats = TPSingleton<SteamStatsAndAchievements>.Get(true);
			if (_playerWon && steamStats != null)
			{
				steamStats.BattlesWonCount = steamStats.BattlesWonCount + 1;
			}
		}

		/// <summary>
		/// The battle's victory or defeat loot, rolled for the characters still standing, goes to
		/// the inventory.
		/// </summary>
		protected void GiveLoot()
		{
			int looters = _characters.Count(c => c._Player1 && !c._IsDead);
			List<DataInventoryEntry> loot = _battleData.ComputeLoot(_playerWon, looters);
			Inventory inventory = TPSingleton<Inventory>.Get(true);

			for (int i = 0; i < loot.Count; i++)
			{
				if (loot[i].Quantity <= 0)
				{
					continue;
				}

				LogBattle(string.Format("loot: {0} x {1}", loot[i].Quantity, loot[i].ItemId));
				if (inventory != null)
				{
					inventory.AddItem(loot[i].ItemId, loot[i].Quantity);
				}
			}
		}

		#endregion

		#region Player inputs

		/// <summary>
		/// Whether the battle waits for the human player's orders.
		/// </summary>
		protected bool IsWaitingForPlayer()
		{
			return !_battleOver
				&& !_resolvingSkill
				&& !_turnEnded
				&& _currentCharacter != null
				&& _currentCharacter.IsHumanControlled;
		}

		/// <summary>
		/// Selects a skill for the current character. Its targets are highlighted; a skill that can
		/// only target its caster is used at once.
		/// </summary>
		public void SelectSkill(DataBattleSkill skill)
		{
			if (!IsWaitingForPlayer() || !CanPlayerUseSkill(_currentCharacter, skill))
			{
				return;
			}

			List<BattleCharacter> targets = GetTargets(_currentCharacter, skill);
			if (targets.Count == 1 && targets[0] == _currentCharacter)
			{
				UnselectSkill();
				StartCoroutine(UseSkill(_currentCharacter, skill, _currentCharacter));
				return;
			}

			UnselectSkill();
			_selectedSkill = skill;
			for (int i = 0; i < targets.Count; i++)
			{
				HighlightTarget(targets[i], true);
			}

			LogBattle(string.Format("{0} selected; targets: {1}",
									skill.GetName(_currentCharacter._CharacterID),
									string.Join(", ", targets.Select(c => c.name).ToArray())));

			if (_selectedCharacterInfoDisplay != null)
			{
				_selectedCharacterInfoDisplay.RefreshSkillBtnsSelection();
			}
		}

		public void UnselectSkill()
		{
			_selectedSkill = null;

			for (int i = 0; i < _highlightedTargets.Count; i++)
			{
				HighlightTarget(_highlightedTargets[i], false);
			}
			_highlightedTargets.Clear();

			if (_selectedCharacterInfoDisplay != null)
			{
				_selectedCharacterInfoDisplay.RefreshSkillBtnsSelection();
			}
		}

		/// <summary>
		/// A click on a character: with a skill selected and the character among its targets, the
		/// current character uses the skill on him; otherwise his info is shown.
		/// </summary>
		public void OnCharacterClicked(BattleCharacter character, bool leftClick)
		{
			if (leftClick
				&& _selectedSkill != null
				&& IsWaitingForPlayer()
				&& CanPlayerUseSkill(_currentCharacter, _selectedSkill)
				&& GetTargets(_currentCharacter, _selectedSkill).Contains(character))
			{
				DataBattleSkill skill = _selectedSkill;
				UnselectSkill();
				StartCoroutine(UseSkill(_currentCharacter, skill, character));
				return;
			}

			ShowCharacterInfo(character);
		}

		/// <summary>
		/// The pointer over a character shows his info and, when he is a target of the selected
		/// skill, the odds of the attack on him.
		/// </summary>
		public void OnCharacterHovered(BattleCharacter character, bool isOver)
		{
			if (isOver)
			{
				ShowCharacterInfo(character);

				bool target = _selectedSkill != null && _currentCharacter != null && GetTargets(_currentCharacter, _selectedSkill).Contains(character);
				if (target)
				{
					StartCoroutine(character.ShowTargeting(_currentCharacter, _selectedSkill));
				}
			}
			else
			{
				StartCoroutine(character.ShowTargeting(null, null));

				if (!_KeepCharacterInfoDisplayedOnHoverOut && _currentCharacter != null)
				{
					ShowCharacterInfo(_currentCharacter);
				}
			}
		}

		/// <summary>
		/// A click on the background: a left click drops the selected skill; any click shows the
		/// current character's info again.
		/// </summary>
		public void OnBgClicked(bool leftClick)
		{
			if (leftClick)
			{
				UnselectSkill();
			}

			if (_currentCharacter != null)
			{
				ShowCharacterInfo(_currentCharacter);
			}
		}

		#endregion

		#region Displays

		protected void ShowCharacterInfo(BattleCharacter character)
		{
			if (_selectedCharacterInfoDisplay == null || character == null)
			{
				return;
			}

			_selectedCharacterInfoDisplay.Character = character;
			_selectedCharacterInfoDisplay.DisplayNotCurrentCharacter(character != _currentCharacter, _KeepCharacterInfoDisplayedOnHoverOut);
			RefreshSkillButtons();
		}

		protected void RefreshSkillButtons()
		{
			if (_selectedCharacterInfoDisplay != null)
			{
				_selectedCharacterInfoDisplay.RefreshSkillBtnsStates();
				_selectedCharacterInfoDisplay.RefreshSkillBtnsSelection();
			}
		}

		protected void HighlightTarget(BattleCharacter character, bool highlight)
		{
			if (highlight && !_highlightedTargets.Contains(character))
			{
				_highlightedTargets.Add(character);
			}

			if (_turnOrderDisplay != null)
			{
				_turnOrderDisplay.Highlight(character, highlight);
			}
		}

		#endregion

		#region Logs

		/// <summary>
		/// The battle's log: every turn, skill, hit, miss, effect and death.
		/// </summary>
		protected void LogBattle(string message)
		{
			TPDebug.Log("Battle: " + message, this);
		}

		protected static string DescribeCharacters(List<BattleCharacter> characters)
		{
			return string.Join(", ", characters.Select(c => string.Format("{0} (HP {1}, AP {2}, init {3}, {4} row)",
																		  c.name, c._HpMax, c._ApMaxWithOffsets, c._InitWithOffsets, c._GameplayRow)).ToArray());
		}

		protected string DescribeSkills(BattleCharacter character)
		{
			List<string> names = new List<string>();
			List<DataBattleSkill> skills = new List<DataBattleSkill>(character._Skills);
			skills.Add(_moveDataSkill);
			skills.Add(_endTurnDataSkill);

			for (int i = 0; i < skills.Count; i++)
			{
				names.Add(string.Format("{0}. {1} ({2} AP{3})",
										i + 1,
										skills[i].GetName(character._CharacterID),
										skills[i]._ApCost,
										CanPlayerUseSkill(character, skills[i]) ? string.Empty : ", unusable now"));
			}

			return string.Join(", ", names.ToArray());
		}

		#endregion

		protected override void DebugInputs()
		{
			base.DebugInputs();
		}
	}
}

/*
 * Builds the overhead HUD for one battle character: its name, HP gauge, targeting preview, and
 * buff, debuff, guard and effect popups. Init binds the character, makes the HUD follow the
 * character's transform with the lane's offset, and destroys the HUD when the character dies. The
 * HUD stays invisible from Awake until SetVisibleAfterBattleInit. The coroutine methods let
 * callers wait on each feedback. Persistent effect icons are toggled through UpdateEffect, while
 * one-shot popups animate in and straight back out at the battle's current speed multiplier.
 */
using System.Collections;
using UnityEngine;




namespace DeadIn.Battle
{
	public class CharacterHud : TPBehavior
	{
		#region Nested classes

		[System.Serializable]
		public class CharacterHudDebug
		{
		}

		#endregion

		#region General

		[Header("General")]
		[SerializeField] protected UILabel _nameLbl;
		[SerializeField] protected CharacterHpMultiGauge _hpGauge;

		#endregion

		#region Targeting

		[Header("Targeting")]
		[SerializeField] protected TPAnimatedDisplay _targetingUiDisplay;
		[SerializeField] protected UILabel _hitChanceLbl;
		[SerializeField] protected UILabel _dmgValLbl;
		[SerializeField] protected UILabel _critChanceLbl;
		[SerializeField] protected UILabel _critMultLbl;

		#endregion

		#region Effects ('permanent display')

		[Header("Effects ('permanent display')")]
		[SerializeField] protected UIGrid _effectsGrid;

		[SerializeField] protected TPAnimatedDisplay _permanentBuffDisplay;
		[SerializeField] protected TPAnimatedDisplay _buffDisplay;
		[SerializeField] protected TPAnimatedDisplay _debuffDisplay;
		[SerializeField] protected TPAnimatedDisplay _guardDisplay;

		#endregion

		#region Effects ('tmp display')

		[Header("Effects ('tmp display')")]
		[SerializeField] protected TPAnimatedDisplay _resistedDisplay;
		[SerializeField] protected TPAnimatedDisplay _newGuardDisplay;
		[SerializeField] protected TPAnimatedDisplay _newBuffDisplay;
		[SerializeField] protected TPAnimatedDisplay _newDebuffDisplay;
		[SerializeField] protected TPAnimatedDisplay _newPermaBuffDisplay;
		[SerializeField] protected TPAnimatedDisplay _newPermaDebuffDisplay;
		[SerializeField] protected TPAnimatedDisplay _purgeDisplay;
		[SerializeField] protected TPAnimatedDisplay _healthOffsetDisplay;

		#endregion

		#region State

		protected FollowElement _followElement;
		protected BattleCharacter _character;
		protected UIWidget _widget;

		#endregion

		#region Debug

		[Space(10f)]
		public CharacterHudDebug DbgDataCharacterHud;

		#endregion

		#region TPBehavior implementation

		protected override void Awake()
		{
			base.Awake();

			//Init vars.
			_widget = GetComponent<UIWidget>();
			// Alpha starts at 0 so the HUD can't be seen before SetVisibleAfterBattleInit; the
			// widget itself is optional.
			if(_widget != null)
				_widget.alpha = 0.0f;
			_followElement = GetComponent<FollowElement>();

			//Init effects displays.
			InitEffectsDisplays();

			//Battle speed dependant stuff.
			BattleManager.Get()._OnOverallSpeedMultChanged.AddListener(InitBattleFeedbacksSpeedDependantStuff);
			// Expects a battle manager when the HUD wakes; OnDestroy removes the listener only if
			// a manager can still be found.
			InitBattleFeedbacksSpeedDependantStuff(BattleManager.Get()._OverallSpeedMult);
		}

		protected void OnDestroy()
		{
			//Battle speed dependant stuff.
			if(BattleManager.Get(true) != null)
				BattleManager.Get()._OnOverallSpeedMultChanged.RemoveListener(InitBattleFeedbacksSpeedDependantStuff);
		}

		#endregion

		public void Init(BattleCharacter character)
		{
			_character = character;

			//Follow.
			if(_followElement != null)
			{
				_followElement.Target = _character._transform;
				// The vertical offset comes from the character's lane, so HUDs on different lanes
				// can sit at different heights.
				_followElement.AdditionalOffset.y = _character._Lane._CharacterHudOffset;
			}

			//Refresh name.
			RefreshNameContent();

			//Hp.
			if(_hpGauge != null)
				_hpGauge.Init(_character);

			//Permanent buffs.
			if(_permanentBuffDisplay != null)
				SetDisplayState(_permanentBuffDisplay, _character._HasPermanentBuffs || _character._HasPermanentDebuffs);

			//Death.
			_character._OnDeath.AddListener(OnCharacterDeath);
		}

		protected void InitBattleFeedbacksSpeedDependantStuff(float feedbacksSpeedMult)
		{
			// Only the one-shot popups take the speed multiplier; the persistent effect icons and
			// the targeting display are not changed here.
			_resistedDisplay.SetSpeed(feedbacksSpeedMult);
			_newBuffDisplay.SetSpeed(feedbacksSpeedMult);
			_newDebuffDisplay.SetSpeed(feedbacksSpeedMult);
			_newGuardDisplay.SetSpeed(feedbacksSpeedMult);
			_newPermaBuffDisplay.SetSpeed(feedbacksSpeedMult);
			_newPermaDebuffDisplay.SetSpeed(feedbacksSpeedMult);
			_healthOffsetDisplay.SetSpeed(feedbacksSpeedMult);
			_purgeDisplay.SetSpeed(feedbacksSpeedMult);
		}

		public void SetVisibleAfterBattleInit()
		{
			// Makes the HUD fully opaque once battle setup is done; it stays transparent until
			// this is called.
			if(_widget != null)
				_widget.alpha = 1.0f;
		}

		protected void RefreshNameContent()
		{
			if(_character == null)
				return;

			if(_nameLbl != null)
				_nameLbl.text = _character._Name;
		}

		public IEnumerator UpdateHp(int newHp)
		{
			if(_hpGauge != null)
				yield return _hpGauge.UpdateHpAnimated(newHp);
		}

		public IEnumerator ShowTargeting(BattleCharacter sourceCharacter, DataBattleSkill skill)
		{
			if(_targetingUiDisplay != null)
			{
				// Stays false when either argument is null or the skill has no attack, so the
				// targeting display is hidden instead of shown.
				bool display = false;

				if(sourceCharacter != null && skill != null)
				{
					//Compute skill attack with buffs.
					DataBattleSkillAttack skillAttackBase = skill.ComputeAttack(sourceCharacter._GameplayRow);
					if(!skill._NoAttack)
					{
						// Adds the attacker's attack buffs and this character's incoming-attack
						// buffs to the base attack, then clamps the sum. Each label below formats
						// the buffed value against its base value.
						DataBattleSkillAttack skillAttackWithBuffs = (skillAttackBase + sourceCharacter.GetAttackBuffsOffset() + _character.GetAttackOnMeBuffsOffset()).Clamp();

						//Display values.
						if(_hitChanceLbl != null)
							_hitChanceLbl.text = skillAttackWithBuffs.GetFormattedBuffedHit(skillAttackBase.Hit);
						if(_dmgValLbl != null)
							_dmgValLbl.text = skillAttackWithBuffs.GetFormattedBuffedDamage(skillAttackBase.Damage);
						if(_critChanceLbl != null)
							_critChanceLbl.text = skillAttackWithBuffs.GetFormattedBuffedCrit(skillAttackBase.Crit);
						// Shows at most two decimals, so 1.5 gives "(x1.5)" and 2 gives "(x2)".
						if(_critMultLbl != null)
							_critMultLbl.text = string.Format("(x{0})", sourceCharacter.GetCritMultiplier().ToString("0.##"));

						display = true;
					}
				}

				yield return _targetingUiDisplay.Display(display);
			}
		}

		/// <summary>
		/// Starts every persistent effect icon inactive, so the effects grid lays out only the
		/// icons later turned on by Init or UpdateEffect.
		/// </summary>
		private void InitEffectsDisplays()
		{
			if(_permanentBuffDisplay != null)
				_permanentBuffDisplay.gameObject.SetActive(false);
			if(_buffDisplay != null)
				_buffDisplay.gameObject.SetActive(false);
			if(_debuffDisplay != null)
				_debuffDisplay.gameObject.SetActive(false);
			if(_guardDisplay != null)
				_guardDisplay.gameObject.SetActive(false);
		}

		public IEnumerator UpdateEffect(E_HudEffectType effectType, bool doAdd)
		{
			TPAnimatedDisplay display = null;
			// Only the four persistent icon types map to a display; any other effect type leaves
			// display null and ends the coroutine with nothing changed.
			switch(effectType)
			{
				case E_HudEffectType.Buff:
					display = _buffDisplay;
					break;

				case E_HudEffectType.Debuff:
					display = _debuffDisplay;
					break;

				case E_HudEffectType.Guard:
					display = _guardDisplay;
					break;

				case E_HudEffectType.PermanentBuff:
					display = _permanentBuffDisplay;
					break;
			}
			if(display == null)
				yield break;

			// Adding activates the icon and repositions the grid before animating in, so the icon
			// has its slot while it appears. Removing animates out first and only then deactivates
			// and repositions, so the icon stays in place during its exit.
			if(doAdd)
			{
				display.gameObject.SetActive(true);
				if(_effectsGrid != null)
					_effectsGrid.Reposition();
				yield return display.Display(true);
			}
			else
			{
				yield return display.Display(false);
				display.gameObject.SetActive(false);
				if(_effectsGrid != null)
					_effectsGrid.Reposition();
			}
		}

		public IEnumerator DisplayResisted()
		{
			if(_resistedDisplay != null)
			{
				yield return _resistedDisplay.Display(true);
				yield return _resistedDisplay.Display(false);
			}
		}

		public IEnumerator DisplayNewBuff(DataBattleBuff buff)
		{
			if(buff == null)
				yield break;

			// The buff's debuff flag picks the popup, which animates in and then out before the
			// coroutine ends.
			TPAnimatedDisplay display = buff._IsDebuff ? _newDebuffDisplay : _newBuffDisplay;
			if(display != null)
			{
				yield return display.Display(true);
				yield return display.Display(false);
			}
		}

		public IEnumerator DisplayNewPermaBuff(DataTrait trait)
		{
			if(trait != null && trait._BattleBuff != null)
				yield return DoDisplayNewPermaBuff(trait, _newPermaBuffDisplay);
		}

		public IEnumerator DisplayNewPermaDebuff(DataTrait trait)
		{
			if(trait != null && trait._BattleDebuff != null)
				yield return DoDisplayNewPermaBuff(trait, _newPermaDebuffDisplay);
		}

		protected IEnumerator DoDisplayNewPermaBuff(DataTrait trait, TPAnimatedDisplay display)
		{
			if(display != null)
			{
				// The first label under the popup receives the trait's name; both the perma-buff
				// and perma-debuff popups go through here.
				UILabel label = display.GetComponentInChildren<UILabel>();
				if(label != null)
					label.text = trait._Name;

				yield return display.Display(true);
				yield return display.Display(false);
			}
		}

		public IEnumerator DisplayGuarded()
		{
			if(_newGuardDisplay != null)
			{
				yield return _newGuardDisplay.Display(true);
				yield return _newGuardDisplay.Display(false);
			}
		}

		public IEnumerator DisplayPurge()
		{
			if(_purgeDisplay != null)
			{
				yield return _purgeDisplay.Display(true);
				yield return _purgeDisplay.Display(false);
			}
		}

		public IEnumerator DisplayHealthOffset(int offset)
		{
			if(_healthOffsetDisplay != null)
			{
				UILabel label = _healthOffsetDisplay.GetComponentInChildren<UILabel>();
				// The text is the HP stat name, a space, then the offset as given, so -3 ends in "
				// -3" and 5 prints as "5" with no plus sign.
				if(label != null)
					label.text = string.Format("{0} {1}", DataLookupBattle.GetBuffEffectStatName(E_BuffEffectStat.Hp), offset);

				yield return _healthOffsetDisplay.Display(true);
				yield return _healthOffsetDisplay.Display(false);
			}
		}

		/// <summary>
		/// Registered on the character's death event in Init; destroying the GameObject also runs
		/// OnDestroy, which drops the speed listener.
		/// </summary>
		private void OnCharacterDeath()
		{
			Destroy(gameObject);
		}
		
		public void OnPermanentBuffTooltip(bool show)
		{
			// Shows a tooltip only when asked to and once Init has bound a character; any other
			// call hides the tooltip.
			if(show && _character != null)
				UITooltip.Show(_character.GetPermanentBuffTooltip());
			else
				UITooltip.Hide();
		}

		public void OnDebuffTooltip(bool show)
		{
			if(show && _character != null)
				UITooltip.Show(_character.GetTemporaryBuffTooltip(showDebuffs: true));
			else
				UITooltip.Hide();
		}

		public void OnBuffTooltip(bool show)
		{
			if(show && _character != null)
				UITooltip.Show(_character.GetTemporaryBuffTooltip(showDebuffs: false));
			else
				UITooltip.Hide();
		}

		public void OnGuardTooltip(bool show)
		{
			if(show && _character != null)
				UITooltip.Show(_character.GetGuardTooltip());
			else
				UITooltip.Hide();
		}

		protected void OnLocalize()
		{
			// Reapplies the name label; RefreshNameContent does nothing before Init sets a
			// character.
			RefreshNameContent();
		}

		protected void SetDisplayState(TPAnimatedDisplay animatedDisplay, bool display)
		{
			// Activates the object before SetState and deactivates it after SetState, so the state
			// change happens while the object is active in both directions.
			if(display)
				animatedDisplay.gameObject.SetActive(true);
			animatedDisplay.SetState(display);
			if(!display)
				animatedDisplay.gameObject.SetActive(false);
		}

		protected override void DebugInputs()
		{
			base.DebugInputs();
		}
	}
}

/*
 * Shows one character card in the battle selection grid. `SetCharacter` fills the portrait, the
 * state gauges, the class and passive icons and four stat labels, plus a secondary stats panel
 * with per-stat buff offsets. Setting `Selected` raises or lowers the NGUI depth of every child
 * and syncs a toggle; setting `Locked` syncs the lock toggles and blocks the selection button.
 * Clicks and stats-switch presses are raised as events for a listener such as the choice popup.
 * The tooltip callbacks read `_battleCharacterInfos`, so they rely on `SetCharacter` having run
 * first.
 */
using UnityEngine;
using DeadIn.Battle;

namespace DeadIn
{
	public class BattleCharacterChoice : TPBehavior
	{

		// === Constants ===============================================================================================
	#region


		protected const int __SELECTED_OFFSET = 100;


	#endregion
		// === Inspector fields ========================================================================================
	#region


		[Header("Character infos")]
		[SerializeField] protected CharacterPortrait _portrait;
		[SerializeField] protected GameObject _stateGaugesHolder;
		[SerializeField] protected UISprite _classIcon;
		[SerializeField] protected UISprite _passiveIcon;

		[Header("Buffs")]
		[SerializeField] protected GameObject _battleBuffsIcon;

		[Header("Stats display")]
		[SerializeField] protected UILabel _hpDisplay;
		[SerializeField] protected UISprite _hpBuffIcon;
		[SerializeField] protected UILabel _apDisplay;
		[SerializeField] protected UISprite _apBuffIcon;
		[SerializeField] protected UILabel _initDisplay;
		[SerializeField] protected UISprite _initBuffIcon;
		[SerializeField] protected UILabel _effectResistDisplay;
		[SerializeField] protected UISprite _effectResistBuffIcon;
		/// <summary>
		/// Index 0 is the sprite for a zero or positive buff offset, and index 1 for a negative
		/// one.
		/// </summary>
		[SerializeField] protected DataStringTable _buffIconsTable = default;
		[SerializeField] protected GameObject _primaryStatsHolder;
		[SerializeField] protected GameObject _secondaryStatsHolder;
		[SerializeField] protected UIButton _switchStatsDisplayButton;

		[Header("Select/Lock")]
		[SerializeField] protected UIButton _selectionButton;
		[SerializeField] protected UIToggle _selectToggle;
		/// <summary>
		/// Every lock toggle is set to the same locked state at once.
		/// </summary>
		[SerializeField] protected UIToggle[] _lockToggles = default;

		#endregion
		// === Properties ==============================================================================================
		#region


		protected CharacterStatDisplay[] _secondaryStatsDisplays = new CharacterStatDisplay[0];
		/// <summary>
		/// Stays null until `SetCharacter` runs; the tooltip callbacks and `_BattleCharacterData`
		/// readers dereference it.
		/// </summary>
		protected DataBattleCharacterInfos _battleCharacterInfos;
		protected bool _selected;
		protected bool _locked;

		#endregion
		// === Events handling =========================================================================================
		#region


		public event UnityEngine.Events.UnityAction<BattleCharacterChoice> Clicked;
		public event UnityEngine.Events.UnityAction SwitchStatsDisplayButtonClicked;


		#endregion
		// === Unity Methods ===========================================================================================
		#region

		protected override void Awake()
		{
			base.Awake();

			// Inactive children are included and collected once, so the secondary panel can be
			// hidden right after without losing its displays.
			_secondaryStatsDisplays = _secondaryStatsHolder.GetComponentsInChildren<CharacterStatDisplay>(true);
			_secondaryStatsHolder.SetActive(false);
			_switchStatsDisplayButton.onClick.Add(new EventDelegate(OnSwitchStatsDisplayButtonClicked));
		}

		protected override void OnEnable()
		{
			base.OnEnable();

			// Each time the card is enabled it goes back to the primary stats view.
			_primaryStatsHolder.SetActive(true);
			_secondaryStatsHolder.SetActive(false);
		}


		#endregion
		// === Public API ==============================================================================================
		#region


		public DataBattleCharacterInfos _BattleCharacterData	{ get { return _battleCharacterInfos; } }

		
		public void			SwitchStatsDisplay()
		{
			// The order matters: primary takes secondary's current state before secondary flips,
			// so an active secondary gives primary on and secondary off.
			_primaryStatsHolder.SetActive(_secondaryStatsHolder.activeSelf);
			_secondaryStatsHolder.SetActive(!_secondaryStatsHolder.activeSelf);
		}


		public void			SetCharacter(CharacterEntity character)
		{
			_battleCharacterInfos = character.GetDataBattleCharacterInfos();

			// Computed once; each stat's offset from this combination is added to the base value
			// before clamping, and also picks that stat's buff arrow.
			DataBattleBuff buffsCombinaison = _battleCharacterInfos.GetBuffsCombination();

			_portrait.SetContent(character);

			foreach (CharacterStateGauge gauge in _stateGaugesHolder.GetComponentsInChildren<CharacterStateGauge>())
			{
				gauge.TargetCharacter = character;
				gauge.Refresh();
			}

			_classIcon.spriteName = _battleCharacterInfos._Class._IconSpritename;
			
			_passiveIcon.spriteName = _battleCharacterInfos._Passive._IconSpritename;

			// For example, a base HP of 10 with an offset of -3 shows 7, unless that falls outside
			// the permanent HP range, in which case the nearest bound is shown.
			_hpDisplay.text = TPHelpers.Clamp(_battleCharacterInfos._HP +
				buffsCombinaison.GetOffsetForStat(E_BuffEffectStat.Hp),
				DataLookupBattle.__BATTLESTAT_PERMANENT_HP_RANGE).ToString();
			SetBuffSprite(_hpBuffIcon, buffsCombinaison.GetOffsetForStat(E_BuffEffectStat.Hp));
			
			_apDisplay.text = TPHelpers.Clamp(_battleCharacterInfos._AP +
				buffsCombinaison.GetOffsetForStat(E_BuffEffectStat.Ap),
				DataLookupBattle.__BATTLESTAT_PERMANENT_AP_RANGE).ToString();
			SetBuffSprite(_apBuffIcon, buffsCombinaison.GetOffsetForStat(E_BuffEffectStat.Ap));

			_initDisplay.text = TPHelpers.Clamp(_battleCharacterInfos._Init +
				buffsCombinaison.GetOffsetForStat(E_BuffEffectStat.Init),
				DataLookupBattle.__BATTLESTAT_PERMANENT_INIT_RANGE).ToString();
			SetBuffSprite(_initBuffIcon, buffsCombinaison.GetOffsetForStat(E_BuffEffectStat.Init));
			
			// Shown as a percentage, so the clamped number gets a '%' appended.
			_effectResistDisplay.text = TPHelpers.Clamp(_battleCharacterInfos._EffectRes +
				buffsCombinaison.GetOffsetForStat(E_BuffEffectStat.EffectsResist),
				DataLookupBattle.__BATTLESTAT_PERMANENT_EFFECTRES_RANGE).ToString() + '%';
			SetBuffSprite(_effectResistBuffIcon, buffsCombinaison.GetOffsetForStat(E_BuffEffectStat.EffectsResist));

			// The buff icon appears when either trait list has at least one entry; a null list
			// counts as empty.
			_battleBuffsIcon.SetActive((_battleCharacterInfos._DebuffTraits != null && _battleCharacterInfos._DebuffTraits.Count > 0) ||
				(_battleCharacterInfos._BuffTraits != null && _battleCharacterInfos._BuffTraits.Count > 0));

			for (int i = 0; i < _secondaryStatsDisplays.Length; i++)
			{
				// The secondary displays take their offsets from the character infos for their own
				// stat, not from the combination used above.
				_secondaryStatsDisplays[i].Refresh(_battleCharacterInfos.
					GetBuffsOffsetForStat(_secondaryStatsDisplays[i]._Stat));
			}
		}


		public bool		Selected
		{
			get { return _selected; }
			set
			{
				// The depth changes only on a real state change, so setting the same value twice
				// does not stack: true adds 100 and false takes it off.
				if (value != _selected)
				{
					TPHelpers.NguiOffsetAllChildrenDepth(gameObject, (value ? 1 : -1) * __SELECTED_OFFSET);
				}

				_selected = value;
				// The second argument false sets the toggle without raising its change
				// notification.
				_selectToggle.Set(_selected, false);
			}
		}


		public bool		Locked
		{
			get { return _locked; }
			set
			{
				_locked = value;
				foreach (UIToggle lockToggle in _lockToggles)
				{
					lockToggle.Set(_locked, false);
				}
				// A locked card cannot be pressed; `OnClicked` also checks `Locked` in case it is
				// reached some other way.
				_selectionButton.isEnabled = !_locked;
			}
		}


		#endregion
		// === NGUI Inspector Callbacks ================================================================================
		#region


		public void			OnClicked()
		{
			// Raised only when someone is subscribed and the card is not locked.
			if (Clicked != null && !Locked)
			{
				Clicked(this);
			}
		}


		public void			OnPermanentBuffTooltip(bool show)
		{
			if (show)
			{
				UITooltip.Show(_battleCharacterInfos.GetBuffTooltipText());
			}
			else
			{
				UITooltip.Hide();
			}
		}


		public void			OnBattleClassTooltip(bool show)
		{
			if (show)
			{
				UITooltip.Show(_battleCharacterInfos._Class._Description);
			}
			else
			{
				UITooltip.Hide();
			}
		}


		public void			OnBattlePassiveTooltip(bool show)
		{
			if (show)
			{
				UITooltip.Show(_battleCharacterInfos._Passive._Description);
			}
			else
			{
				UITooltip.Hide();
			}
		}


		protected void		OnHpBuffTooltip(bool show)
		{
			string description = _battleCharacterInfos.GetStatBuffTooltipText(E_BuffEffectStat.Hp);

			// With no description for the stat, even a show request hides the tooltip; the same
			// rule holds for the AP, Init and effect-resist variants.
			if (show && description != null)
			{
				UITooltip.Show(description);
			}
			else
			{
				UITooltip.Hide();
			}
		}


		protected void		OnApBuffTooltip(bool show)
		{
			string description = _battleCharacterInfos.GetStatBuffTooltipText(E_BuffEffectStat.Ap);

			if (show && description != null)
			{
				UITooltip.Show(description);
			}
			else
			{
				UITooltip.Hide();
			}
		}


		protected void		OnInitBuffTooltip(bool show)
		{
			string description = _battleCharacterInfos.GetStatBuffTooltipText(E_BuffEffectStat.Init);

			if (show && description != null)
			{
				UITooltip.Show(description);
			}
			else
			{
				UITooltip.Hide();
			}
		}


		protected void		OnEffectsResistBuffTooltip(bool show)
		{
			string description = _battleCharacterInfos.GetStatBuffTooltipText(E_BuffEffectStat.EffectsResist);
			
			if (show && description != null)
			{
				UITooltip.Show(description);
			}
			else
			{
				UITooltip.Hide();
			}
		}


		/// <summary>
		/// Only relays the press; the listener decides which cards switch.
		/// </summary>
		protected void		OnSwitchStatsDisplayButtonClicked()
		{
			if (SwitchStatsDisplayButtonClicked != null)
			{
				SwitchStatsDisplayButtonClicked();
			}
		}


		#endregion
		// === Utils ===================================================================================================
		#region

		protected void 		SetBuffSprite(UISprite sprite, int value)
		{
			// With a zero offset the icon is hidden, and zero still counts as non-negative when
			// the sprite is picked.
			sprite.gameObject.SetActive(value != 0);
			sprite.spriteName = _buffIconsTable._Strings[value >= 0 ? 0 : 1];
		}

		#endregion
		// === DEBUG ===================================================================================================
		#region

		
		#region Debug Data
		
		[System.Serializable]
		public class DebugData
		{
		}
		
		
		#endregion
		[Space(10)]
		public	DebugData	CustomDebug;


		protected override void DebugInputs()
		{
			base.DebugInputs();
		}
		#endregion
	}
}

/*
 * Shows the stats, effects, class, passive and skill buttons of one battle character on a panel
 * that stays hidden (alpha 0) until a character is first assigned. Assigning Character drives
 * everything: it unhooks events from the previous character and refreshes every section from the
 * new one. It then restarts the effects coroutine and hooks the AP, HP, Init, effect-resist,
 * effect and secondary-stat events, so each later change updates only its own section. Awake has
 * to run first, because it builds the skill button list and the secondary stat displays that the
 * setup methods use. Tooltip handlers read the current character only when they are called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace DeadIn.Battle
{
	public class SelectedCharacterInfoDisplay : TPBehavior
	{
    [Space(10)]
    public SelectedCharacterInfoDisplayDebug DbgDataSelectedCharacterInfoDisplay;
    [System.Serializable] public class SelectedCharacterInfoDisplayDebug
    {
    }

		#region Data

    [Header("Basic info")]
    [SerializeField] protected CharacterPortrait _currentCharacterPortrait;
    [SerializeField] protected UILabel _currentCharacterName;

    [Header("Effects")]
    [SerializeField] protected UIGrid _effectsGrid;
    /// <summary>
    /// SetupEffects and UpdateEffect_Coroutine both show or hide these four displays as effect
    /// icons inside _effectsGrid.
    /// </summary>
    [SerializeField] protected TPAnimatedDisplay _permanentBuffDisplay;
    [SerializeField] protected TPAnimatedDisplay _buffDisplay;
    [SerializeField] protected TPAnimatedDisplay _debuffDisplay;
    [SerializeField] protected TPAnimatedDisplay _guardDisplay;

    [Header("Class")]
    [SerializeField] protected UILabel _battleTitle;
    /// <summary>
    /// Holds the class and passive icons plus the separator and placeholder, and is repositioned
    /// after they are switched on or off.
    /// </summary>
    [SerializeField] protected UIGrid _classAndPassiveHolder;
    [SerializeField] protected UISprite _separator;
    [SerializeField] protected UISprite _noClassOrPassiveIcon;
    [SerializeField] protected UISprite _classIcon;
    [SerializeField] protected UISprite _classIconBackground;
    [SerializeField] protected UISprite _passiveIcon;
    [SerializeField] protected UISprite _passiveIconBackground;

    [Header("APs")]
    [SerializeField] protected CharacterApMultiGrid _apGrid;
    [SerializeField] protected UISprite _apBuffIconSprt;

    [Header("HPs")]
    [SerializeField] protected CharacterHpMultiGauge _hpGauge;
    [SerializeField] protected UISprite _hpBuffIconSprt;

    [Header("Init")]
    [SerializeField] protected UILabel _initLbl;
    [SerializeField] protected UISprite _initBuffIconSprt;

    [Header("Effects resist")]
    [FormerlySerializedAs("_debuffResLbl")]
    [SerializeField] protected UILabel _effectsResLbl;
    [SerializeField] protected UISprite _effectsResBuffIconSprt;

    [Header("Secondary stats")]
    [SerializeField] protected GameObject _secondaryStatsHolder;
    [SerializeField] protected UIButton _switchStatsDisplayButton;
    /// <summary>
    /// Awake fills this from every CharacterStatDisplay under _secondaryStatsHolder. Because it
    /// starts as an empty array, UpdateSecondaryStats loops zero times if it runs before that.
    /// </summary>
    protected CharacterStatDisplay[] _secondaryStatsDisplays = new CharacterStatDisplay[0];

    [Header("Skills")]
    [SerializeField] protected List<BattleSkillBtn> _classSkillBtns;
    [SerializeField] protected UIGrid _classSkillBtnsGrid;
    [SerializeField] protected BattleSkillBtn _moveSkillBtn;
    [SerializeField] protected BattleSkillBtn _stanceSkillBtn;

    [Header("Buffs")]
    [SerializeField] protected DataStringTable _buffIconsTable;

    [Header("Sound")]
    [SerializeField] protected UIPlaySound _changeSelectedCharPlaySound;

    [Header("Not current character")]
    [SerializeField] protected UIWidget _notCurrentCharacterContainer;
    [SerializeField] protected UIWidget _notCurrentCharacterSignContainer;
    [SerializeField] protected UILabel _notCurrentCharacterSignLbl;

    protected BattleCharacter _character;
    /// <summary>
    /// Holds the non-null class buttons in order, then the move button, then the stance button. It
    /// is built in Awake and indexed by SelectSkillAtIndex.
    /// </summary>
    protected List<BattleSkillBtn> _skillBtns;
    /// <summary>
    /// The panel on this object; its alpha hides the whole display until a character is set.
    /// </summary>
    private UIPanel _panel;
    #endregion

    #region Members and refs
    public BattleCharacter Character
    {
    	get { return _character; }
    	set
    	{
        // Assigning the same character again returns here, so nothing is rebuilt and no event is
        // hooked twice.
        if (value == _character)
        {
          return;
        }

        // This must run before _character changes, because it removes the listeners from the
        // character being replaced. It returns at once when no character was set before.
        SetupEvents(false);
      
      	_character = value;

        if (_currentCharacterPortrait != null)
        {
          _currentCharacterPortrait.SetContent(_character);
          // The portrait is highlighted only when the shown character is the one BattleManager
          // reports as _CurrentCharacter.
          _currentCharacterPortrait._Highlighted = _character == TPSingleton<BattleManager>.Get()._CurrentCharacter;
        }

        if (_currentCharacterName != null)
        {
	      	_currentCharacterName.text = _character._Name;
	      }

        // Class & passive
        SetupClassAndPassive();

        // Skills
        SetupSkillBtns();

        // APs
        UpdateAp();

        // HPs
        SetupHp();

        // Inits
        SetupInit();

        // Effect resists
        SetupEffectsRes();

        // Secondary stats have no separate setup step, so the same refresh the event uses fills
        // them here.
        UpdateSecondaryStats();

        // Effects
        if (_setupEffectsCoroutine != null)
        {
          // A previous SetupEffects run that is still waiting for its frame is stopped, so two
          // runs never both set the effect displays.
          StopCoroutine(_setupEffectsCoroutine);
        }

        // The handle is kept so a later assignment can stop this run; SetupEffects clears it when
        // it finishes.
        _setupEffectsCoroutine = StartCoroutine(SetupEffects());

        // Listeners are hooked on the new character only after every section has been filled.
        SetupEvents(true);

        // Not current character
        DisplayNotCurrentCharacter(_character != TPSingleton<BattleManager>.Get()._CurrentCharacter, TPSingleton<BattleManager>.Get()._KeepCharacterInfoDisplayedOnHoverOut);

        // Reveals the panel whenever it is fully transparent, as it is after Awake.
        if (_panel.alpha == 0f)
        {
          // Displaying info
          _panel.alpha = 1f;
        }
    	}
    }

    protected Coroutine _setupEffectsCoroutine;
    #endregion

    #region Monobehaviour functions
    protected override void Awake()
    {
    	base.Awake();

      // Passing true includes inactive children. That matters because the holder itself is
      // deactivated just below.
      _secondaryStatsDisplays = _secondaryStatsHolder.GetComponentsInChildren<CharacterStatDisplay>(true);
      for (int i = 0; i < _secondaryStatsDisplays.Length; i++)
      {
        // Each display sends its tooltip request to OnSecondaryStatTooltip, which passes the
        // sender's stat on to the character.
        _secondaryStatsDisplays[i].OnTooltipReceived += OnSecondaryStatTooltip;
      }

      // Secondary stats start hidden; the switch button toggles them.
      _secondaryStatsHolder.SetActive(false);

      _switchStatsDisplayButton.onClick.Add(new EventDelegate(OnSwitchStatsDisplayButtonClicked));

      // The capacity leaves room for the move and stance buttons. Null class buttons are skipped,
      // so indices here can differ from _classSkillBtns: with class buttons [A, null, B] the list
      // is A, B, move, stance, and index 2 selects move.
      _skillBtns = new List<BattleSkillBtn>(_classSkillBtns.Count + 2);
      for (int i = 0; i < _classSkillBtns.Count; i++)
      {
        if (_classSkillBtns[i] != null)
        {
          _skillBtns.Add(_classSkillBtns[i]);
        }
      }

      if (_moveSkillBtn != null)
      {
        _skillBtns.Add(_moveSkillBtn);
      }

      if (_stanceSkillBtn != null)
      {
        _skillBtns.Add(_stanceSkillBtn);
      }

      // The not-current overlay and its sign start hidden.
      DisplayNotCurrentCharacter(false);

      _panel = GetComponent<UIPanel>();
      // The panel stays invisible until the Character setter sets its alpha back to 1.
      _panel.alpha = 0f;
    }
    #endregion

    #region Panel editing functions
    /// <summary>
    /// Adds or removes the same seven handlers on the current character, so a call with true
    /// followed by one with false leaves no listener behind. Both the AP value event and the AP max
    /// event go to UpdateAp.
    /// </summary>
    protected void SetupEvents(bool isAdding)
    {
      if (_character == null)
      {
        return;
      }

      if (isAdding)
      {
        _character._OnApValueChanged.AddListener(UpdateAp);
        _character._OnApMaxValueChanged.AddListener(UpdateAp);
        _character._OnHpValueChanged.AddListener(UpdateHp);
        _character._OnInitValueChanged.AddListener(UpdateInit);
        _character._OnEffectsResValueChanged.AddListener(UpdateEffectsRes);
        _character.EffectApplied += UpdateEffect;
        _character.SecondaryStatsValueChanged += UpdateSecondaryStats;
      }
      else
      {
        _character._OnApValueChanged.RemoveListener(UpdateAp);
        _character._OnApMaxValueChanged.RemoveListener(UpdateAp);
        _character._OnHpValueChanged.RemoveListener(UpdateHp);
        _character._OnInitValueChanged.RemoveListener(UpdateInit);
        _character._OnEffectsResValueChanged.RemoveListener(UpdateEffectsRes);
        _character.EffectApplied -= UpdateEffect;
        _character.SecondaryStatsValueChanged -= UpdateSecondaryStats;
      }
    }

    /// <summary>
    /// The sign is shown only when both flags are true, and it is handled only when the main
    /// container exists. Its text is the localized NotCurrentCharacterSign string, formatted with
    /// the name of BattleManager's current character.
    /// </summary>
    public void DisplayNotCurrentCharacter(bool display, bool alsoDisplaySign = false)
    {
      if (_notCurrentCharacterContainer != null)
      {
        _notCurrentCharacterContainer.alpha = display ? 1 : 0;

        if (_notCurrentCharacterSignContainer != null)
        {
          _notCurrentCharacterSignContainer.alpha = (display && alsoDisplaySign) ? 1 : 0;

          // The text is only rebuilt while the sign is visible.
          if (_notCurrentCharacterSignContainer.alpha > 0f && _notCurrentCharacterSignLbl != null)
          {
            _notCurrentCharacterSignLbl.text = Localization.Format("NotCurrentCharacterSign", TPSingleton<BattleManager>.Get()._CurrentCharacter._Name);
          }
        }
      }
    }

    /// <summary>
    /// Each icon and its background share one sprite name, and both are active only when the class
    /// or passive exists.
    /// </summary>
    protected void SetupClassAndPassive()
    {
      RefreshBattleTitle();

      // Class
      _classIcon.gameObject.SetActive(_character._Class != null);
      _classIconBackground.gameObject.SetActive(_character._Class != null);
      {
        if (_character._Class != null)
        {
          _classIcon.spriteName = _character._Class._IconSpritename;
          _classIconBackground.spriteName = _character._Class._IconSpritename;
        }
      }

      // Passive
      _passiveIcon.gameObject.SetActive(_character._Passive != null);
      _passiveIconBackground.gameObject.SetActive(_character._Passive != null);
      {
        if (_character._Passive != null)
        {
          _passiveIcon.spriteName = _character._Passive._IconSpritename;
          _passiveIconBackground.spriteName = _character._Passive._IconSpritename;
        }
      }

      // The separator shows only when both icons are active, and the placeholder only when neither
      // is. For example, a class without a passive shows the class icon alone, with no separator
      // and no placeholder.
      _separator.gameObject.SetActive(_classIcon.gameObject.activeSelf && _passiveIcon.gameObject.activeSelf);
      _noClassOrPassiveIcon.gameObject.SetActive(!_classIcon.gameObject.activeSelf && !_passiveIcon.gameObject.activeSelf);
      // Lays out the holder again after its children were switched on or off.
      _classAndPassiveHolder.Reposition();
    }

    /// <summary>
    /// Hides the label when the title is null or empty. OnLocalize also runs this, so the title is
    /// set again on that callback.
    /// </summary>
    protected void RefreshBattleTitle()
    {
      if (_battleTitle != null)
      {
        _battleTitle.text = _character._BattleTitle;
        _battleTitle.enabled = !string.IsNullOrEmpty(_battleTitle.text);
      }
    }

    /// <summary>
    /// Sets all four effect displays at once from the character's flags on each assignment;
    /// UpdateEffect_Coroutine animates single changes after that.
    /// </summary>
    protected IEnumerator SetupEffects()
    {
      // Because the effect grid uses this value
      yield return null;

      // One display covers both permanent buffs and permanent debuffs.
      SetDisplayState(_permanentBuffDisplay, _character._HasPermanentBuffs || _character._HasPermanentDebuffs);
      SetDisplayState(_buffDisplay, _character._HasBuffs);
      SetDisplayState(_debuffDisplay, _character._HasDebuffs);
      SetDisplayState(_guardDisplay, _character._Guarded);

      _effectsGrid.Reposition();

      // Clearing the handle tells the Character setter that no run is pending.
      _setupEffectsCoroutine = null;
    }

    /// <summary>
    /// Handler for EffectApplied. Unity cannot start a coroutine on an inactive object, so the
    /// change is skipped while this object is inactive in the hierarchy.
    /// </summary>
    public void UpdateEffect(E_HudEffectType effectType, bool doAdd)
    {
      if (gameObject.activeInHierarchy)
      {
        StartCoroutine(UpdateEffect_Coroutine(effectType, doAdd));
      }
    }
    protected IEnumerator UpdateEffect_Coroutine(E_HudEffectType effectType, bool doAdd)
    {
      TPAnimatedDisplay display = null;

      // Effect types without a case here leave display null and end the coroutine.
      switch (effectType)
      {
        case E_HudEffectType.Buff: display = _buffDisplay; break;
        case E_HudEffectType.Debuff: display = _debuffDisplay; break;
        case E_HudEffectType.Guard: display = _guardDisplay; break;
        case E_HudEffectType.PermanentBuff: display = _permanentBuffDisplay; break;
      }

      if (display == null)
      {
        yield break;
      }

      if (doAdd)
      {
        // When adding, the display is activated and the grid repositioned before the show
        // animation, so the icon already has its slot while it animates in.
        display.gameObject.SetActive(true);

        if (_effectsGrid != null)
        {
          _effectsGrid.Reposition();
        }

        yield return display.Display(true);
      }
      else
      {
        // When removing, the hide animation plays first. Only then is the display deactivated and
        // the grid repositioned, so the gap closes after the icon is gone.
        yield return display.Display(false);

        display.gameObject.SetActive(false);

        if (_effectsGrid != null)
        {
          _effectsGrid.Reposition();
        }
      }
    }

    /// <summary>
    /// Gives class button i the character's skill i, or null when the character has fewer skills.
    /// For example, with 5 buttons and 3 skills, buttons 3 and 4 get null. A null button still uses
    /// up its index, so skill positions never shift.
    /// </summary>
    public void SetupSkillBtns()
    {
      if (_skillBtns == null)
      {
        return;
      }

      // With no character an empty list is used, so every class button is cleared.
      List<DataBattleSkill> classSkills = Character != null ? Character._Skills : new List<DataBattleSkill>();

      for (int i = 0; i < _classSkillBtns.Count; i++)
      {
        if (_classSkillBtns[i] == null)
        {
          continue;
        }

        _classSkillBtns[i].SetContent(i < classSkills.Count ? classSkills[i] : null, Character, null);
      }

      if (_moveSkillBtn != null)
      {
        // The move and stance buttons take fixed skills from BattleManager rather than from the
        // character.
        _moveSkillBtn.SetContent(TPSingleton<BattleManager>.Get()._moveDataSkill, Character, null);
      }
      if (_stanceSkillBtn != null)
      {
        _stanceSkillBtn.SetContent(TPSingleton<BattleManager>.Get()._endTurnDataSkill, Character, null);
      }

      if (_classSkillBtnsGrid != null)
      {
        _classSkillBtnsGrid.Reposition();
      }
    }

    /// <summary>
    /// Refreshes every button in _skillBtns, including the move and stance buttons.
    /// </summary>
    public void RefreshSkillBtnsStates()
    {
      if (_skillBtns == null)
      {
        return;
      }

      for (int i = 0; i < _skillBtns.Count; i++)
      {
        if (_skillBtns[i] == null)
        {
          continue;
        }

        _skillBtns[i].RefreshState();
      }
    }

    public void RefreshSkillBtnsSelection()
    {
      if (_skillBtns == null)
      {
        return;
      }

      for (int i = 0; i < _skillBtns.Count; i++)
      {
        if (_skillBtns[i] == null)
        {
          continue;
        }

        _skillBtns[i].RefreshSelected(false);
      }
    }

    /// <summary>
    /// The index counts positions in _skillBtns, not in _classSkillBtns. An out-of-range index or a
    /// disabled button selects nothing and refreshes all button states instead.
    /// </summary>
    public void SelectSkillAtIndex(int index, bool toggle = true)
    {
      if (index >= 0 && index < _skillBtns.Count && _skillBtns[index]._IsEnabled)
      {
        if (toggle)
        {
          _skillBtns[index].Toggle();
        }
        else
        {
          _skillBtns[index].Select();
        }
      }
      else
      {
        RefreshSkillBtnsStates();
      }
    }

    // AP
    public void UpdateAp()
    {
      // The grid receives the maximum AP including offsets, and the current AP.
      if (_apGrid != null)
      {
        _apGrid.UpdateAp(Character._ApMaxWithOffsets, Character.Ap);
      }

      if (_apBuffIconSprt != null)
      {
        // Buff icon rule, repeated for HP, Init and effect resist: an offset of 0 hides the icon,
        // a positive offset uses _Strings[0] and a negative one uses _Strings[1]. For example, -2
        // shows _Strings[1]. Without a table the icon is still shown, with its previous sprite.
        int apBuffOffset = Character.GetBuffsOffsetForStat(E_BuffEffectStat.Ap);
        if (apBuffOffset == 0)
        {
          _apBuffIconSprt.gameObject.SetActive(false);
        }
        else
        {
          if (_buffIconsTable != null)
          {
            if (apBuffOffset > 0)
            {
              _apBuffIconSprt.spriteName = _buffIconsTable._Strings[0];
            }
            else
            {
              _apBuffIconSprt.spriteName = _buffIconsTable._Strings[1];
            }
          }

          _apBuffIconSprt.gameObject.SetActive(true);
        }
      }
    }

    // HP
    public void SetupHp()
    {
      if (Character == null)
      {
        return;
      }

      if (_hpGauge != null)
      {
        // The gauge is initialized from the whole character.
        _hpGauge.Init(Character);
      }

      if (_hpBuffIconSprt != null)
      {
        int hpBuffOffset = Character.GetBuffsOffsetForStat(E_BuffEffectStat.Hp);
        if (hpBuffOffset == 0)
        {
          _hpBuffIconSprt.gameObject.SetActive(false);
        }
        else
        {
          if (_buffIconsTable != null)
          {
            if (hpBuffOffset > 0)
            {
              _hpBuffIconSprt.spriteName = _buffIconsTable._Strings[0];
            }
            else
            {
              _hpBuffIconSprt.spriteName = _buffIconsTable._Strings[1];
            }
          }

          _hpBuffIconSprt.gameObject.SetActive(true);
        }
      }
    }

    /// <summary>
    /// Handler for _OnHpValueChanged. It only passes the current HP to the gauge; SetupHp sets the
    /// HP buff icon.
    /// </summary>
    public void UpdateHp()
    {
      if (_hpGauge != null)
      {
        _hpGauge.UpdateHp(Character._Hp);
      }
    }

    // Init
    public void SetupInit()
    {
      // Init and effect resist have nothing to prepare, so setup does the same work as the
      // event-driven update.
      UpdateInit();
    }

    public void UpdateInit()
    {
      if (_initLbl != null)
      {
        // Shows the init value including offsets.
        _initLbl.text = Character._InitWithOffsets.ToString();
      }

      if (_initBuffIconSprt != null)
      {
        int initBuffOffset = Character.GetBuffsOffsetForStat(E_BuffEffectStat.Init);
        if (initBuffOffset == 0)
        {
          _initBuffIconSprt.gameObject.SetActive(false);
        }
        else
        {
          if (_buffIconsTable != null)
          {
            if (initBuffOffset > 0)
            {
              _initBuffIconSprt.spriteName = _buffIconsTable._Strings[0];
            }
            else
            {
              _initBuffIconSprt.spriteName = _buffIconsTable._Strings[1];
            }
          }

          _initBuffIconSprt.gameObject.SetActive(true);
        }
      }
    }

    // Effects resist
    public void SetupEffectsRes()
    {
      UpdateEffectsRes();
    }

    public void UpdateEffectsRes()
    {
      if (_effectsResLbl != null)
      {
        // The value including offsets gets a percent sign; for example, 25 displays as 25%.
        _effectsResLbl.text = string.Format("{0}%", Character._EffectsResWithOffsets.ToString());
      }

      if (_effectsResBuffIconSprt != null)
      {
        int effectsResBuffOffset = Character.GetBuffsOffsetForStat(E_BuffEffectStat.EffectsResist);
        if (effectsResBuffOffset == 0)
        {
          _effectsResBuffIconSprt.gameObject.SetActive(false);
        }
        else
        {
          if (_buffIconsTable != null)
          {
            if (effectsResBuffOffset > 0)
            {
              _effectsResBuffIconSprt.spriteName = _buffIconsTable._Strings[0];
            }
            else
            {
              _effectsResBuffIconSprt.spriteName = _buffIconsTable._Strings[1];
            }
          }

          _effectsResBuffIconSprt.gameObject.SetActive(true);
        }
      }
    }

    /// <summary>
    /// Each display gets the buff offset for its own stat. This runs on every assignment and on
    /// SecondaryStatsValueChanged.
    /// </summary>
    protected void UpdateSecondaryStats()
    {
      for (int i = 0; i < _secondaryStatsDisplays.Length; i++)
      {
        _secondaryStatsDisplays[i].Refresh(_character.GetBuffsOffsetForStat(_secondaryStatsDisplays[i]._Stat));
      }
    }
    #endregion

    #region Tooltips
    /// <summary>
    /// The stat tooltip handlers show the character's buff tooltip for one stat when show is true
    /// and a character is set, and hide the tooltip otherwise.
    /// </summary>
    protected void OnHPBuffTooltip(bool show)
    {
      if (show && _character != null)
      {
        UITooltip.Show(_character.GetStatBuffTooltip(E_BuffEffectStat.Hp));
      }
      else
      {
        UITooltip.Hide();
      }
    }

    protected void OnAPBuffTooltip(bool show)
    {
      if (show && _character != null)
      {
        UITooltip.Show(_character.GetStatBuffTooltip(E_BuffEffectStat.Ap));
      }
      else
      {
        UITooltip.Hide();
      }
    }

    protected void OnInitBuffTooltip(bool show)
    {
      if (show && _character != null)
      {
        UITooltip.Show(_character.GetStatBuffTooltip(E_BuffEffectStat.Init));
      }
      else
      {
        UITooltip.Hide();
      }
    }

    protected void OnEffectsResBuffTooltip(bool show)
    {
      if (show && _character != null)
      {
        UITooltip.Show(_character.GetStatBuffTooltip(E_BuffEffectStat.EffectsResist));
      }
      else
      {
        UITooltip.Hide();
      }
    }

    /// <summary>
    /// Receives the sender, so one handler serves every secondary stat display.
    /// </summary>
    protected void OnSecondaryStatTooltip(CharacterStatDisplay sender, bool show)
    {
      if (show && _character != null)
      {
        UITooltip.Show(_character.GetStatBuffTooltip(sender._Stat));
      }
      else
      {
        UITooltip.Hide();
      }
    }

    public void OnPermanentBuffTooltip(bool show)
    {
      if (show && _character != null)
      {
        UITooltip.Show(_character.GetPermanentBuffTooltip());
      }
      else
      {
        UITooltip.Hide();
      }
    }

    /// <summary>
    /// The debuff and buff tooltips both come from GetTemporaryBuffTooltip, with true passed here
    /// and false in OnBuffTooltip.
    /// </summary>
    public void OnDebuffTooltip(bool show)
    {
      if (show && _character != null)
      {
        UITooltip.Show(_character.GetTemporaryBuffTooltip(true));
      }
      else
      {
        UITooltip.Hide();
      }
    }

    public void OnBuffTooltip(bool show)
    {
      if (show && _character != null)
      {
        UITooltip.Show(_character.GetTemporaryBuffTooltip(false));
      }
      else
      {
        UITooltip.Hide();
      }
    }

    public void OnGuardTooltip(bool show)
    {
      if (show && _character != null)
      {
        UITooltip.Show(_character.GetGuardTooltip());
      }
      else
      {
        UITooltip.Hide();
      }
    }

    /// <summary>
    /// Shows the class description when a class exists, and hides the tooltip otherwise.
    /// </summary>
    protected void OnBattleClassTooltip(bool show)
    {
      if (show && _character._Class != null)
      {
        UITooltip.Show(_character._Class._Description);
      }
      else
      {
        UITooltip.Hide();
      }
    }

    protected void OnBattlePassiveTooltip(bool show)
    {
      if (show && _character._Passive != null)
      {
        UITooltip.Show(_character._Passive._Description);
      }
      else
      {
        UITooltip.Hide();
      }
    }

    #endregion

    #region UI callbacks
    /// <summary>
    /// Applies the battle title again on this callback.
    /// </summary>
    protected void OnLocalize()
    {
      RefreshBattleTitle();
    }
    #endregion

    #region Click callbacks
    protected void OnSwitchStatsDisplayButtonClicked()
    {
      // Flips the holder on each click; it starts hidden after Awake, so the first click shows it.
      _secondaryStatsHolder.SetActive(!_secondaryStatsHolder.activeSelf);
    }
    #endregion

    #region Anim functions
    /// <summary>
    /// Activates the object before applying a shown state and deactivates it only after applying a
    /// hidden one, so SetState always runs on an active object.
    /// </summary>
    protected void SetDisplayState(TPAnimatedDisplay animatedDisplay, bool display)
    {
      if (display)
      {
        animatedDisplay.gameObject.SetActive(true);
      }

      animatedDisplay.SetState(display);

      if (!display)
      {
        animatedDisplay.gameObject.SetActive(false);
      }
    }
    #endregion

    #region Editor
    protected override void DebugInputs()
    {
      base.DebugInputs();
    }
    #endregion
	}
}

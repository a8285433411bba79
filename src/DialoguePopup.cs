using System;
using DG.Tweening;
using PixelCrushers.DialogueSystem;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class DialoguePopup : FadingPopup, IDialogueUI
{
    #region Class structure

    [Header("SUBCLASS: DialoguePopup", order = -1)]

    [Header("Actors Portraits")]
    [SerializeField] protected DialogueActorContainer _leftActorContainer = null;
    [SerializeField] protected DialogueActorContainer _rightActorContainer = null;

    [Header("Dialogue text")]
    [SerializeField] protected UILabel _textLbl = null;
    [SerializeField] protected TypewriterEffect _textLblTypewriter = null;
    [SerializeField] protected TPAnimatedDisplay _textContainerAnim = null;
    /// <summary>
    /// Material whose _ShineColor is tinted for each speaker by SetSubtitleBgShineColor; leaving it
    /// null turns the tint off.
    /// </summary>
    [SerializeField] protected Material _textContainerBgMaterial = null;

    [Header("Speaker UI")]
    [SerializeField] protected GameObject _speakerNameContainer = null;
    [SerializeField] protected UILabel _speakerNameLbl = null;
    [SerializeField] protected UI2DSprite _speakerNameBgSprt = null;
    /// <summary>
    /// Name background color used when the name comes from an override, or when the speaker matches
    /// no character.
    /// </summary>
    [SerializeField] protected Color _speakerNameBgDefaultColor = Color.white;
    [SerializeField] protected TPAnimatedDisplay _speakerNameAnim = null;

    [Header("Choices")]
    [SerializeField] protected List<DialogueChoiceButton> _choicesBtns = null;
    [SerializeField] protected UIGrid _choicesAndBonusBtnsGrid = null;
    [SerializeField] protected TPAnimatedDisplay _responsesContainerAnim = null;

    [Header("Dynamic logs & skillchecks")]
    [SerializeField] protected Transform _dlContainer = null;
    [SerializeField] protected SkillCheckDisplay _skillCheckDisplay = null;

    [Header("Custom backgrounds")]
    [SerializeField] protected UI2DSprite _backgroundSpriteLineCurrent = null;
    [SerializeField] protected UI2DSprite _backgroundSpriteLineNext = null;
    /// <summary>
    /// Total cross-fade length in seconds, split into two equal halves. In light-speed mode it
    /// plays 10 times faster through the sequence timeScale, so 2 s becomes 0.2 s.
    /// </summary>
    [SerializeField] protected float _backgroundTransitionDuration = 0;

    [Header("Sound")]
    [SerializeField] protected UIPlaySound _clickSfx = null;
    [SerializeField] protected BgMusicPicker _musicPicker = null;
    /// <summary>
    /// Resources path of the conversation's music, read in StartDialogue. An empty path or one that
    /// fails to load leaves the music unchanged.
    /// </summary>
    [SerializeField] protected string _musicConvFilePath = null;

    [Header("Misc Refs")]
    [SerializeField] protected UILabel _clickToContinueLbl = null;

    #endregion

    #region Non-serialized fields

    /// <summary>
    /// Set for each non-root line in OnConversationLine and passed to the response buttons when
    /// choices are prepared.
    /// </summary>
    protected Subtitle _currentSubtitle = null;

    // Text handling
    protected string _text = null;
    /// <summary>
    /// Gate awaited by DisplayCurrentLine through _waitUntilLineIsFinished. FinishCurrentLine sets
    /// it and PrepareForNewLine clears it.
    /// </summary>
    protected bool _lineDisplayIsFinished = false;
    /// <summary>
    /// Mirrors the instant-subtitle setting. When true the typewriter is disabled and each line is
    /// finished as soon as its text is set.
    /// </summary>
    protected bool _instantSubtitleDisplay = false;

    // Actors displays
    protected DataDialogueActorInfo _leftActorInfo = null;
    /// <summary>
    /// Actor layout parsed from the current entry, null for an empty side. The foreground actor is
    /// the speaker, with the left side checked first.
    /// </summary>
    protected DataDialogueActorInfo _rightActorInfo = null;
    /// <summary>
    /// Raw "Override Name" field of the current entry, resolved to display text by
    /// ParseSpeakerNameOverride.
    /// </summary>
    protected string _speakerNameOverride = null;
    protected string _currentSpeakerActorId = null;
    /// <summary>
    /// When true, the speaker name is hidden before the next line is shown. It starts true and
    /// Clean sets it true again.
    /// </summary>
    protected bool _currentSpeakerHasChanged = true;
    /// <summary>
    /// Actor the conversation was started for. It replaces "_CurrentActor" actor ids and is the
    /// target of the line effects lists.
    /// </summary>
    protected CharacterEntity _currentActor = null;

    // Background
    protected string _backgroundOverridePath = null; 
    /// <summary>
    /// Background defined on the conversation, used as the fallback for entries that have no
    /// background of their own.
    /// </summary>
    protected string _backgroundConvFilePath = null;
    /// <summary>
    /// False while a cross-fade runs; DisplayCurrentLine waits on it so two fades never overlap.
    /// </summary>
    protected bool _bgAnimationIsFinish = true;
    /// <summary>
    /// Tells DisplayBackground whether there is anything to fade.
    /// </summary>
    protected bool _currentBackgroundHasChanged = true;
    /// <summary>
    /// When true, StartDialogue does not apply the conversation background; it appears only once a
    /// line's ParseBackground falls back to it.
    /// </summary>
    protected bool _backgroundDisplayingDelayed = false;

    protected string _effectsListId = null;

    // Input
    protected bool _preventInput = true;
    /// <summary>
    /// -1 means no preselection. Otherwise it is the response index that OnConversationResponseMenu
    /// picks without showing the menu (0 after a failed skill check, 1 after a passed one).
    /// </summary>
    protected int _autoSelectedResponseId = -1;

    // To able to launch two dial at popup disappears
    protected string _bufferedDialogueTitle = null;
    protected CharacterEntity _bufferedDialogueActor = null;
    /// <summary>
    /// One-shot callback, invoked and cleared when the popup closes with no dialogue buffered.
    /// </summary>
    protected Action _callMeOnDialogueEnd = null;

    /// <summary>
    /// Music state saved by ChangeMusic before switching to the conversation clip; -1 means there
    /// is nothing to restore.
    /// </summary>
    public int _MusicPlaylistIdBackup { get; protected set; }
    public float _MusicAttenuationBackup { get; protected set; }
    /// <summary>
    /// True from OnPopupDisplay until OnConversationEndAsCoroutine completes, including any
    /// deferred death and battle handling after the fade-out.
    /// </summary>
    public bool _StillOpenDespiteVisuallyClosed { get; protected set; }
    /// <summary>
    /// Ids of each conversation started through StartDialogue.
    /// </summary>
    public HashSet<int> _PlayedDialogues { get; set; }
    /// <summary>
    /// Handles that let ChangeMusic wait for a running restore and let the restore reach a running
    /// change.
    /// </summary>
    private Coroutine _changeMusicCoroutine = null;
    private Coroutine _resetMusicToBackupCoroutine = null;
    // Typewriter
    private Coroutine _textBeingDisplayedCoroutine = null;
    /// <summary>
    /// Cached once in Awake so that lines do not each allocate their own WaitUntil.
    /// </summary>
    private WaitUntil _waitUntilLineIsFinished = null;
    /// <summary>
    /// Typewriter values captured in Awake, so light-speed mode can scale from them and restore
    /// them.
    /// </summary>
    private int _subtitleCharsPerSecond = 0;
    private float _subtitleDelayOnPeriod = 0;
    private float _subtitleDelayOnNewLine = 0;
    private bool _isInLightSpeedMode = false;
    private const float __LIGHT_SPEED_MODE_MULT = 10.0f;
    /// <summary>
    /// Name of the animator float parameter that scales the appear and hide animations.
    /// </summary>
    private const string __ANIMATOR_APPEARHIDE_SPEEDMULT_PARAM_ID = "Appear-Hide SpeedMult";

    #endregion

    #region MonoBehaviour

    /// <summary>
    /// Force-activates the child displays, captures the typewriter's base speeds, and subscribes to
    /// the instant-subtitle and fast-forward changes. It also applies the current values of both at
    /// once, since the listeners only cover later changes.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        _MusicPlaylistIdBackup = -1;
        _MusicAttenuationBackup = -1.0f;

        if (!_leftActorContainer.gameObject.activeSelf) _leftActorContainer.gameObject.SetActive(true);
        if (!_rightActorContainer.gameObject.activeSelf) _rightActorContainer.gameObject.SetActive(true);
        if (!_textContainerAnim.gameObject.activeSelf) _textContainerAnim.gameObject.SetActive(true);
        if (!_responsesContainerAnim.gameObject.activeSelf) _responsesContainerAnim.gameObject.SetActive(true);
        if (!_skillCheckDisplay.gameObject.activeSelf) _skillCheckDisplay.gameObject.SetActive(true);
        _PlayedDialogues = new HashSet<int>();

        // These reads must come before EnableLightSpeedMode below, which overwrites the typewriter
        // values using them.
        _subtitleCharsPerSecond = _textLblTypewriter.charsPerSecond;
        _subtitleDelayOnPeriod = _textLblTypewriter.delayOnPeriod;
        _subtitleDelayOnNewLine = _textLblTypewriter.delayOnNewLine;

        _waitUntilLineIsFinished = new WaitUntil(() => _lineDisplayIsFinished);

        TPSingleton<SettingsManager>.Get()._OnInstantDialogueSubtitleSettingChanged.AddListener(EnableInstantSubtitleDisplay);
        EnableInstantSubtitleDisplay(TPSingleton<SettingsManager>.Get().InstantDialogueSubtitle);

        TPSingleton<FastForwardManager>.Get()._OnFastForwardChanged.AddListener(EnableLightSpeedMode);
        EnableLightSpeedMode(TPSingleton<FastForwardManager>.Get()._FastForward);
    }

    /// <summary>
    /// Removes the Awake listeners, but only when Get(true) yields the singleton.
    /// </summary>
    protected void OnDestroy()
    {
        if (TPSingleton<SettingsManager>.Get(true))
        {
            TPSingleton<SettingsManager>.Get()._OnInstantDialogueSubtitleSettingChanged.RemoveListener(EnableInstantSubtitleDisplay);
        }

        if (TPSingleton<FastForwardManager>.Get(true))
        {
            TPSingleton<FastForwardManager>.Get()._OnFastForwardChanged.RemoveListener(EnableLightSpeedMode);
        }
    }

    /// <summary>
    /// While the popup is shown, fast-forward may be toggled, keyboard input is off and saving is
    /// blocked; the hide path undoes these. Overlay clicks are routed to OnClickOverlay.
    /// </summary>
    public override void OnPopupDisplay()
    {
        TPSingleton<FastForwardManager>.Get().AllowChange = true;
        TPSingleton<Logic>.Get().KeyboardInputsAllowed = false;
        TPSingleton<SaveManager>.Get().BlockSave();
        base.OnPopupDisplay();
        if (UseOverlay) TPSingleton<TPOverlay>.Get().SetOnClickDelegate(OnClickOverlay);
        _StillOpenDespiteVisuallyClosed = true;
    }

    public override void OnPopupHide()
    {
        // With a dialogue buffered, the base hide runs with UseOverlay off, and the flag is put
        // back right after. The buffered dialogue then starts in OnPopupHidden.
        var previousUseOverlayValue = UseOverlay;
        if (_bufferedDialogueTitle != null)
        {
            UseOverlay = false;
        }
        base.OnPopupHide();
        if (_bufferedDialogueTitle != null)
        {
            UseOverlay = previousUseOverlayValue;
        }
        // Hiding while a conversation is still running, for example through OnCharacterDeath,
        // stops it.
        if (DialogueManager.Instance.IsConversationActive)
        {
            _cancelTweening = true;
            DialogueManager.Instance.StopConversation();
        }
        // Restores the music saved by ChangeMusic unless a battle is waiting. The coroutine runs
        // on SoundManager, so it keeps running after Clean's StopAllCoroutines on this popup.
        if (_MusicPlaylistIdBackup != -1 && !TPSingleton<BattleLauncher>.Get()._BattleWaiting)
        {
            _resetMusicToBackupCoroutine = TPSingleton<SoundManager>.Get().StartCoroutine(ResetMusicToBackupAndCleanAfter());
        }
    }

    /// <summary>
    /// Clean(true) resets all conversation state. The follow-ups (buffered dialogue, end callback,
    /// quest animation, save unblock) run here only while no deaths need finalizing and no battle
    /// is pending; otherwise the end coroutine does them.
    /// </summary>
    public override void OnPopupHidden()
    {
        base.OnPopupHidden();
        Clean(true);
        TPSingleton<Logic>.Get().KeyboardInputsAllowed = true;
        TPSingleton<FastForwardManager>.Get().AllowChange = false;
        if (!TPSingleton<CharactersManager>.Get()._NeedFinalizingDeaths && !TPSingleton<CharactersManager>.Get()._IsFinalizingDeaths && !TPSingleton<BattleLauncher>.Get()._BattlePending)
        {
            var buffered = false;
            if (_bufferedDialogueTitle != null)
            {
                // The buffered dialogue starts only if it has no actor or its actor is still among
                // the characters. Otherwise it is dropped, and the overlay is disabled if this
                // popup enabled it last or nothing has enabled it.
                if (_bufferedDialogueActor == null || TPSingleton<CharactersManager>.Get()._Characters.Contains(_bufferedDialogueActor))
                {
                    StartDialogue(_bufferedDialogueTitle, _bufferedDialogueActor);
                    buffered = true;
                }
                else if (TPSingleton<TPOverlay>.Get(true) != null)
                {
                    var lastBehavior = TPSingleton<TPOverlay>.Get()._LastEnablingBehavior;
                    if (lastBehavior == null || lastBehavior == this)
                    {
                        TPSingleton<TPOverlay>.Get().Enable(false, this, _mainTweener.duration);
                    }
                }
                _bufferedDialogueTitle = null;
                _bufferedDialogueActor = null;
            }
            else if (_callMeOnDialogueEnd != null)
            {
                _callMeOnDialogueEnd();
                _callMeOnDialogueEnd = null;
            }
            // The quest-change animation is skipped when another dialogue follows straight away.
            if (!buffered) TPSingleton<Logic>.Get().DisplayQuestsChangesAnim();

            if (TPSingleton<Logic>.Get()._IsInited)
            {
                TPSingleton<SaveManager>.Get().UnblockSave();
            }
        }
    }

    #endregion

    #region Start / Close Dialogue

    /// <summary>
    /// A call made while the popup is visible is buffered, replacing any earlier one. Otherwise an
    /// unknown title logs an error and returns before any state changes. A known title records the
    /// actor, applies a non-delayed conversation background, may start the music change, and starts
    /// the conversation.
    /// </summary>
    public void StartDialogue(string title, CharacterEntity actor = null)
    {
        if (_Visible)
        {
            _bufferedDialogueTitle = title;
            _bufferedDialogueActor = actor;
            return;
        }

        var conversation = DialogueManager.MasterDatabase.GetConversation(title);
        if (conversation == null)
        {
            TPDebug.LogError(string.Format("Couldn't find a conversation with title '{0}'! Aborting...", title), this);
            return;
        }

        _currentActor = actor;

        // We check here if the conversation has a custom background
        _backgroundConvFilePath = DialogueHelpers.GetBackground(conversation);
        _backgroundDisplayingDelayed = DialogueHelpers.GetBackgroundIsDelayed(conversation);

        // If background shouldn't be delayed and isn't empty, we override the current BG right now
        if (!_backgroundDisplayingDelayed && !string.IsNullOrEmpty(_backgroundConvFilePath))
        {
            _backgroundOverridePath = _backgroundConvFilePath;
            _currentBackgroundHasChanged = true;
        }

        _musicConvFilePath = DialogueHelpers.GetMusic(conversation);
        if (!string.IsNullOrEmpty(_musicConvFilePath))
        {
            // Music changes only when the clip loads and a picker is assigned.
            var clip = Resources.Load<AudioClip>(_musicConvFilePath);
            if (clip != null && _musicPicker != null)
            {
                _changeMusicCoroutine = StartCoroutine(ChangeMusic(clip));
            }
        }
        DialogueManager.StartConversation(title);
        _PlayedDialogues.Add(conversation.id);
        if (CustomDebug.DevConsoleLogs)
        {
            TPSingleton<DevConsoleHolder>.Get().AppendText(string.Format("Dialogue Started: {0} <i>[id: {1}]</i>\n", conversation.Title, conversation.id));
        }
    }

    /// <summary>
    /// Waits for any running restore first, so the backup taken below holds the music that was
    /// playing before any conversation rather than a previous conversation's. It then saves the
    /// playlist index and attenuation and starts the faded playlist change.
    /// </summary>
    private IEnumerator ChangeMusic(AudioClip clip)
    {
        if (_resetMusicToBackupCoroutine != null)
        {
            yield return _resetMusicToBackupCoroutine;
        }
        _musicPicker.MusicClips = new[] { clip };
        _MusicPlaylistIdBackup = TPSingleton<SoundManager>.Get()._CurrentMusicPlaylistIndex;
        _MusicAttenuationBackup = TPSingleton<SoundManager>.Get()._CurrentWantedMusicAttenuation;
        yield return StartCoroutine(TPSingleton<SoundManager>.Get().ChangeMusicSourcePlaylistWithFades(4, 1.0f, 1.0f, 1.0f));
    }

    /// <summary>
    /// Replaces any callback set earlier; it fires at most once, when the popup closes without a
    /// buffered dialogue.
    /// </summary>
    public void SetOnDialogueEndedCallback(Action callback)
    {
        _callMeOnDialogueEnd = callback;
    }

    #endregion

    #region Speaker ID

    public CharacterEntity _CurrentActor
    {
        get
        {
            return _currentActor;
        }
    }

    /// <summary>
    /// Uses the left actor's character whenever left actor info exists, and falls back to the
    /// conversation actor only when it does not.
    /// </summary>
    public CharacterEntity _SkillCheckActor
    {
        get
        {
            return _leftActorInfo != null ? TPSingleton<CharactersManager>.Get().GetCharacter(_leftActorInfo.ActorId, true) : _CurrentActor;
        }
    }

    #endregion

    #region Coroutine helpers

    /// <summary>
    /// Hides and waits only for the base closure, so unlike WaitForClosure below it does not also
    /// wait on deaths or battles.
    /// </summary>
    public IEnumerator OnCharacterDeath()
    {
        if (_extendedDebug.Logs)
        {
            TPDebug.Log("OnCharacterDeath() within Dialogue Popup", this);
        }
        Hide();
        yield return base.WaitForClosure();
    }

    /// <summary>
    /// Closure also waits until character deaths are finalized and no battle is pending.
    /// </summary>
    public override IEnumerator WaitForClosure()
    {
        yield return base.WaitForClosure();
        yield return new WaitWhile(() => TPSingleton<CharactersManager>.Get()._NeedFinalizingDeaths || TPSingleton<CharactersManager>.Get()._IsFinalizingDeaths);
        yield return new WaitWhile(() => TPSingleton<BattleLauncher>.Get()._BattlePending);
    }

    #endregion

    #region Miscs functions

    /// <summary>
    /// Applies or reverts fast-forward: actor containers and appear/hide animators run 10 times
    /// faster and the period and newline delays are divided by 10. Typing speed becomes 15 times
    /// the base, so 30 chars/s becomes 450.
    /// </summary>
    protected void EnableLightSpeedMode(bool enable)
    {
        _isInLightSpeedMode = enable;

        _leftActorContainer.SetSpeed(enable ? __LIGHT_SPEED_MODE_MULT : 1.0f);
        _rightActorContainer.SetSpeed(enable ? __LIGHT_SPEED_MODE_MULT : 1.0f);

        _speakerNameAnim.SetFloatParam(__ANIMATOR_APPEARHIDE_SPEEDMULT_PARAM_ID, enable ? __LIGHT_SPEED_MODE_MULT : 1.0f, true);
        _textContainerAnim.SetFloatParam(__ANIMATOR_APPEARHIDE_SPEEDMULT_PARAM_ID, enable ? __LIGHT_SPEED_MODE_MULT : 1.0f, true);
        _responsesContainerAnim.SetFloatParam(__ANIMATOR_APPEARHIDE_SPEEDMULT_PARAM_ID, enable ? __LIGHT_SPEED_MODE_MULT : 1.0f, true);

        _textLblTypewriter.charsPerSecond = enable ? Mathf.RoundToInt(15.0f * _subtitleCharsPerSecond) : _subtitleCharsPerSecond;
        _textLblTypewriter.delayOnPeriod = enable ? _subtitleDelayOnPeriod / __LIGHT_SPEED_MODE_MULT : _subtitleDelayOnPeriod;
        _textLblTypewriter.delayOnNewLine = enable ? _subtitleDelayOnNewLine / __LIGHT_SPEED_MODE_MULT : _subtitleDelayOnNewLine;

        // Turning it on while a fully typed line is waiting for a click finishes that line at
        // once.
        if (_isInLightSpeedMode && ! _preventInput && ! _isTextBeingDisplayed)
        {
            FinishDisplayingSubtitle();
        }
    }

    /// <summary>
    /// Read only when a background sequence is created, so toggling fast-forward mid-fade does not
    /// change a fade already running.
    /// </summary>
    private float _backgroundTransitionTimeScale
    {
        get
        {
            return _isInLightSpeedMode ? __LIGHT_SPEED_MODE_MULT : 1.0f;
        }
    }

    public void DisplayClickToContinueFeedback(bool display)
    {
        _clickToContinueLbl.gameObject.SetActive(display);
    }

    /// <summary>
    /// Keeps hue and saturation but raises HSV value to at least 160/255, then applies the result
    /// at a fixed 120/255 alpha. Pure black (value 0) becomes a gray with value about 0.63.
    /// </summary>
    public void SetSubtitleBgShineColor(Color color)
    {
        if (_textContainerBgMaterial == null)
        {
            return;
        }
        float h, s, v;
        TPHelpers.RGBToHSV(color, out h, out s, out v);
        v = Mathf.Max(v, 160.0f / 255.0f);
        color = TPHelpers.HSVToRGB(h, s, v);
        color.a = 120.0f / 255.0f;
        _textContainerBgMaterial.SetColor("_ShineColor", color);
    }

    /// <summary>
    /// Instant mode disables the typewriter component, and DisplayCurrentLine then finishes each
    /// line right after setting its text.
    /// </summary>
    private void EnableInstantSubtitleDisplay(bool instant)
    {
        _instantSubtitleDisplay = instant;
        if (_textLblTypewriter != null)
        {
            _textLblTypewriter.enabled = !instant;
        }
    }

    /// <summary>
    /// Resets the per-line UI and state. Clearing _lineDisplayIsFinished re-arms the wait in
    /// DisplayCurrentLine for the next line.
    /// </summary>
    private void PrepareForNewLine()
    {
        _speakerNameOverride = null;
        DisplayClickToContinueFeedback(false);
        _choicesAndBonusBtnsGrid.gameObject.SetActive(false);
        _text = null;
        _skillCheckDisplay.SetState(false);
        _lineDisplayIsFinished = false;
    }

    /// <summary>
    /// Returns the popup to its start state: no actors, background layers empty (current opaque,
    /// next transparent), input locked, and speaker name and text box hidden.
    /// </summary>
    private void Clean(bool unloadUnusedAssets = false)
    {
        _leftActorInfo = null;
        _rightActorInfo = null;
        _currentActor = null;
        _currentSpeakerActorId = null;
        _currentSpeakerHasChanged = true;

        _backgroundSpriteLineCurrent.sprite2D = null;
        _backgroundSpriteLineNext.sprite2D = null;
        _backgroundSpriteLineCurrent.alpha = 1.0f;
        _backgroundSpriteLineNext.alpha = 0.0f;
        _backgroundOverridePath = null;
        _backgroundConvFilePath = null;
        _bgAnimationIsFinish = true;
        _backgroundDisplayingDelayed = false;

        _currentSubtitle = null;
        _autoSelectedResponseId = -1;

        _preventInput = true;
        PrepareForNewLine();
        _speakerNameAnim.SetState(false);
        // _text is null after PrepareForNewLine, so this empties the label.
        _textLbl.text = _text;
        _textContainerAnim.SetState(false);

        // Stops only coroutines started on this popup. The music coroutines run on SoundManager
        // and the end coroutine on Logic, so those continue.
        StopAllCoroutines();

        if (unloadUnusedAssets)
        {
            TPSingleton<Logic>.Get().StartCoroutine(TPSingleton<Logic>.Get().UnloadUnusedAssetsAfterOneFrame());
        }
    }

    /// <summary>
    /// Fades back to the playlist and attenuation saved by ChangeMusic. It then clears the picker,
    /// resets both backups to -1 and drops the handle that ChangeMusic waits on.
    /// </summary>
    private IEnumerator ResetMusicToBackupAndCleanAfter()
    {
        if (_changeMusicCoroutine != null)
        {
            TPSingleton<SoundManager>.Get().StopCoroutine(_changeMusicCoroutine);
        }
        yield return TPSingleton<SoundManager>.Get().StartCoroutine(TPSingleton<SoundManager>.Get().ChangeMusicSourcePlaylistWithFades(_MusicPlaylistIdBackup, 1.0f, 1.0f, _MusicAttenuationBackup));
        CleanMusicData();
        _resetMusicToBackupCoroutine = null;
    }

    /// <summary>
    /// Resetting both backups to -1 makes OnPopupHide skip the music restore.
    /// </summary>
    public void CleanMusicData()
    {
        if (_musicPicker != null)
        {
            _musicPicker.Clear();
        }
        _MusicPlaylistIdBackup = -1;
        _MusicAttenuationBackup = -1.0f;
    }

    #endregion

    #region Display sequence

    /// <summary>
    /// Shows one line and returns only after the player has dismissed it and the line's effects
    /// have run.
    /// </summary>
    private IEnumerator DisplayCurrentLine()
    {
        _textLbl.text = string.Empty;

        if (_currentSpeakerHasChanged)
        {
            _speakerNameAnim.SetState(false);
        }

        // Waits for a fade started by an earlier line. The new fade below is started without
        // waiting for it.
        yield return new WaitUntil(() => _bgAnimationIsFinish);
        StartCoroutine(DisplayBackground());

        if (!_textContainerAnim._IsDisplayed)
            yield return _textContainerAnim.Display(true);

        // The speaker name appears alongside the actors, for the foreground actor only, with left
        // taking priority.
        if (_leftActorInfo != null && _leftActorInfo.IsFg)
            StartCoroutine(DisplaySpeakerName(true, _leftActorInfo.ActorId));
        else if (_rightActorInfo != null && _rightActorInfo.IsFg)
            StartCoroutine(DisplaySpeakerName(false, _rightActorInfo.ActorId));

        yield return DisplayActors();

        // The text is set only after both actor containers have finished their transitions.
        _textLbl.text = _text;

        // In instant mode the line goes straight to FinishDisplayingSubtitle without typing.
        if (!_instantSubtitleDisplay)
        {
            _textLblTypewriter.ResetToBeginning();
        }
        else
        {
            FinishDisplayingSubtitle();
        }

        // Input opens only here. The line ends when FinishCurrentLine sets the flag, either from a
        // click on a fully typed line or from light-speed mode.
        _preventInput = false;
        yield return _waitUntilLineIsFinished;

        // Effects run after the line is dismissed and before the line coroutine lets the
        // conversation continue.
        yield return DisplayActionEffects();
    }

    /// <summary>
    /// Does nothing unless a background change was flagged. Worked case for a 1 s transition: the
    /// next layer fades 0 to 1 from 0 to 0.5 s, and the current layer fades 1 to 0 from 0.5 to 1 s.
    /// The next sprite then becomes the current one at full alpha and is made pixel-perfect.
    /// </summary>
    private IEnumerator DisplayBackground()
    {
        if (!_currentBackgroundHasChanged)
        {
            yield break;
        }

        _bgAnimationIsFinish = false;

        var sequence = DOTween.Sequence();
        _backgroundSpriteLineNext.sprite2D = Resources.Load<Sprite>(_backgroundOverridePath);
        sequence.Insert(0,
            DOTween.To(() => _backgroundSpriteLineNext.alpha,
            (float v) =>
            {
                _backgroundSpriteLineNext.alpha = v;
            },
            1, _backgroundTransitionDuration * 0.5f).SetEase(Ease.Linear));
        sequence.Insert(_backgroundTransitionDuration * 0.5f,
            DOTween.To(() => _backgroundSpriteLineCurrent.alpha,
            (float v) =>
            {
                _backgroundSpriteLineCurrent.alpha = v;
            },
            0, _backgroundTransitionDuration * 0.5f).SetEase(Ease.Linear));
        sequence.timeScale = _backgroundTransitionTimeScale;
        sequence.Play();
        yield return sequence.WaitForCompletion();

        _backgroundSpriteLineCurrent.sprite2D = _backgroundSpriteLineNext.sprite2D;
        _backgroundSpriteLineCurrent.MakePixelPerfect();
        _backgroundSpriteLineNext.sprite2D = null;
        _backgroundSpriteLineNext.alpha = 0;
        _backgroundSpriteLineCurrent.alpha = 1.0f;
        _bgAnimationIsFinish = true;
    }

    /// <summary>
    /// Starts both container transitions together and starts the face animations only once neither
    /// container is still transitioning.
    /// </summary>
    private IEnumerator DisplayActors()
    {
        StartCoroutine(_leftActorContainer.ShowActor(_leftActorInfo));
        StartCoroutine(_rightActorContainer.ShowActor(_rightActorInfo));

        yield return new WaitWhile(() => _isAnyActorContainerTransitionning);

        _leftActorContainer.HandleFaceAnims();
        _rightActorContainer.HandleFaceAnims();
    }

    /// <summary>
    /// A non-empty override wins and keeps the default color; otherwise the matching character's
    /// name and color are used. With no name the label is not shown. The color also tints the
    /// subtitle shine, and the label moves to x = -463 for a left speaker or 463 for a right one.
    /// </summary>
    private IEnumerator DisplaySpeakerName(bool left, string actorId)
    {
        var speakerColor = _speakerNameBgDefaultColor;
        var speakerAsCharacter = TPSingleton<CharactersManager>.Get().GetCharacter(actorId, false);
        string actorName = null;
        if (!string.IsNullOrEmpty(_speakerNameOverride))
        {
            actorName = ParseSpeakerNameOverride();
        }
        else if (speakerAsCharacter != null)
        {
            actorName = speakerAsCharacter._Name;
            speakerColor = speakerAsCharacter._PersonalizedColor;
        }
        if (string.IsNullOrEmpty(actorName))
        {
            yield break;
        }
        _speakerNameBgSprt.color = speakerColor;
        SetSubtitleBgShineColor(speakerColor);
        _speakerNameLbl.text = actorName;
        _speakerNameAnim.transform.localPosition = new Vector3(left ? -463 : 463, _speakerNameAnim.transform.localPosition.y, _speakerNameAnim.transform.localPosition.z);
        yield return _speakerNameAnim.Display(true);
    }

    /// <summary>
    /// Runs the line's effects list, if one exists, on the conversation actor. It clears the
    /// dynamic log first and waits for the log display to finish.
    /// </summary>
    private IEnumerator DisplayActionEffects()
    {
        var effects = DataLookup.GetEffectsList(_effectsListId);
        if (effects == null)
        {
            yield break;
        }

        TPSingleton<EffectsLog>.Get().FlushDynamicLog();
        effects.Execute(new List<CharacterEntity> { _currentActor });
        yield return StartCoroutine(TPSingleton<EffectsLog>.Get().DisplayCurrentDynamicLog(false, -1));
    }

    /// <summary>
    /// Called once a line is fully shown; it does nothing for empty text. Both actors are set to
    /// their static expression. Normal mode then shows the click prompt, while light-speed mode
    /// ends the line immediately.
    /// </summary>
    public void FinishDisplayingSubtitle()
    {
        if (string.IsNullOrEmpty(_text))
        {
            return;
        }

        _leftActorContainer.SetToStaticExpression();
        _rightActorContainer.SetToStaticExpression();

        if (!_isInLightSpeedMode)
        {
            DisplayClickToContinueFeedback(true);
        }
        else
        {
            FinishCurrentLine();
        }
    }

    /// <summary>
    /// Re-locks input until the next line or skill check opens it again.
    /// </summary>
    protected void FinishCurrentLine()
    {
        _lineDisplayIsFinished = true;
        _preventInput = true;
    }

    #endregion

    #region Helpers

    private bool _isAnyActorContainerTransitionning
    {
        get
        {
            return _leftActorContainer._IsTransitionning || _rightActorContainer._IsTransitionning;
        }
    }

    /// <summary>
    /// True only while instant mode is off and the typewriter is actively typing.
    /// </summary>
    private bool _isTextBeingDisplayed
    {
        get
        {
            return !_instantSubtitleDisplay && _textLblTypewriter != null && _textLblTypewriter.isActive;
        }
    }

    public Transform _DlContainer
    {
        get { return _dlContainer; }
    }

    #endregion

    #region Responses & callbacks

    /// <summary>
    /// Resets each button to the origin and gives button i response i. Buttons with no response or
    /// a null response are hidden, so with 4 buttons and 2 responses, buttons 0 and 1 are filled
    /// and 2 and 3 are hidden.
    /// </summary>
    private void PrepareChoices(Response[] responses)
    {
        var skillCheckActor = _SkillCheckActor;
        for (int i = 0; i < _choicesBtns.Count; i++)
        {
            _choicesBtns[i].transform.localPosition = Vector3.zero;

            if (responses.Length <= i || responses[i] == null)
            {
                _choicesBtns[i].gameObject.SetActive(false);
                continue;
            }

            _choicesBtns[i].SetValue(responses[i], _currentSubtitle, skillCheckActor);

            // Dev-console logging flags response ids that have no localization key.
            if (CustomDebug.DevConsoleLogs && CustomDebug.DebugConsoleLogsChoices)
            {
                TPSingleton<DevConsoleHolder>.Get().AppendText(
                    string.Format("    - Response id: {0}{1}\n",
                    DialogueHelpers.GetCompleteId(responses[i], _currentSubtitle),
                    Localization.Exists(DialogueHelpers.GetCompleteId(responses[i], _currentSubtitle)) ? string.Empty : " <color=red>=> KEY NOT FOUND</color>"));
            }
        }
        _choicesAndBonusBtnsGrid.gameObject.SetActive(true);
        CustomDebug.DebugConsoleLogsChoices = !CustomDebug.DebugConsoleLogsChoices;
    }

    /// <summary>
    /// Lays out the grid before the container animates in.
    /// </summary>
    private IEnumerator DisplayReponses()
    {
        _choicesAndBonusBtnsGrid.Reposition();
        yield return _responsesContainerAnim.Display(true);
    }

    public void OnReponseSelected(Response response)
    {
        if (_extendedDebug.Logs)
        {
            TPDebug.Log(string.Format("OnReponseSelected {0}", response.formattedText.text), this);
        }

        StartCoroutine(OnReponseSelectedAsCoroutine(response));
    }

    /// <summary>
    /// An auto-selected response, from a skill check, clears the preselection and skips hiding the
    /// menu. A manual pick first plays the hide animation.
    /// </summary>
    public IEnumerator OnReponseSelectedAsCoroutine(Response response)
    {
        if (_autoSelectedResponseId != -1)
        {
            if (_extendedDebug.Logs)
            {
                TPDebug.Log("Cleaning _autoSelectedResponseId", this);
            }
            _autoSelectedResponseId = -1;
        }
        else
        {
            // If the 'OnReponseSelected' function is called while the responses
            // are already in the process of being removed from the screen,
            // it means we want to go back to the dialogue. Thus, we cancel the
            // call.
            if (!_responsesContainerAnim._IsDisplayed || _responsesContainerAnim._IsTransitionning)
            {
                if (_extendedDebug.Logs)
                {
                    TPDebug.LogError("OnReponseSelectedAsCoroutine cancelled because the responses are not currently displayed", this);
                }
                yield break;
            }
            yield return _responsesContainerAnim.Display(false);
        }
        // The response goes back to the Dialogue System through the IDialogueUI event.
        SelectedResponseHandler(this, new SelectedResponseEventArgs(response));
    }

    /// <summary>
    /// Ignored while input is locked or when the touch id is -2. Otherwise one click does one step,
    /// in priority order: skip a showing skill check (and lock input), else complete the typing,
    /// else finish the line. Each step plays the click sound if one is set.
    /// </summary>
    public void OnClickOverlay()
    {
        if (_preventInput || UICamera.currentTouchID == -2)
        {
            return;
        }

        if (!_skillCheckDisplay._IsHidden || _skillCheckDisplay._IsTransitionning)
        {
            _skillCheckDisplay.SkipDisplaying();
            if (_clickSfx != null)
            {
                _clickSfx.Play();
            }
            _preventInput = true;
        }
        else if (_isTextBeingDisplayed)
        {
            _textLblTypewriter.Finish();
            if (_clickSfx != null)
            {
                _clickSfx.Play();
            }
        }
        else if (!_lineDisplayIsFinished)
        {
            if (_clickSfx != null)
            {
                _clickSfx.Play();
            }
            FinishCurrentLine();
        }
    }

    /// <summary>
    /// Typewriter end hook. It leads to the click prompt or, in light-speed mode, to the end of the
    /// line.
    /// </summary>
    public void OnFinishTypewriter()
    {
        FinishDisplayingSubtitle();
    }

    #endregion

    #region Metadata functions

    /// <summary>
    /// Reads both actors, then takes as speaker the foreground actor (left before right, null if
    /// none). A foreground speaker A on consecutive lines counts as unchanged, so the name is not
    /// hidden again; a switch to a speaker B flags a change.
    /// </summary>
    private void ParseMetadata(Subtitle subtitle)
    {
        ParseActor(subtitle, true);
        ParseActor(subtitle, false);

        // Current actor ID
        string currentActorId;
        if (_leftActorInfo != null && _leftActorInfo.IsFg)
        {
            currentActorId = _leftActorInfo.ActorId;
        }
        else if (_rightActorInfo != null && _rightActorInfo.IsFg)
        {
            currentActorId = _rightActorInfo.ActorId;
        }
        else
        {
            currentActorId = null;
        }
        _currentSpeakerHasChanged = _currentSpeakerActorId != currentActorId;
        _currentSpeakerActorId = currentActorId;

        // Speaker name override
        _speakerNameOverride = Field.LookupValue(subtitle.dialogueEntry.fields, "Override Name");

        ParseEffectList(subtitle);
        ParseBackground(subtitle);
    }

    /// <summary>
    /// Worked case: a delayed conversation background "B" and an entry with no background. The path
    /// falls back to "B", which differs from the null override left by Clean, so the first line
    /// fades "B" in; later entries without a background keep it with no fade.
    /// </summary>
    private void ParseBackground(Subtitle subtitle)
    {
        var path = DialogueHelpers.GetBackground(subtitle);

        // Test if the new sprite is empty. If so, it means we want to go back to the default axontin BG
        if (string.IsNullOrEmpty(path))
        {
            // If there's a background defined at the conversation start, use that instead of empty string
            path = _backgroundConvFilePath;
        }

        // Check if the new BG is different from the one currently used. If not, then there's no need to update it.
        if (path == _backgroundOverridePath)
        {
            _currentBackgroundHasChanged = false;
        }
        else
        {
            _currentBackgroundHasChanged = true;
        }
        _backgroundOverridePath = path;
    }

    /// <summary>
    /// Replaces the "_CurrentActor" id with the conversation actor's name, or logs an error and
    /// leaves it as is when there is none. For foreground actors, a non-empty "Speaker Anim" field
    /// is parsed into SpeakerAnim, and an unparsable value sets it to false. Null info is stored as
    /// an empty side.
    /// </summary>
    private void ParseActor(Subtitle subtitle, bool left)
    {
        var actorInfo = DialogueHelpers.GetActorInfo(subtitle, left);

        // Replaces _CurrentActor by actorId
        if (actorInfo != null)
        {
            if (actorInfo.ActorId == "_CurrentActor")
            {
                if (_currentActor != null)
                {
                    actorInfo.ActorId = _currentActor.name;
                }
                else
                {
                    TPDebug.LogError(string.Format("ParseActor() => Current Actor can't be replaced for {0} actor because _currentActor is null. Shit's about to hit the fan...", left ? "left" : "right"), this);
                }
            }

            // Speaker anim (for foreground actors only because they share a common container that can be animated)
            if (actorInfo.IsFg)
            {
                string speakerAnim = Field.LookupValue(subtitle.dialogueEntry.fields, "Speaker Anim");
                if (!string.IsNullOrEmpty(speakerAnim))
                {
                    bool.TryParse(speakerAnim, out actorInfo.SpeakerAnim);
                }
            }
        }

        if (left)
        {
            _leftActorInfo = actorInfo;
        }
        else
        {
            _rightActorInfo = actorInfo;
        }
    }

    /// <summary>
    /// Order of lookup: an explicit "Override Effects List" field, else "DIALOGUE_&lt;id&gt;" if
    /// such a list exists, else "ENTITY_&lt;id&gt;" whether or not it exists. DisplayActionEffects
    /// skips a list that is not found.
    /// </summary>
    private void ParseEffectList(Subtitle subtitle)
    {
        _effectsListId = Field.LookupValue(subtitle.dialogueEntry.fields, "Override Effects List");

        // If not set in the DLE, search it from Effects List IDs
        if (string.IsNullOrEmpty(_effectsListId))
        {
            _effectsListId = "DIALOGUE_" + DialogueHelpers.GetCompleteId(subtitle);
            if (DataLookup.GetEffectsList(_effectsListId) == null)
            {
                _effectsListId = "ENTITY_" + DialogueHelpers.GetCompleteId(subtitle);
            }
        }
    }

    /// <summary>
    /// Returns ParseText's output when ParseText succeeds on the raw value. Otherwise it looks up a
    /// localization key (unless the loc file is ignored), for example "Guard" becomes
    /// "Dialogue_SpeakerNameOverride_Guard", and falls back to the raw value with an error.
    /// </summary>
    private string ParseSpeakerNameOverride()
    {
        string meat;
        if (DialogueHelpers.ParseText(_speakerNameOverride, out meat))
        {
            return meat;
        }

        meat = string.Format("Dialogue_SpeakerNameOverride_{0}", _speakerNameOverride);
        if (!CustomDebug.IgnoreLocFile && Localization.Exists(meat))
        {
            return Localization.Get(meat);
        }
        else
        {
            TPDebug.LogError(string.Format("SpeakerNameOverride entry not found in loc file! Missing ID is '{0}'", meat), this);
            return _speakerNameOverride;
        }
    }

    #endregion
    #region Dialogue

    /// <summary>
    /// Shows the popup and starts a background fade, which runs only if
    /// _currentBackgroundHasChanged is set, as StartDialogue does for a non-delayed background.
    /// </summary>
    public void OnConversationStart(Transform actor)
    {
        if (_extendedDebug.Logs)
            TPDebug.Log("OnConversationStart", null);
        Display();

        // If the background should be displayed from call (not delayed), we do it here.
        StartCoroutine(DisplayBackground());
    }

    public void OnConversationEnd(Transform actor)
    {
        if (_extendedDebug.Logs)
        {
            TPDebug.Log("OnConversationEnd", this);
        }
        // Runs on Logic, so Clean's StopAllCoroutines, reached through Hide and OnPopupHidden,
        // does not stop it.
        TPSingleton<Logic>.Get().StartCoroutine(OnConversationEndAsCoroutine());
    }

    private IEnumerator OnConversationEndAsCoroutine()
    {
        if (CustomDebug.DevConsoleLogs)
        {
            TPSingleton<DevConsoleHolder>.Get().AppendText("\n");
        }

        // Clears both actors and hides the text box in parallel, hiding the popup only when all
        // three are done.
        StartCoroutine(_leftActorContainer.ShowActor(null));
        StartCoroutine(_rightActorContainer.ShowActor(null));
        StartCoroutine(_textContainerAnim.Display(false));
        yield return new WaitWhile(() => _isAnyActorContainerTransitionning || !_textContainerAnim._IsHidden);

        Hide();

        // Only here, after the fade-out, are deaths finalized and a battle launched. The save
        // unblocking, buffered dialogue or callback and quest animation that OnPopupHidden skipped
        // are done afterwards.
        var deferred = TPSingleton<CharactersManager>.Get()._NeedFinalizingDeaths || TPSingleton<BattleLauncher>.Get()._BattleWaiting;
        if (deferred)
        {
            // Waits only for the base fade-out, because this class's WaitForClosure would wait on
            // the death finalizing that starts only afterwards.
            yield return base.WaitForClosure();
            yield return TPSingleton<CharactersManager>.Get().FinalizeAllCharactersDeath();
            yield return TPSingleton<BattleLauncher>.Get().TryLaunchBattle();
        }
        _StillOpenDespiteVisuallyClosed = false;
        if (deferred)
        {
            TPSingleton<SaveManager>.Get().UnblockSave();
            var buffered = false;
            if (_bufferedDialogueTitle != null)
            {
                if (_bufferedDialogueActor == null || TPSingleton<CharactersManager>.Get()._Characters.Contains(_bufferedDialogueActor))
                {
                    // The buffer is cleared before StartDialogue, so that a call it buffers again
                    // is not wiped afterwards.
                    var title = _bufferedDialogueTitle;
                    var actor = _bufferedDialogueActor;
                    _bufferedDialogueTitle = null;
                    _bufferedDialogueActor = null;
                    StartDialogue(title, actor);
                    buffered = true;
                }
                else
                {
                    _bufferedDialogueTitle = null;
                    _bufferedDialogueActor = null;
                    if (TPSingleton<TPOverlay>.Get(true) != null)
                    {
                        var lastBehavior = TPSingleton<TPOverlay>.Get()._LastEnablingBehavior;
                        if (lastBehavior == null || lastBehavior == this)
                        {
                            TPSingleton<TPOverlay>.Get().Enable(false, this, _mainTweener.duration);
                        }
                    }
                }
            }
            else if (_callMeOnDialogueEnd != null)
            {
                // Cleared before invoking, so the callback can register a new one.
                var callback = _callMeOnDialogueEnd;
                _callMeOnDialogueEnd = null;
                callback();
            }
            if (!buffered) TPSingleton<Logic>.Get().DisplayQuestsChangesAnim();
        }
    }

    public void OnConversationLine(Subtitle subtitle)
    {
        // Ignore rootLine (cf Dialogue System doc)
        if (subtitle.dialogueEntry.id == 0)
            return;

        _currentSubtitle = subtitle;

        StartCoroutine(OnConversationLineAsCoroutine(subtitle));
    }

    /// <summary>
    /// Waits for the popup to finish appearing, then shows a text line or, for an entry with empty
    /// text, runs its skill check if it has one. Afterwards it stops the conversation if deaths
    /// need finalizing, and otherwise lets it continue.
    /// </summary>
    private IEnumerator OnConversationLineAsCoroutine(Subtitle subtitle)
    {
        yield return WaitForDisplayed();

        string textId = DialogueHelpers.GetCompleteId(subtitle);
        if (_extendedDebug.Logs)
        {
            TPDebug.Log(string.Format("Preparing to display Subtitle {0}", textId), null);
        }
        PrepareForNewLine();

        // Test if the conversation field is present and fill it
        if (!CustomDebug.IgnoreLocFile && Localization.Exists(textId))
        {
            _text = Localization.Get(textId);
        }
        else
        {
            _text = subtitle.dialogueEntry.DialogueText;
            if (_extendedDebug.Logs && !CustomDebug.IgnoreLocFile)
            {
                TPDebug.LogError(string.Format("Subtitle entry not found in loc file! Missing ID is '{0}'", textId), this);
            }
        }

        // If the text is not empty, you read a normal conversation
        if (!string.IsNullOrEmpty(_text))
        {
            String test;
            // ParseText's output replaces the text whatever ParseText returns.
            DialogueHelpers.ParseText(_text, out test);
            _text = test;
            if (CustomDebug.DevConsoleLogs)
            {
                TPSingleton<DevConsoleHolder>.Get().AppendText(
                    string.Format("- Conversation line id: {0}{1}\n",
                    textId,
                    Localization.Exists(textId) || CustomDebug.IgnoreLocFile ? string.Empty : " <color=red>=> KEY NOT FOUND</color>"));
            }

            ParseMetadata(subtitle);
            yield return DisplayCurrentLine();
        }
        else
        {
            // DO A SKILCHECK
            DataSkillCheck skillcheck = DialogueHelpers.GetSkillCheck(subtitle.dialogueEntry);
            if (skillcheck != null)
            {
                var actor = _SkillCheckActor;
                if (actor != null)
                {
                    bool skillCheckSuccessful = skillcheck.SkillCheck(actor);

                    // Every attempt counts in the actor's statistics. Success preselects response
                    // 1 and failure response 0 for the next response menu.
                    actor._SavedData.Statistics.SkillCheckCount++;
                    if (skillCheckSuccessful)
                    {
                        actor._SavedData.Statistics.SkillCheckSucceededCount++;
                    }
                    _autoSelectedResponseId = skillCheckSuccessful ? 1 : 0;

                    if (actor != null)
                    {
                        _skillCheckDisplay.Setup(actor, skillcheck, skillCheckSuccessful);
                    }

                    // Input opens so a click can skip the skill-check display. The 1.2 s pause
                    // shrinks with the speed multiplier, so a multiplier of 2 gives 0.6 s.
                    _preventInput = false;
                    yield return _skillCheckDisplay.Display(true);
                    yield return new WaitForSeconds(1.2f / TPSingleton<SettingsManager>.Get()._DLE_SpeedMult);
                }
                else
                {
                    // With no actor, nothing is shown and the check counts as failed (response 0).
                    TPDebug.LogError("Trying to display a skillcheck, but there is no actor to get skills from! Skipping it, and acting as if it was FAILED.", this);
                    _autoSelectedResponseId = 0;
                }
            }
        }

        // Pending deaths stop the conversation instead of continuing it.
        if (TPSingleton<CharactersManager>.Get()._NeedFinalizingDeaths)
        {
            DialogueManager.Instance.StopConversation();
        }
        else
        {
            DialogueManager.Instance.SendMessage("OnConversationContinue", this);
        }
    }

    public void OnConversationResponseMenu(Response[] responses)
    {
        if (_extendedDebug.Logs)
        {
            TPDebug.Log("OnConversationResponseMenu " + responses.Length, null);
        }

        // A preselection within range picks that response without showing buttons. A passed check
        // (1) with two responses selects responses[1]; with only one response, the menu is shown
        // instead.
        if (_autoSelectedResponseId != -1 && _autoSelectedResponseId < responses.Length)
        {
            OnReponseSelected(responses[_autoSelectedResponseId]);
            return;
        }

        StartCoroutine(OnConversationResponseMenuAsCoroutine(responses));
    }

    private IEnumerator OnConversationResponseMenuAsCoroutine(Response[] responses)
    {
        DisplayClickToContinueFeedback(false);
        PrepareChoices(responses);
        yield return DisplayReponses();
    }

    #endregion
}

/*
 * Binds the options popup's sliders, toggles and labels to SettingsManager, DisplayManager and
 * Localization. When the popup is shown, UpdateContent copies the stored settings into the
 * controls. It then refreshes every value label and shows or hides buttons depending on whether a
 * Logic or MenuLogic instance exists. Each change or button handler writes its control's value
 * back to its manager and redraws the matching label. Every handler returns early while
 * _dontUpdateAnything is set. Awake clears that flag at once when no Logic exists, or else when
 * Logic raises _OnGameReady.
 */
using UnityEngine;
using System;

[CustomStringConverter(typeof(StringToOptionsPopupConverter))]
public class OptionsPopup : FadingPopup
{
    //*******************************************************************
    #region Variables
    //*******************************************************************

    [Header("SUBCLASS: OptionsPopup", order = -1)]
    [Header("General")]
    [SerializeField] protected UIToggle _defaultTab = null;
    [SerializeField] protected UIButton _resumeBtn = null;
    [SerializeField] protected UIButton _quitBtn = null;
    [SerializeField] protected UIButton _saveAndQuitBtn = null;
    [SerializeField] protected UIButton _validateBtn = null;

    [Header("Sound")]
    [SerializeField] protected UISlider _masterSlider = null;
    [SerializeField] protected UILabel _masterValLbl = null;
    [SerializeField] protected UISlider _musicSlider = null;
    [SerializeField] protected UILabel _musicValLbl = null;
    [SerializeField] protected UISlider _ambientSlider = null;
    [SerializeField] protected UILabel _ambientValLbl = null;
    [SerializeField] protected UISlider _uiSlider = null;
    [SerializeField] protected UILabel _uiValLbl = null;

    [Header("Display")]
    [SerializeField] protected UILabel _displayModeLbl = null;
    [SerializeField] protected UILabel _resolutionsLbl = null;
    [SerializeField] protected UIButton _resolutionsLeftBtn = null;
    [SerializeField] protected UIButton _resolutionsRightBtn = null;
    [SerializeField] protected UILabel _languageLbl = null;

    [Header("Gameplay")]
    [SerializeField] protected UISlider _dleSpeedSlider = null;
    [SerializeField] protected UIToggle _dleSkipAnimsToggle = null;
    [SerializeField] protected UILabel _dleSpeedValLbl = null;
    [SerializeField] protected UISlider _camScrollSpeedSlider = null;
    [SerializeField] protected UILabel _camScrollSpeedValLbl = null;
    [SerializeField] protected UISlider _camSequenceSpeedSlider = null;
    [SerializeField] protected UILabel _camSequenceSpeedValLbl = null;
    [SerializeField] protected UISlider _battleFeedbacksSpeedSlider = null;
    [SerializeField] protected UILabel _battleFeedbacksSpeedValLbl = null;
    [SerializeField] protected UIToggle _camParallaxToggle = null;
    [SerializeField] protected UIToggle _battleCamHandheldToggle = null;
    [SerializeField] protected UIToggle _battleStickyCharInfoToggle = null;
    [SerializeField] protected UIToggle _instantDialogueSubtitleToggle = null;
    public OptionsPopupDebug CustomDebug;

    /// <summary>
    /// While true, every change and button handler returns without touching settings, display or
    /// language. It starts true so nothing is written before Awake decides when the popup may act.
    /// </summary>
    private bool _dontUpdateAnything = true;

    #endregion

    //*******************************************************************
    #region Functions
    //*******************************************************************

    protected override void Awake()
    {
        base.Awake();

        // Get(true) may return null, and that null result picks the branch below.
        if (Logic.Get(true) != null)
        {
            // With a Logic instance present, handlers stay inert until the game-ready event fires.
            // The lambda then clears the flag for the rest of this popup's life.
            Logic.Get()._OnGameReady.AddListener(() => _dontUpdateAnything = false);
        }
        else
        {
            // With no Logic instance, nothing waits on a ready event, so the handlers work
            // immediately.
            _dontUpdateAnything = false;
        }
    }

    public override void OnPopupDisplay()
    {
        base.OnPopupDisplay();

        // Runs before the default tab is selected, so the controls already hold stored values when
        // the tab's content becomes visible.
        UpdateContent();

        if (_defaultTab != null)
        {
            // Resets the selection to the default tab on every opening, whatever tab was active
            // when the popup last closed.
            _defaultTab.value = true;
        }
    }

    void InitSliders()
    {
        if (_masterSlider != null) { _masterSlider.value = SettingsManager.Get().MasterVolume; }
        if (_musicSlider != null) { _musicSlider.value = SettingsManager.Get().MusicVolume; }
        if (_ambientSlider != null) { _ambientSlider.value = SettingsManager.Get().AmbientVolume; }
        if (_uiSlider != null) { _uiSlider.value = SettingsManager.Get().UiVolume; }

        // The gameplay sliders hold the settings' lerp factors. Their labels instead show the
        // multipliers SettingsManager exposes, such as _DLE_SpeedMult, so slider position and
        // label text are different quantities.
        if (_dleSpeedSlider != null) { _dleSpeedSlider.value = SettingsManager.Get().DLE_SpeedLerpFactor; }
        if (_battleFeedbacksSpeedSlider != null) { _battleFeedbacksSpeedSlider.value = SettingsManager.Get()._BattleFeedbacksSpeedLerpFactor; }
        if (_camScrollSpeedSlider != null) { _camScrollSpeedSlider.value = SettingsManager.Get().ScrollSpeedLerpFactor; }
        if (_camSequenceSpeedSlider != null) { _camSequenceSpeedSlider.value = SettingsManager.Get().SequenceSpeedLerpFactor; }
    }

    void InitToggles()
    {
        if (_camParallaxToggle != null) { _camParallaxToggle.value = SettingsManager.Get()._CamParallax; }
        if (_battleCamHandheldToggle != null) { _battleCamHandheldToggle.value = SettingsManager.Get()._BattleCamHandheld; }
        if (_battleStickyCharInfoToggle != null) { _battleStickyCharInfoToggle.value = SettingsManager.Get()._BattleStickyCharInfo; }
        if (_instantDialogueSubtitleToggle != null) { _instantDialogueSubtitleToggle.value = SettingsManager.Get().InstantDialogueSubtitle; }

        if (_dleSkipAnimsToggle != null) { _dleSkipAnimsToggle.value = SettingsManager.Get().DLE_SkipAnims; }
    }

    /// <summary>
    /// OnLocalize passes false, which leaves the controls untouched and only redraws text. The
    /// default true also resets controls from settings.
    /// </summary>
    void UpdateContent(bool initControls = true)
    {
        if (initControls)
        {
            InitSliders();
            InitToggles();
        }

        // The value labels as well: a slider set to the value it holds runs no change callback.
        UpdateMasterVolumeDisplay();
        UpdateMusicVolumeDisplay();
        UpdateAmbientVolumeDisplay();
        UpdateUiVolumeDisplay();
        UpdateDleSpeedDisplay();
        UpdateBattleFeedbacksSpeedDisplay();
        UpdateCamScrollSpeedDisplay();
        UpdateCamSequenceSpeedDisplay();
        UpdateDisplayModeDisplay();
        UpdateResolutionDisplay();
        UpdateLanguageDisplay();
        UpdateSceneDependantStuff();
    }

    void UpdateSceneDependantStuff()
    {
        // Quit, save-and-quit and resume appear only when a Logic instance exists. Validate
        // appears only when a MenuLogic instance exists.
        if (_quitBtn != null) { _quitBtn.gameObject.SetActive(Logic.Get(true) != null); }
        if (_saveAndQuitBtn != null) { _saveAndQuitBtn.gameObject.SetActive(Logic.Get(true) != null); }
        if (_resumeBtn != null) { _resumeBtn.gameObject.SetActive(Logic.Get(true) != null); }
        if (_validateBtn != null) { _validateBtn.gameObject.SetActive(MenuLogic.Get(true) != null); }
    }

    void UpdateDisplayModeDisplay()
    {
        if (_displayModeLbl == null) { return; }
        // The localization key is "DisplayMode_" followed by DisplayMode's string form, so each
        // mode needs its own key in the localization data.
        _displayModeLbl.text = Localization.Get("DisplayMode_" + DisplayManager.Get().DisplayMode);
    }

    void UpdateResolutionDisplay()
    {
        if (_resolutionsLbl == null) { return; }
        // Width 1920 and height 1080 read from _ChosenResolution give the text "1920x1080".
        _resolutionsLbl.text = string.Format("{0}x{1}", DisplayManager.Get()._ChosenResolution.width, DisplayManager.Get()._ChosenResolution.height);
    }

    void UpdateLanguageDisplay()
    {
        if (_languageLbl == null) { return; }
        // Shows the raw language name held by Localization, without translating it.
        _languageLbl.text = Localization.language;
    }

    public void OnDisplayModeLeftBtnClicked()
    {
        if (_dontUpdateAnything == true) { return; }
        // DisplayManager owns the stepping. The label is then re-read from it rather than tracked
        // here.
        DisplayManager.Get().PreviousDisplayMode();
        UpdateDisplayModeDisplay();
    }

    public void OnDisplayModeRightBtnClicked()
    {
        if (_dontUpdateAnything == true) { return; }
        DisplayManager.Get().NextDisplayMode();
        UpdateDisplayModeDisplay();
    }

    public void OnResolutionLeftBtnClicked()
    {
        if (_dontUpdateAnything == true) { return; }
        // The label shows DisplayManager's _ChosenResolution after the step, whatever the manager
        // chose.
        DisplayManager.Get().PreviousResolution();
        UpdateResolutionDisplay();
    }

    public void OnResolutionRightBtnClicked()
    {
        if (_dontUpdateAnything == true) { return; }
        DisplayManager.Get().NextResolution();
        UpdateResolutionDisplay();
    }

    public void OnLanguageLeftBtnClicked()
    {
        if (_dontUpdateAnything == true) { return; }
        // With no known languages there is nothing to cycle, and indexing below would fail.
        if (Localization.knownLanguages == null || Localization.knownLanguages.Length == 0) { return; }

        // FindIndex returns -1 when the current language is not in the list.
        int index = Array.FindIndex(Localization.knownLanguages, (string lang) =>
        {
            return lang == Localization.language;
        });

        // Wraps to the last entry. With three languages, index 0 becomes -1 and then 2. An unknown
        // current language gives -2 and also lands on the last entry.
        if (--index < 0) { index = Localization.knownLanguages.Length - 1; }

        // The language label is not set here. It is refreshed when OnLocalize runs
        // UpdateContent(false).
        Localization.language = Localization.knownLanguages[index];
    }

    public void OnLanguageRightBtnClicked()
    {
        if (_dontUpdateAnything == true) { return; }
        if (Localization.knownLanguages == null || Localization.knownLanguages.Length == 0) { return; }

        int index = Array.FindIndex(Localization.knownLanguages, (string lang) =>
        {
            return lang == Localization.language;
        });

        // Wraps to the first entry. With three languages, index 2 becomes 3 and then 0. An unknown
        // current language gives -1, which becomes 0, the first entry.
        if (++index >= Localization.knownLanguages.Length) { index = 0; }

        Localization.language = Localization.knownLanguages[index];
    }

    void UpdateMasterVolumeDisplay()
    {
        if (_masterValLbl == null) { return; }
        // Shows the stored volume scaled by 100 and rounded, so 0.756 displays as "76".
        _masterValLbl.text = (Mathf.RoundToInt(SettingsManager.Get().MasterVolume * 100)).ToString();
    }

    void UpdateMusicVolumeDisplay()
    {
        if (_musicValLbl == null) { return; }
        _musicValLbl.text = (Mathf.RoundToInt(SettingsManager.Get().MusicVolume * 100)).ToString();
    }

    void UpdateAmbientVolumeDisplay()
    {
        if (_ambientValLbl == null) { return; }
        _ambientValLbl.text = (Mathf.RoundToInt(SettingsManager.Get().AmbientVolume * 100)).ToString();
    }

    void UpdateUiVolumeDisplay()
    {
        if (_uiValLbl == null) { return; }
        _uiValLbl.text = (Mathf.RoundToInt(SettingsManager.Get().UiVolume * 100)).ToString();
    }

    public void OnMasterVolumeChanged()
    {
        if (_dontUpdateAnything == true || _masterSlider == null) { return; }
        // The label is redrawn from SettingsManager, not from the slider, so it shows whatever
        // value the manager kept.
        SettingsManager.Get().MasterVolume = _masterSlider.value;
        UpdateMasterVolumeDisplay();
    }

    public void OnMusicVolumeChanged()
    {
        if (_dontUpdateAnything == true || _musicSlider == null) { return; }
        SettingsManager.Get().MusicVolume = _musicSlider.value;
        UpdateMusicVolumeDisplay();
    }

    public void OnAmbientVolumeChanged()
    {
        if (_dontUpdateAnything == true || _ambientSlider == null) { return; }
        SettingsManager.Get().AmbientVolume = _ambientSlider.value;
        UpdateAmbientVolumeDisplay();
    }

    public void OnUiVolumeChanged()
    {
        if (_dontUpdateAnything == true || _uiSlider == null) { return; }
        SettingsManager.Get().UiVolume = _uiSlider.value;
        UpdateUiVolumeDisplay();
    }

    void UpdateDleSpeedDisplay()
    {
        if (_dleSpeedValLbl == null) { return; }
        // The "0.##" format drops trailing zeros and keeps up to two decimals: 1.5 shows "x1.5", 2
        // shows "x2", and 1.256 shows "x1.26".
        _dleSpeedValLbl.text = string.Format("x{0:0.##}", SettingsManager.Get()._DLE_SpeedMult);
    }

    public void OnDleSpeedChanged()
    {
        if (_dontUpdateAnything == true || _dleSpeedSlider == null) { return; }
        // Stores the slider's lerp factor. The label then reads back the multiplier
        // SettingsManager derives from it.
        SettingsManager.Get().DLE_SpeedLerpFactor = _dleSpeedSlider.value;
        UpdateDleSpeedDisplay();
    }

    public void OnDleSkipAnimsChanged()
    {
        if (_dontUpdateAnything == true || _dleSkipAnimsToggle == null) { return; }
        // Toggle handlers only store the value, because no toggle has a value label to refresh.
        SettingsManager.Get().DLE_SkipAnims = _dleSkipAnimsToggle.value;
    }

    void UpdateBattleFeedbacksSpeedDisplay()
    {
        if (_battleFeedbacksSpeedValLbl == null) { return; }
        _battleFeedbacksSpeedValLbl.text = string.Format("x{0:0.##}", SettingsManager.Get()._BattleFeedbacksSpeedMult);
    }

    public void OnBattleFeedbacksSpeedChanged()
    {
        if (_dontUpdateAnything == true || _battleFeedbacksSpeedSlider == null) { return; }
        SettingsManager.Get()._BattleFeedbacksSpeedLerpFactor = _battleFeedbacksSpeedSlider.value;
        UpdateBattleFeedbacksSpeedDisplay();
    }

    void UpdateCamScrollSpeedDisplay()
    {
        if (_camScrollSpeedValLbl == null) { return; }
        _camScrollSpeedValLbl.text = string.Format("x{0:0.##}", SettingsManager.Get()._ScrollSpeedMult);
    }

    public void OnCamScrollSpeedChanged()
    {
        if (_dontUpdateAnything == true || _camScrollSpeedSlider == null) { return; }
        SettingsManager.Get().ScrollSpeedLerpFactor = _camScrollSpeedSlider.value;
        UpdateCamScrollSpeedDisplay();
    }

    void UpdateCamSequenceSpeedDisplay()
    {
        if (_camSequenceSpeedValLbl == null) { return; }
        _camSequenceSpeedValLbl.text = string.Format("x{0:0.##}", SettingsManager.Get()._SequenceSpeedMult);
    }

    public void OnCamSequenceSpeedChanged()
    {
        if (_dontUpdateAnything == true || _camSequenceSpeedSlider == null) { return; }
        SettingsManager.Get().SequenceSpeedLerpFactor = _camSequenceSpeedSlider.value;
        UpdateCamSequenceSpeedDisplay();
    }

    public void OnCamParallaxChanged()
    {
        if (_dontUpdateAnything == true || _camParallaxToggle == null) { return; }
        SettingsManager.Get()._CamParallax = _camParallaxToggle.value;
    }

    public void OnBattleCamHandheldChanged()
    {
        if (_dontUpdateAnything == true || _battleCamHandheldToggle == null) { return; }
        SettingsManager.Get()._BattleCamHandheld = _battleCamHandheldToggle.value;
    }

    public void OnBattleStickyCharInfoChanged()
    {
        if (_dontUpdateAnything == true || _battleStickyCharInfoToggle == null) { return; }
        SettingsManager.Get()._BattleStickyCharInfo = _battleStickyCharInfoToggle.value;
    }

    public void OnInstantDialogueSubtitleChanged()
    {
        if (_dontUpdateAnything == true || _instantDialogueSubtitleToggle == null) { return; }
        SettingsManager.Get().InstantDialogueSubtitle = _instantDialogueSubtitleToggle.value;
    }

    void OnLocalize()
    {
        // Passing false keeps controls where the player left them and re-renders every label and
        // localized text in the current language.
        UpdateContent(false);
    }

    //*************************************************
    #region Debug

    [System.Serializable]	
	public class OptionsPopupDebug
	{
	}
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    /// <summary>
    /// Console command that steps the language back and returns the resulting name. The name comes
    /// back unchanged when handlers are inert or no languages are known.
    /// </summary>
    [DevConsoleCommand(Name = "PrevLanguage", Options = DevConsoleCommandOptions.ForceStatic)]
    public string DBG_PreviousLanguage()
    {
        OnLanguageLeftBtnClicked();
        return Localization.language;
    }

    /// <summary>
    /// Console counterpart of the right language button. It returns the language in effect after
    /// the step.
    /// </summary>
    [DevConsoleCommand(Name = "NextLanguage", Options = DevConsoleCommandOptions.ForceStatic)]
    public string DBG_NextLanguage()
    {
        OnLanguageRightBtnClicked();
        return Localization.language;
    }

    #endregion
    //*************************************************

    #endregion
}

public class StringToOptionsPopupConverter : StringConverter
{
    public override bool TryConvert(string value, out object result)
    {
        // The input string is ignored. Any string resolves to the popup held by Logic's PopupsRef,
        // and conversion succeeds only when that reference is non-null.
        result = Logic.Get().PopupsRef.OptionsPopup;
        return result != null;
    }
}

/*
 * Drives the main menu. Awake resets the selection state, starts a constant camera shake, and
 * shows the buy-game panel only in demo builds that have store info. It also collects every
 * FadingPopup in the scene and, when the Steam checker is active but Steam failed to initialise,
 * shows a fatal popup that quits. Start fades in from white and only then allows keyboard input.
 * Pages and popups open through coroutines that other menu code awaits. The selected profile, the
 * selected save file and a player profile mirrored into DifficultyManager are shared state, which
 * StartGame writes to PlayerPrefs before fading out to the LoadingScreen scene.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using System;
using System.Collections;
using System.Collections.Generic;
using CydaRex;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

/// <summary>
/// The Menu GameLogic
/// </summary>
[CustomStringConverter(typeof(StringToTPSingletonConverter<MenuLogic>))]
public class MenuLogic : TPSingleton<MenuLogic>
{
    #region Refs
    /// <summary>
    /// Update reads _mainPanelAnim's hidden state to decide whether a key press or click should
    /// dismiss the title screen.
    /// </summary>
    [Header("Title Screen")]
    [SerializeField] private TPAnimatedDisplay _mainPanelAnim = null;
    /// <summary>
    /// Optional sound that GoToMainPanel plays once when the title screen is dismissed.
    /// </summary>
    [SerializeField] protected UIPlaySound _goToMainPageSfx = null;

    /// <summary>
    /// Any page may be left unassigned; its GoTo coroutine then ends at once without showing
    /// anything.
    /// </summary>
    [Header("Pages")]
    [SerializeField] private MainMenuMainPage _mainPage = null;
    [SerializeField] private MainMenuProfilesPage _profilesPage = null;
    [SerializeField] private MainMenuGameModePage _gameModePage = null;
    [SerializeField] private MainMenuDifficultyPage _difficultyPage = null;
    [SerializeField] private MainMenuSaveFilesPage _saveFilesPage = null;

    /// <summary>
    /// For popups that take callbacks, the listeners are added each time the matching GoTo method
    /// runs.
    /// </summary>
    [Header("Popups")]
    [SerializeField] private OptionsPopup _optionsPopup = null;
    [SerializeField] private OverwriteProfilePopup _overwriteProfilePopup = null;
    [SerializeField] private NameYourProfilePopup _nameYourProfilePopup = null;
    [SerializeField] private DeleteSubsequentSavesPopup _deleteSubsequentSavesPopup = null;
    [SerializeField] private QuitPopup _quitPopup = null;
    /// <summary>
    /// Used only by the Steam check in Awake, with an action that quits the application when the
    /// popup is hidden.
    /// </summary>
    [SerializeField] private DeadIn.FatalErrorPopup _fatalErrorPopup = null;
    [SerializeField] private RngOptionsPopup _rngOptionsPopup = null;
    [SerializeField] private DifficultyPopup _difficultyPopup = null;

    [Header("Refs")]
    [SerializeField] private DifficultyManager _difficultyManager = new DifficultyManager();

    [Header("Demo/DLC")]
    [SerializeField] protected GameObject _buyGameHolder = null;

    [Header("Cam Shake")]
    [SerializeField] protected ProCamera2DShake _camShake = null;
    [SerializeField] protected ConstantShakePreset _handheldShakePreset = null;
    #endregion

    #region Save datas
    #region Playre options
    /// <summary>
    /// In-memory profile that the menu properties edit. LoadPlayerProfile replaces the whole
    /// object, and only SavePlayerProfile writes it out.
    /// </summary>
    private SavedData_PlayerProfile _playerProfile = new SavedData_PlayerProfile();

    /// <summary>
    /// Written through SelectedProfile and SelectedSaveFile so that the change events fire.
    /// </summary>
    int _selectedProfile;
    int _selectedSaveFile;

    /// <summary>
    /// Session-only flags that are not stored in the profile; Awake resets both to false.
    /// </summary>
    bool _skipTuto;
    bool _skipIntro;
    #endregion

    #region Defaults
    /// <summary>
    /// -1 means no profile is selected. GoToProfilesPage falls back to it when the remembered index
    /// has no saved profile.
    /// </summary>
    public const int __PROFILE_DEFAULT = -1;
    /// <summary>
    /// -2 marks a new game rather than a checkpoint. Only in that case does StartGame save the
    /// profile or pick the Intro scene.
    /// </summary>
    public const int __SAVEFILE_DEFAULT = -2;
    public const int __DIFFICULTY_DEFAULT = 1;
    public const bool __IRONMAN_DEFAULT = false;
    public const bool __SKIPTUTO_DEFAULT = false;
    public const bool __SKIPINTRO_DEFAULT = false;
    public const bool __RNGBOOLMODE_DEFAULT = false;
    public const bool __RNGVALUEMODE_DEFAULT = false;
    public const E_GameMode __GAMEMODE_DEFAULT = E_GameMode.Story;
    public const bool __DEFAULTGENERATION_DEFAULT = true;

    /// <summary>
    /// The default is true, but the EnableDog setter stores 1 only when the dog DLC is owned.
    /// </summary>
    public const bool __ENABLEDOG_DEFAULT = true;
    #endregion

    /// <summary>
    /// Keyed by profile index. Start creates an empty dictionary if nothing has assigned one by
    /// then.
    /// </summary>
    public Dictionary<int, SavedData_PlayerProfile> ProfilesSavedData { set; get; }
    #endregion

    #region Others
    /// <summary>
    /// Non-null only in a demo build whose BuildSettings returned store infos; OnBuyGameBtnClicked
    /// opens its Link.
    /// </summary>
    protected StoreInfos _storeInfos = null;
    /// <summary>
    /// Raw flag. KeyboardInputsAllowed also requires that no registered popup is visible.
    /// </summary>
    protected bool _keyboardInputsAllowed = false;
    /// <summary>
    /// Filled by RegisterPopups during Awake, so it holds only the popups that exist at that
    /// moment.
    /// </summary>
    protected List<FadingPopup> _popups = null;
    #endregion

    #region Unity methods
    protected override void Awake() {
        base.Awake();

        // Toggling debug mode shows or hides the debug panel and recolours the version label.
        TPDebug._OnDebugModeEnabled.AddListener(OnDebugModeEnabled);

        // Going through the setters raises the profile and save-file change events with the
        // initial values.
        SelectedProfile = __PROFILE_DEFAULT;
        SelectedSaveFile = __SAVEFILE_DEFAULT;
        SkipTuto = false;
        SkipIntro = false;
        EnableDog = true;

        if (_camShake != null && _handheldShakePreset != null) {
            _camShake.ConstantShake(_handheldShakePreset);
        }

        _buyGameHolder.SetActive(false);
        if (TPSingleton<BuildSettings>.Exist() && TPSingleton<BuildSettings>.Get()._Demo) {
            _storeInfos = TPSingleton<BuildSettings>.Get().GetStoreInfos();
            if (_storeInfos != null) {
                _buyGameHolder.SetActive(true);
            }
        }

        RegisterPopups();
        // The RNG options popup can request a save, which is routed to SavePlayerProfile.
        _rngOptionsPopup.PlayerProfileSaveRequested += RngOptionsPopup_PlayerProfileSaveRequested;

        // Steam Check
        if (TPSingleton<SteamChecker>.Exist() && TPSingleton<SteamChecker>.Get().gameObject.activeSelf) {
            // Checked only when a SteamChecker singleton exists and its object is active. The
            // message embeds Application.dataPath so the log path shown matches this install.
            if (!SteamManager.Initialized) {
                _fatalErrorPopup.Display(String.Format(@"Fatal error

SteamAPI_Init() failed. [b]Try restarting Steam[/b].
If the problem still occurs, send the log file you can find at
[b]{0}/output_log.txt[/b] to the developers.",
                    Application.dataPath), DeadIn.FatalErrorPopup.E_ActionOnHide.Quit);
            }
        }
    }

    protected void Start() {
        // Keeps any dictionary that was assigned before Start.
        if (ProfilesSavedData == null) {
            ProfilesSavedData = new Dictionary<int, SavedData_PlayerProfile>();
        }

        // Fades in from white over one second with no delay. ScreenFade blocks keyboard input
        // until OnScreenFadeInFinish enables it again and releases the overlay.
        ScreenFade(Color.white, true, 1f, 0f, OnScreenFadeInFinish);
    }

    protected override void Update() {
        base.Update();

        // Debug inputs
        if (!TPSingleton<BuildSettings>.Exist() && Input.GetKeyDown(KeyCode.Pause)) {
            // The Pause key toggles debug inputs only when no BuildSettings singleton exists.
            TPDebug.ToggleAllInputs();
        }

        // Steam Check
        if (TPSingleton<SteamChecker>.Exist() && TPSingleton<SteamChecker>.Get().gameObject.activeSelf && !SteamManager.Initialized) {
            // When Steam failed to initialise, Update stops here, so the title screen cannot be
            // dismissed behind the fatal popup.
            return;
        }

        // On every frame where the title panel reports hidden, any key or a left click runs
        // GoToMainPanel.
        if (_mainPanelAnim != null && _mainPanelAnim._IsHidden) {
            if (Input.anyKeyDown || Input.GetMouseButtonDown(0)) {
                GoToMainPanel();
            }
        }
    }
    #endregion

    #region Setters/Getters
    /// <summary>
    /// The setter raises _OnSelectedProfileChanged on every assignment, even when the value is
    /// unchanged.
    /// </summary>
    public int SelectedProfile {
        get { return _selectedProfile; }
        set {
            _selectedProfile = value;
            _OnSelectedProfileChanged.Invoke(_selectedProfile);
        }
    }
    private IntEvent _onSelectedProfileChanged = null;
    /// <summary>
    /// Created on first access, so code that subscribes or invokes before any other setup never
    /// sees null.
    /// </summary>
    public IntEvent _OnSelectedProfileChanged {
        get {
            if (_onSelectedProfileChanged == null) {
                _onSelectedProfileChanged = new IntEvent();
            }
            return _onSelectedProfileChanged;
        }
    }

    public int SelectedSaveFile {
        get { return _selectedSaveFile; }
        set {
            _selectedSaveFile = value;
            _OnSelectedSaveFileChanged.Invoke(_selectedSaveFile);
        }
    }
    /// <summary>
    /// Same lazy creation as the profile event, raised on every SelectedSaveFile assignment.
    /// </summary>
    private IntEvent _onSelectedSaveFileChanged = null;
    public IntEvent _OnSelectedSaveFileChanged {
        get {
            if (_onSelectedSaveFileChanged == null) {
                _onSelectedSaveFileChanged = new IntEvent();
            }
            return _onSelectedSaveFileChanged;
        }
    }

    /// <summary>
    /// Has no backing field; the value lives in DifficultyManager.
    /// </summary>
    public int SelectedDifficulty {
        get { return _DifficultyManager.Difficulty; }
        set { _DifficultyManager.Difficulty = value; }
    }

    public bool IronMan {
        get { return _playerProfile.IronMan; }
        set { _playerProfile.IronMan = value; }
    }

    /// <summary>
    /// Raised when <see cref="GameMode"/> value changed.
    /// </summary>
    public event Action<E_GameMode> GameModeChanged = null;
    /// <summary>
    /// Gamemode of current game.
    /// </summary>
    public E_GameMode GameMode {
        // Without the endless-mode DLC this returns Story whatever the profile has stored.
        get {
            if (DlcManager.HasDlc("DLC_02_EndlessMode"))
                return _playerProfile.GameMode;
            else
                return E_GameMode.Story;
        }
        set {
            // Without the DLC, any value is coerced to Story and compared with a getter that also
            // returns Story, so nothing is written or raised. With the DLC, setting Endless over a
            // stored Story writes the profile and raises GameModeChanged with Endless.
            value = DlcManager.HasDlc("DLC_02_EndlessMode") ? value : E_GameMode.Story;
            if (GameMode != value) {
                _playerProfile.GameMode = value;
                if (GameModeChanged != null) GameModeChanged.Invoke(GameMode);
            }
        }
    }

    public bool SkipTuto {
        get { return _skipTuto; }
        set { _skipTuto = value; }
    }

    public bool SkipIntro {
        get { return _skipIntro; }
        set { _skipIntro = value; }
    }

    public bool EnableDog {
        // Stored in PlayerPrefs rather than the profile. A missing key reads as 0, so the getter
        // returns false. Both the stored 1 and DLC ownership are required.
        get { return PlayerPrefs.GetInt("EnableDog") == 1 && DlcManager.HasDlc("DLC_01_Dog"); }
        set { PlayerPrefs.SetInt("EnableDog", value && DlcManager.HasDlc("DLC_01_Dog") ? 1 : 0); }
    }

    public bool DefaultGeneration {
        get { return _playerProfile.DefaultGeneration; }
        set { _playerProfile.DefaultGeneration = value; }
    }

    public string ProfileDesiredName {
        get { return _playerProfile.Name; }
        set { _playerProfile.Name = value; }
    }

    /// <summary>
    /// Forwards to the profiles page, so _profilesPage must be assigned before this is used.
    /// </summary>
    public bool ProfilePageIsInLoadGameMode {
        get { return _profilesPage.IsInLoadGameMode; }
        set { _profilesPage.IsInLoadGameMode = value; }
    }

    public DifficultyManager _DifficultyManager { get { return _difficultyManager; } }

    public bool RngBoolMode {
        get { return _playerProfile.UseAlternativeBoolRandom; }
        set { _playerProfile.UseAlternativeBoolRandom = value; }
    }

    public bool RngValueMode {
        get { return _playerProfile.UseAlternativeRandom; }
        set { _playerProfile.UseAlternativeRandom = value; }
    }

    /// <summary>
    /// Rebuilds the list from every FadingPopup that FindObjectsOfType finds at call time.
    /// </summary>
    protected void RegisterPopups() {
        _popups = new List<FadingPopup>();
        int count = 0;
        FadingPopup[] popups = FindObjectsOfType<FadingPopup>();
        for (count = 0; count < popups.Length; count++) {
            _popups.Add(popups[count]);
        }
    }
    /// <summary>
    /// Returns false when RegisterPopups has not run yet, and true as soon as one registered popup
    /// is visible.
    /// </summary>
    public bool IsAnyPopupVisible {
        get {
            if (_popups != null) {
                for (int count = 0; count < _popups.Count; count++) {
                    if (_popups[count]._Visible) {
                        return true;
                    }
                }
            }
            return false;
        }
    }
    public bool KeyboardInputsAllowed {
        get { return _keyboardInputsAllowed && !IsAnyPopupVisible; }
        set { _keyboardInputsAllowed = value; }
    }
    #endregion

    #region Common public methods
    /// <summary>
    /// The order matters. Later checkpoints are deleted first, a new game then saves the profile,
    /// the launch settings are written to PlayerPrefs, and the fade-out finally changes the scene.
    /// </summary>
    public void StartGame() {
        #region Always save (and delete current one)
        // Asks MenuSaveManager to delete the selected profile's checkpoints above the selected
        // save file.
        TPSingleton<MenuSaveManager>.Get().DeleteCheckpointsSuperiorTo(SelectedProfile, SelectedSaveFile);

        if (SelectedSaveFile == __SAVEFILE_DEFAULT) {
            SavePlayerProfile();
        }
        #endregion

        PlayerPrefs.SetInt("LoadProfileIndex", SelectedProfile);
        PlayerPrefs.SetInt("LoadCheckpointIndex", SelectedSaveFile);
        // Endless mode forces both skip flags to 1, whatever the player chose.
        PlayerPrefs.SetInt("SkipTuto", GameMode == E_GameMode.Endless || SkipTuto ? 1 : 0);
        PlayerPrefs.SetInt("SkipIntro", GameMode == E_GameMode.Endless || SkipIntro ? 1 : 0);
        // A new game (-2) in Story mode with SkipIntro false gives "Intro". Loading a checkpoint,
        // skipping the intro or playing Endless gives "Game".
        PlayerPrefs.SetString("SceneToLoad", SelectedSaveFile == __SAVEFILE_DEFAULT && !SkipIntro && GameMode != E_GameMode.Endless ? "Intro" : "Game");

        // Fades to black over one second, keeping the fade after it finishes, and then loads
        // LoadingScreen.
        ScreenFade(Color.black, false, 1f, 0f, OnFadeOutToChangeSceneFinished, true);
    }

    private void GoToMainPanel() {
        if (_mainPanelAnim != null) {
            // The panel display and the main-page coroutine start in the same frame and run side
            // by side.
            StartCoroutine(_mainPanelAnim.Display(true));
        }

        if (_goToMainPageSfx != null) {
            _goToMainPageSfx.Play();
        } 

        StartCoroutine(GoToMainPage(true));
    }

    /// <summary>
    /// Quit the game
    /// </summary>
    public void Quit() {
        Application.Quit();
    }

    public void LoadPlayerProfile() {
        // Replaces the whole profile object for SelectedProfile, then pushes its difficulty and
        // custom settings into DifficultyManager.
        _playerProfile = TPSingleton<MenuSaveManager>.Get().LoadPlayerProfileData(SelectedProfile);
        _DifficultyManager.Load(_playerProfile.Difficulty, _playerProfile.CustomDifficultySettings);
    }

    private void SavePlayerProfile() {
        // A manager difficulty of -1 is stored as -2, and any other value is kept; for example, 3
        // stays 3.
        _playerProfile.Difficulty = _DifficultyManager.Difficulty == -1 ? -2 : _DifficultyManager.Difficulty;
        _playerProfile.CustomDifficultySettings = _DifficultyManager._CurrentDifficultySettings;

        TPSingleton<MenuSaveManager>.Get().SavePlayerProfileData(SelectedProfile, _playerProfile);
    }

    public void ResetPlayerProfile() {
        // Resets only the profile-backed settings. The name, the skip flags and the dog option are
        // left as they are, and setting GameMode back to Story may raise GameModeChanged.
        SelectedDifficulty = __DIFFICULTY_DEFAULT;
        IronMan = __IRONMAN_DEFAULT;
        RngBoolMode = __RNGBOOLMODE_DEFAULT;
        RngValueMode = __RNGVALUEMODE_DEFAULT;
        GameMode = __GAMEMODE_DEFAULT;
        DefaultGeneration = __DEFAULTGENERATION_DEFAULT;
    }

    public void ScreenFade(Color color, bool isFadeIn, float fadeDuration, float fadeDelay = 0f, Action OnFadeFinish = null, bool dontKillOnFinish = false) {
        // Input stays blocked and the overlay stays on until something calls OnScreenFadeInFinish.
        // The fade-out in StartGame ends in a scene load instead.
        TPSingleton<MenuLogic>.Get().KeyboardInputsAllowed = false;
        TPSingleton<TPOverlay>.Get().Enable(true, this);
        CameraFade.StartAlphaFade(color, isFadeIn, fadeDuration, fadeDelay, OnFadeFinish, dontKillOnFinish);
    }

    public IEnumerator GoToMainPage(bool fromTitleScreen = false) {
        if (_mainPage != null) {
            // Each GoTo coroutine waits for the page's Show coroutine to finish.
            yield return StartCoroutine(_mainPage.Show(fromTitleScreen));
        }
    }
    public IEnumerator GoToProfilesPage() {
        // In load-game mode, the menu preselects the remembered LoadProfileIndex (0 if none is
        // stored), or -1 if that profile no longer exists.
        if (ProfilePageIsInLoadGameMode) {
            SelectedProfile = PlayerPrefs.GetInt("LoadProfileIndex", 0);
            if (!TPSingleton<MenuSaveManager>.Get().ProfileExist(SelectedProfile)) {
                SelectedProfile = __PROFILE_DEFAULT;
            }
        }
        if (_profilesPage != null) {
            yield return StartCoroutine(_profilesPage.Show());
        }
    }
    public IEnumerator GoToGameModePage() {
        if (_gameModePage != null) {
            yield return StartCoroutine(_gameModePage.Show());
        }
    }
    public IEnumerator GoToDifficultyPage() {
        if (_difficultyPage != null) {
            yield return StartCoroutine(_difficultyPage.Show());
        }
    }
    public IEnumerator GoToSaveFilesPage() {
        if (_saveFilesPage != null) {
            yield return _saveFilesPage.Show();
        }
    }
    public IEnumerator GoToOptionsPopup() {
        if (_optionsPopup != null) {
            _optionsPopup.Display();
            yield return StartCoroutine(_optionsPopup.WaitForDisplayed());
        }
    }
    /// <summary>
    /// Callbacks are attached before Display so they are in place when the player answers. The
    /// coroutine ends once the popup reports it is displayed, not when it is answered.
    /// </summary>
    public IEnumerator GoToOverwriteProfilePopup(UnityAction actionOnValidation, UnityAction actionOnCancel) {
        if (_overwriteProfilePopup != null) {
            _overwriteProfilePopup._OnValidated.AddListener(actionOnValidation);
            _overwriteProfilePopup._OnCancel.AddListener(actionOnCancel);
            _overwriteProfilePopup.Display();
            yield return StartCoroutine(_overwriteProfilePopup.WaitForDisplayed());
        }
    }
    public IEnumerator GoToNameYourProfilePopup(UnityAction<string> actionOnValidation) {
        if (_nameYourProfilePopup != null) {
            _nameYourProfilePopup._OnValidated.AddListener(actionOnValidation);
            _nameYourProfilePopup.Display();
            yield return StartCoroutine(_nameYourProfilePopup.WaitForDisplayed());
        }
    }
    public IEnumerator GoToDeleteSubsequentSavesPopup(UnityAction actionOnValidation) {
        if (_deleteSubsequentSavesPopup != null) {
            _deleteSubsequentSavesPopup._OnValidated.AddListener(actionOnValidation);
            _deleteSubsequentSavesPopup.Display();
            yield return StartCoroutine(_deleteSubsequentSavesPopup.WaitForDisplayed());
        }
    }
    public IEnumerator GoToQuitPopup(UnityAction actionOnValidation) {
        if (_quitPopup != null) {
            _quitPopup._OnValidated.AddListener(actionOnValidation);
            _quitPopup.Display();
            yield return StartCoroutine(_quitPopup.WaitForDisplayed());
        }
    }
    public IEnumerator GoToRngOptionsPopup() {
        if (_rngOptionsPopup != null) {
            _rngOptionsPopup.Display();
            yield return StartCoroutine(_rngOptionsPopup.WaitForDisplayed());
        }
    }

    public DifficultyPopup _DifficultyPopup { get { return _difficultyPopup; } }

    /// <summary>
    /// Callback for the opening fade in Start; it re-enables keyboard input and releases the
    /// overlay claimed in ScreenFade.
    /// </summary>
    public void OnScreenFadeInFinish() {
        KeyboardInputsAllowed = true;
        TPSingleton<TPOverlay>.Get().Enable(false, this);
    }
    public void OnFadeOutToChangeSceneFinished() {
        // Runs when the StartGame fade-out completes.
        SceneManager.LoadScene("LoadingScreen");
    }

    /// <summary>
    /// These button handlers each open a fixed external page with Application.OpenURL.
    /// </summary>
    public void OnLorvizoBtnClicked() {
        Application.OpenURL(@"https://studio.example/");
    }

    public void OnObnotraBtnClicked() {
        Application.OpenURL(@"http://www.publisher.example/");
    }

    public void OnFacebookBtnClicked() {
        Application.OpenURL(@"https://www.facebook.com/examplegames/");
    }

    public void OnDiscordBtnClicked() {
        Application.OpenURL(@"https://discord.gg/EXAMPLE");
    }

    public void OnTwitterBtnClicked() {
        Application.OpenURL(@"https://twitter.com/examplegames/");
    }

    public void OnInstagramBtnClicked() {
        Application.OpenURL(@"https://www.instagram.com/examplegame/");
    }

    public void OnWebsiteBtnClicked() {
        Application.OpenURL(@"http://game.example/");
    }

    public void OnBuyGameBtnClicked() {
        // Does nothing outside demo builds, where _storeInfos stays null.
        if (_storeInfos != null) {
            Application.OpenURL(_storeInfos.Link);
        }
    }
    #endregion

    #region Others private/protected methods
    /// <summary>
    /// Saves the profile whenever the RNG options popup asks for it.
    /// </summary>
    private void RngOptionsPopup_PlayerProfileSaveRequested() {
        SavePlayerProfile();
    }
    /// <summary>
    /// L swaps the localisation between English and French. F2, on key release, toggles the dev
    /// console when one exists.
    /// </summary>
    protected override void DebugInputs() {
        base.DebugInputs();

        if (Input.GetKeyDown(KeyCode.L)) {
            Localization.language = Localization.language == "English" ? "Français" : "English";
        }

        if (Input.GetKeyUp(KeyCode.F2) && TPSingleton<DevConsoleHolder>.Exist()) {
            TPSingleton<DevConsoleHolder>.Get().Visible = !TPSingleton<DevConsoleHolder>.Get().Visible;
        }
    }

    /// <summary>
    /// Serialized debug settings: the debug panel object and the version label colour saved while
    /// debug mode is on. TPHelpers.__COLOR_ERROR marks that no colour has been captured yet.
    /// </summary>
    [Serializable]
    public class MenuLogicDebug {
        public GameObject DebugPanelGo = null;

        protected Color _gameVersionLblColorBckp = TPHelpers.__COLOR_ERROR;

        public Color GameVersionLblColorBckp { get { return _gameVersionLblColorBckp; } set { _gameVersionLblColorBckp = value; } }
    }
    public MenuLogicDebug CustomDebug = new MenuLogicDebug();

    private void OnDebugModeEnabled(bool enabled) {
        if (CustomDebug.DebugPanelGo != null) {
            CustomDebug.DebugPanelGo.SetActive(enabled);
        }

        TPGameVersion tPGameVersion = FindObjectOfType<TPGameVersion>();
        if (tPGameVersion != null) {
            // The first call captures the label colour. Enabling refreshes the backup and paints
            // the label red, and disabling restores the backup.
            if (CustomDebug.GameVersionLblColorBckp == TPHelpers.__COLOR_ERROR) {
                CustomDebug.GameVersionLblColorBckp = tPGameVersion.Color;
            }
            if (enabled) {
                CustomDebug.GameVersionLblColorBckp = tPGameVersion.Color;
                tPGameVersion.Color = Color.red;
            } else {
                tPGameVersion.Color = CustomDebug.GameVersionLblColorBckp;
            }
        }
    }
    #endregion

    #region DBG commands

    /// <summary>
    /// Dev console command that forwards a modifier ID and value to DifficultyManager.
    /// </summary>
    [DevConsoleCommand(Name = "SetDifficultyModifier", Options = DevConsoleCommandOptions.ForceStatic)]
    public void SetDifficultyModifier_DBG(E_DifficultyModifierID modifierID, float value) {
        _DifficultyManager.SetDifficultyModifier(modifierID, value);
    }
    #endregion
}

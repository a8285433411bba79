/*
 * Holds build-wide switches (store, demo, convention, analytics, achievements, debug password,
 * save and localization paths). On Awake it overwrites the serialized values with those of a
 * linked DataBuildSettings asset. Awake then leaves only the store manager singleton that matches
 * the chosen store active and hands the localization paths to LocalizationLoader, so the copy has
 * to happen first. Other components read the flags through the read-only properties and
 * GetStoreInfos. Update watches the keyboard and runs a timed coroutine that turns debug mode on
 * when the password is typed, while End turns it off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuildSettings : TPSingleton<BuildSettings>
{
    [Space]
    [SerializeField] protected DataBuildSettings _settings;
    [SerializeField] protected E_Store _store;
    [SerializeField] protected bool _demo;
    [SerializeField] protected bool _convention;

    [Space]
    [SerializeField, Tooltip("Unlink it if you don't want it in your build")] protected ScreenSaver _conventionScreenSaver;

    [Header("--Systems")]
    [SerializeField] protected bool _unityAnalytics;
    [SerializeField] protected bool _achievements;

    [Header("--Debug")]
    [SerializeField] protected string _debugModePassword;
    [SerializeField] protected int _debugModePasswordTimer;
    [SerializeField] protected string _saveFolderPath;

    [Header("DEFAULT SETTINGS", order = 0), Header("--Version", order = 1), SerializeField, Tooltip("Use this to add some custom stuff to the version display name.\n<b>Requires {0} which will be replaced by the version number</b>")] protected string _versionFormat = "{0}";

    [Header("--Localization"), SerializeField] public E_RootFolder _rootFolder;
    [SerializeField] public string _localizationPath = "Loc_DiV - Loc.csv";
    [SerializeField] public string _gSheetDownloadInfosPath = "GSheetCsvDownloaderInfos.json";

    [Header("Special"), SerializeField] protected StoreInfos[] _storeInfosList;

    protected Coroutine _verifyConsoleKeywordCoroutine;


    /// <summary>
    /// With a format of "v{0}" and version "1.2" in a demo build this returns "v1.2 Demo"; a null
    /// or empty format returns the version alone, without the Demo suffix.
    /// </summary>
    public string GetFormatedVersion(string version)
	{
        return string.IsNullOrEmpty(_versionFormat) ? version : (string.Format(_versionFormat, version) + (_Demo ? " Demo" : string.Empty));
    }

    public bool _Demo => _demo;
    public bool _Convention => _convention;
    /// <summary>
    /// Analytics and achievements are both forced off in demo builds; achievements can also be
    /// blocked at runtime through the static BlockAchievements.
    /// </summary>
    public bool _UnityAnalytics => _unityAnalytics && !_demo;

    public bool _Achievements => _achievements && !_demo && !BlockAchievements;

    public ScreenSaver _ConventionScreenSaver => _conventionScreenSaver;

    /// <summary>
    /// Reads the store from the linked asset when present. An exact store match stops the search at
    /// once, while a CatchAll entry is kept as a fallback that a later exact match can still
    /// replace. Example: with the list [CatchAll, Steam] and store Steam it yields the Steam entry;
    /// with store GOG it yields the CatchAll entry. Returns null when the list is null or nothing
    /// matches.
    /// </summary>
    public StoreInfos GetStoreInfos()
    {
        var store = _settings != null ? _settings.Store : _store;

        StoreInfos result = null;

        if (_storeInfosList != null)
        {
            for (int i = 0; i < _storeInfosList.Length; i++)
            {
                if (_storeInfosList[i].Store == store || _storeInfosList[i].Store == E_Store.CatchAll)
                {
                    result = _storeInfosList[i];
                    // Keeps searching after a CatchAll hit unless the requested store is itself
                    // CatchAll.
                    if (_storeInfosList[i].Store != E_Store.CatchAll || store == E_Store.CatchAll)
                        break;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// No backing field: the state lives in TPDebug's global input switch, so it reflects whatever
    /// last set that switch.
    /// </summary>
    public bool _DebugMode
    {
        get => TPDebug.__GlobalInputs;

        protected set => TPDebug.EnableAllInputs(value);
    }

    public string _DebugModePassword => _debugModePassword;
    public int _DebugModePasswordTimer => _debugModePasswordTimer;

    public string _SaveFolderPath => _saveFolderPath;

    public static bool BlockAchievements { get; set; } = false;


    // L I F E   C Y C L E

    protected override void Awake()
    {
        base.Awake();

        if (!_IsValid)
            return;

        // Values in the asset override everything set in this component's inspector fields,
        // including _versionFormat.
        if (_settings != null)
        {
            _versionFormat = _settings.VersionFormat;

            _store = _settings.Store;
            _demo = _settings.Demo;
            _convention = _settings.Convention;
            _conventionScreenSaver = _settings.ConventionScrenSaver;
            _unityAnalytics = _settings.UnityAnalytics;
            _achievements = _settings.Achievements;
            _debugModePassword = _settings.DebugModePassword;
            _debugModePasswordTimer = _settings.DebugModePasswordTimer;
            _saveFolderPath = _settings.SaveFolderPath;
            _rootFolder = _settings.RootFolder;
            _localizationPath = _settings.LocalizationPath;
            _gSheetDownloadInfosPath = _settings.GSheetDownloadInfosPath;
        }

        // Each store manager, when Get(true) yields one, is active only when the build targets its
        // own store.
        if (TPSingleton<SteamChecker>.Get(true))
            TPSingleton<SteamChecker>.Get().gameObject.SetActive(_store == E_Store.Steam);

        if (TPSingleton<DeadIn.GogGalaxyManager>.Get(true))
            TPSingleton<DeadIn.GogGalaxyManager>.Get().gameObject.SetActive(_store == E_Store.GOG);

        if (TPSingleton<OriginManager>.Get(true))
            TPSingleton<OriginManager>.Get().gameObject.SetActive(_store == E_Store.Origin);

        // Comes after the asset copy so the loader receives the overridden root folder and paths.
        if (TPSingleton<LocalizationLoader>.Get(true))
            TPSingleton<LocalizationLoader>.Get().Init(_rootFolder, _localizationPath, _gSheetDownloadInfosPath);
    }

    protected override void Update()
    {
        base.Update();

        if (Input.anyKeyDown)
        {
            // The coroutine starts on the same frame as this key press and runs to its first yield
            // straight away, so this press is checked as the first password character.
            if (!_DebugMode && _verifyConsoleKeywordCoroutine == null)
                _verifyConsoleKeywordCoroutine = StartCoroutine(VerifyDebugModeKeyword(_DebugModePassword.ToCharArray(), _DebugModePasswordTimer));
        }

        if (_DebugMode)
        {
            // End leaves debug mode; the next key press can then start a new password attempt.
            if (Input.GetKeyDown(KeyCode.End))
                _DebugMode = false;
        }
    }

    /// <summary>
    /// Every frame with a key press must match the next character, or the attempt ends. The whole
    /// password has to be typed before timer, counted down in seconds by Time.deltaTime, runs out.
    /// Example: password "abc" with timer 3 needs a, b and c pressed in order within three seconds,
    /// and pressing x after a aborts. A null or empty keyword ends without enabling anything.
    /// </summary>
    private IEnumerator VerifyDebugModeKeyword(char[] keyword, float timer)
    {
        if (keyword != null && keyword.Length > 0)
        {
            int index = 0;

            while (timer > 0)
			{
                if (Input.anyKeyDown)
				{
                    if (Input.GetKeyDown(keyword[index].ToString()))
					{
                        ++index;

                        if (index == keyword.Length)
						{
                            _DebugMode = true;
                            break;
						}
                    }
					else
					{
                        break;
					}
                }

                // Counts down on frames without a key too, so pauses between characters use up the
                // time.
                timer -= Time.deltaTime;

                yield return null;
            }
        }

        // Cleared a frame later, once StartCoroutine has returned the handle (an attempt that ends
        // on its first key would otherwise leave the handle set for good); the next key press then
        // starts a fresh attempt.
        yield return null;
        _verifyConsoleKeywordCoroutine = null;
    }
}

/*
 * Runs the game-over scene: it loads the saved game-over record and picks a background. It then
 * plays either a bad-end popup, or a video followed by a characters popup, and finally sends the
 * player to the main menu or the credits through the loading screen. Start calls LoadGameOverInfos
 * first and hands off to the main menu when nothing loads, so every later step may assume
 * _gameOverInfos is set. Fades are coroutines that share the _isScreenFading flag, which the
 * CameraFade completion callback clears. Update lets held arrow keys browse the characters popup
 * with a repeat delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CydaRex;
using UnityEngine;
using UnityEngine.SceneManagement;
using static DataGameOverInfos;

public class GameOverManager : TPSingleton<GameOverManager>
{
    [Header("Resources")]
    [SerializeField] protected Sprite       _badEndBgSprite;
    [SerializeField] protected Sprite       _goodEndBgSprite;
    /// <summary>
    /// Instantiated under _videoPlayerHolder for every non-bad end; the next prefab adds a second
    /// video that plays only after the neutral end's characters popup.
    /// </summary>
    [SerializeField] protected MovieTexturePlayer _goodEndVideoPlayerPrefab;
    [SerializeField] protected MovieTexturePlayer _neutralEndSecondVideoPlayerPrefab;
    [Header("Refs")]
    [SerializeField] GameObject             _videoPlayerHolder;
    [SerializeField] protected UI2DSprite   _background;
    [SerializeField] protected BadEndPopup  _badEndPopup;
    [SerializeField] protected CharactersEndingPopup _charactersEndingPopup;
    [Space] [SerializeField] protected UIGrid     _infosHolder;
    [SerializeField] protected GameObject _ironManBadEndInfos;
    /// <summary>
    /// Parent of _buyGameHolder. It is activated only in demo builds that return store infos, while
    /// the child is activated after the opening fade, so the buy button shows only when both are
    /// active.
    /// </summary>
    [SerializeField] protected GameObject _buyGameHolderHolder;
    [SerializeField] protected GameObject _buyGameHolder;

    protected MovieTexturePlayer _currentMoviePlayer;
    protected DataGameOverInfos _gameOverInfos = null;
    StoreInfos _storeInfos;

    protected bool      _isScreenFading;
    /// <summary>
    /// Time.time before which held arrows are ignored; each accepted step pushes it forward by
    /// _arrowsInputTimeout.
    /// </summary>
    float _arrowsInputNextAllowed;
    [Header("Inputs")]
    [SerializeField] float _arrowsInputTimeout = 0.2f;

    [Serializable]
    public class GameOverManagerDebug
    {
        public bool    RemoveGameOverSaveAfterLoading = true;
    }
    [Space(10f)]
    public GameOverManagerDebug DbgDataGameOverManager;

    protected override void Awake()
    {
        base.Awake();

        // Starting one timeout in the past lets the very first arrow press act at once.
        _arrowsInputNextAllowed = -_arrowsInputTimeout;

        // Starts an instant fade with fadeIn false; PlayGameOverSequence later fades in over one
        // second.
        StartCoroutine(ScreenFade(false, 0f));
    }

    protected void Start()
    {
        // Retreive gameoverinfos
        LoadGameOverInfos();
        // LoadGameOverInfos leaves the field null on a missing, obsolete or unreadable save. The
        // scene then goes to the main menu by way of the loading screen, passing the target
        // through the SceneToLoad pref.
        if (_gameOverInfos == null)
        {
            PlayerPrefs.SetString("SceneToLoad", "MainMenu");
            SceneManager.LoadScene("LoadingScreen");
            return;
        }

        _ironManBadEndInfos.SetActive(false);
        _buyGameHolderHolder.SetActive(false);
        _buyGameHolder.SetActive(false);
        // Get(true) serves as an existence test before the build settings are dereferenced.
        if (TPSingleton<BuildSettings>.Get(true) && TPSingleton<BuildSettings>.Get()._Demo)
        {
            _storeInfos = TPSingleton<BuildSettings>.Get().GetStoreInfos();
            if (_storeInfos != null)
            {
                _buyGameHolderHolder.SetActive(true);
            }
        }

        _infosHolder.Reposition();

        StartCoroutine(PlayGameOverSequence());
    }

    protected override void Update()
    {
        base.Update();

        // The Pause key toggles debug inputs only when no build settings singleton exists.
        if (!TPSingleton<BuildSettings>.Get(true) && Input.GetKeyDown(KeyCode.Pause))
        {
            TPDebug.ToggleAllInputs();
        }

        // A held arrow steps once per _arrowsInputTimeout seconds; with 0.2 that is about five
        // characters per second. A step is applied only while the popup is visible, but the delay
        // is armed either way.
        if (Time.time >= _arrowsInputNextAllowed)
        {
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                _arrowsInputNextAllowed = Time.time + _arrowsInputTimeout;
                if (_charactersEndingPopup._Visible)
                    _charactersEndingPopup.PreviousCharacter();
            }

            if (Input.GetKey(KeyCode.RightArrow))
            {
                _arrowsInputNextAllowed = Time.time + _arrowsInputTimeout;
                if (_charactersEndingPopup._Visible)
                    _charactersEndingPopup.NextCharacter();
            }
        }
        else if (Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.RightArrow))
        {
            // Releasing an arrow clears the remaining delay, so a fresh tap responds at once
            // instead of waiting out the repeat timer.
            _arrowsInputNextAllowed = Time.time;
        }
    }

    protected IEnumerator PlayGameOverSequence()
    {
        // Bg
        _background.sprite2D = (_gameOverInfos.GameOverType == E_GameOverType.BadEnd) ? _badEndBgSprite : _goodEndBgSprite;
        // The buy button holder is revealed only once this one-second fade-in completes.
        StartCoroutine(ScreenFade(true, 1f, () => _buyGameHolder.SetActive(true)));

        if (_gameOverInfos.GameOverType == E_GameOverType.BadEnd)
        {
            yield return null;
            
            // Popup
            _badEndPopup.Display(_gameOverInfos);

            yield return _badEndPopup.WaitForClosure();
        }
        else
        {
            // Video
            _badEndPopup.gameObject.SetActive(false);
            _currentMoviePlayer = NGUITools.AddChild(_videoPlayerHolder, _goodEndVideoPlayerPrefab.gameObject).GetComponent<MovieTexturePlayer>();

            _currentMoviePlayer.PlayMovie();
            yield return _currentMoviePlayer._WaitWhileVideoPlaying;
            // The first video player is destroyed and its reference cleared before the neutral
            // branch may create a second one.
            Destroy(_currentMoviePlayer.gameObject);

            _currentMoviePlayer = null;

            // Popup
            _charactersEndingPopup.Display(_gameOverInfos, true);

            yield return _charactersEndingPopup.WaitForClosure();

            // Ending special neutral end
            if (_gameOverInfos.GameOverType == E_GameOverType.NeutralEnd)
            {
                // Achievements
                if (TPSingleton<SteamStatsAndAchievements>.Get(true))
                    TPSingleton<SteamStatsAndAchievements>.Get().UnlockAchievement("Fails_05");

                _currentMoviePlayer = NGUITools.AddChild(_videoPlayerHolder, _neutralEndSecondVideoPlayerPrefab.gameObject).GetComponent<MovieTexturePlayer>();

                _currentMoviePlayer.PlayMovie();
                yield return _currentMoviePlayer._WaitWhileVideoPlaying;
                StartCoroutine(ScreenFade(false, 0f));
            }
            else
            {
                // This fade is awaited inline, so achievements are granted only after the fade-out
                // has finished.
                yield return ScreenFade(false, 1.5f);

                // Achievements
                if (TPSingleton<SteamStatsAndAchievements>.Get(true))
                {
                    // Stays true only when no character is both recruited and dead; it gates
                    // Recruitment_04 below.
                    bool oneRecruitedDied = true;
                    foreach (var item in _gameOverInfos.CharactersSavedData)
                    {
                        if (item.Value.Recruited && !item.Value.Alive)
                        {
                            oneRecruitedDied = false;
                            break;
                        }
                    }

                    // The thresholds are cumulative. Difficulty 2 with IronMan unlocks
                    // Difficulty_01 through Difficulty_05. Difficulty 1 without IronMan unlocks
                    // Difficulty_01 and Difficulty_02, plus Recruitment_04 when the flag above
                    // holds.
                    if (_gameOverInfos.Difficulty >= 0)
                        TPSingleton<SteamStatsAndAchievements>.Get().UnlockAchievement("Difficulty_01");
                    if (_gameOverInfos.Difficulty >= 1)
                    {
                        TPSingleton<SteamStatsAndAchievements>.Get().UnlockAchievement("Difficulty_02");
                        if (oneRecruitedDied)
                            TPSingleton<SteamStatsAndAchievements>.Get().UnlockAchievement("Recruitment_04");
                        if (_gameOverInfos.IronMan)
                            TPSingleton<SteamStatsAndAchievements>.Get().UnlockAchievement("Difficulty_04");
                    }
                    if (_gameOverInfos.Difficulty >= 2)
                    {
                        TPSingleton<SteamStatsAndAchievements>.Get().UnlockAchievement("Difficulty_03");
                        if (_gameOverInfos.IronMan)
                            TPSingleton<SteamStatsAndAchievements>.Get().UnlockAchievement("Difficulty_05");
                    }
                }
            }
        }

        // Every branch reaches this call; the destination depends only on whether the end was
        // BadEnd.
        Quit();
    }

    public void LoadGameOverInfos()
    {
        try
        {
            string savePrefix = SaveManager.GetGameOverSavePrefix();
            // CurrentlyLoadedFileVersion holds the save's version only during this load; it is
            // reset to -1 on both the success path and the exception path.
            SaveHelper.CurrentlyLoadedFileVersion = ES2.Load<float>(savePrefix + "SaveVersion");
            // Throw load error if the possibility is given
            if (SaveHelper.CurrentlyLoadedFileVersion < 0.4f)
            {
                // Files older than 0.4 are rejected with an error log and leave _gameOverInfos
                // null.
                TPDebug.LogError(string.Format("Obsolete savefile (version {0} | last supported {1}), cannot load", SaveHelper.CurrentlyLoadedFileVersion, 0.4f), this);
            }
            else
            {
                _gameOverInfos = ES2.Load<DataGameOverInfos>(savePrefix + "GameOverInfos");

                // With the debug default of true, everything under the game-over prefix is deleted
                // right after a successful read.
                if (DbgDataGameOverManager.RemoveGameOverSaveAfterLoading)
                    ES2.Delete(savePrefix);
            }

            SaveHelper.CurrentlyLoadedFileVersion = -1f;
        }
        catch (Exception e)
        {
            // Any exception is only logged. The field keeps the value it had before the call.
            TPDebug.Log("Error while loading GameOverInfos :\n" + e, this);
            SaveHelper.CurrentlyLoadedFileVersion = -1f;
            return;
        }
    } 

    /// <summary>
    /// Waits by polling _isScreenFading, which OnScreenFadeFinish clears when CameraFade reports
    /// completion. The flag is shared, so when two fades overlap the first to finish ends both
    /// waits. OnFadeFinish runs after that.
    /// </summary>
    public IEnumerator ScreenFade(bool fadeIn, float duration = 1.5f, Action OnFadeFinish = null)
    {
        _isScreenFading = true;
        CameraFade.StartAlphaFade(Color.black, fadeIn, duration, 0, OnScreenFadeFinish, true);

        while (_isScreenFading)
            yield return null;

        if (OnFadeFinish != null)
            OnFadeFinish();
    }

    public void Quit()
    {
        PlayerPrefs.SetString("SceneToLoad", _gameOverInfos.GameOverType == E_GameOverType.BadEnd ? "MainMenu" : "Credits");
        SceneManager.LoadScene("LoadingScreen");
    }

    public void DisplayCharactersEndingPopup_DontManageMusic()
    {
        // Shows the characters popup with false as the second argument, where the game-over
        // sequence passes true.
        _charactersEndingPopup.Display(_gameOverInfos, false);
    }

    public void OnScreenFadeFinish()
    {
        _isScreenFading = false;
    }

    public void OnBuyGameBtnClicked()
    {
        // Only demo builds with store infos set _storeInfos; in any other build this does nothing.
        if (_storeInfos != null)
            Application.OpenURL(_storeInfos.Link);
    }

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
}

/*
 * Drives whole scenes through PlayerHost and Engine and checks what they show, log, load and save:
 * the loading screen, the intro movie, the language tables and the Options popup. Each test wraps
 * its work in a PlayerRun and undoes shared state in a finally block: the scene-load recorder is
 * unsubscribed from Engine.SceneLoaded, or the Steam session is cleared with SteamStandIn.Reset.
 * That way a failed assertion does not leak into the next test. The helpers at the end chain
 * together: StartMenu brings up the main menu with a chosen Steam language, OpenOptions reaches
 * the popup from there, and Execute sends player commands that must be accepted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Player;
using Steamworks.StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    /// <summary>The loading screen, the intro, the localisation and the Options popup.</summary>
    public class ScreensTests
    {
        /// <summary>
        /// Passed, together with SteamId, to SteamStandIn.Start on every menu start, so each test
        /// sees the same Steam session.
        /// </summary>
        private const uint AppId = 573120;
        private const ulong SteamId = 76561190000000001UL;

        #region The loading screen

        /// <summary>
        /// Plays the loading screen alone and checks that, with no other instruction, it hands over
        /// to MainMenu.
        /// </summary>
        [Fact]
        public void TheLoadingScreenShowsItsLabelThenHandsOverToTheMainMenuByDefault()
        {
            // The recorder is subscribed inside the run, so it also sees the first scene load.
            using (PlayerRun run = new PlayerRun())
            {
                List<string> loaded = RecordSceneLoads();
                try
                {
                    SceneManager.LoadScene("LoadingScreen");
                    // One frame lets the scene set its label before the screen is read.
                    Engine.Frame(PlayerHost.FrameTime);

                    // No localisation table is loaded when the scene plays alone: the label shows its key.
                    Assert.Contains("LoadingScreenLogic/LoadingLbl: Loading", PlayerHost.Show());

                    // SettleTime is long enough for the hand-over to finish, so exactly two loads
                    // are recorded, in this order.
                    Engine.Run(PlayerHost.SettleTime, PlayerHost.FrameTime);
                    Assert.Equal(new[] { "LoadingScreen", "MainMenu" }, loaded);
                    Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
                }
                finally
                {
                    // The handler sits on an engine-wide event, so leaving it subscribed would
                    // keep appending scene names from later tests.
                    Engine.SceneLoaded -= loaded.Add;
                }
            }
        }

        #endregion

        #region The intro

        /// <summary>
        /// Times the intro against the movie's own duration, so the test holds for any clip length.
        /// </summary>
        [Fact]
        public void TheIntroFadesInPlaysTheMovieForItsLengthFadesOutAndHandsOverToTheGame()
        {
            using (PlayerRun run = new PlayerRun())
            {
                List<string> loaded = RecordSceneLoads();
                try
                {
                    PlayerHost.Start("Intro");
                    UITexture screen = UnityEngine.Object.FindObjectOfType<UITexture>();
                    // The length comes from the texture the UITexture shows, and the waits below
                    // are measured against it.
                    float length = ((MovieTexture)screen.mainTexture).duration;
                    Assert.True(screen.enabled);
                    Assert.True(run.Logged("Start playing movie"));
                    // While the fade is running, the CameraFade object exists.
                    Assert.True(FadeOverlayShown());

                    // The fade in takes a second, then the overlay goes away.
                    Engine.Run(1f, PlayerHost.FrameTime);
                    // The fade object has gone after one second, which is what FadeOverlayShown
                    // detects.
                    Assert.False(FadeOverlayShown());

                    // The movie plays for its length...
                    Engine.Run(length - 1f - PlayerHost.SettleTime - 0.1f, PlayerHost.FrameTime);
                    Assert.True(screen.enabled);
                    Assert.False(run.Logged("Stop playing movie"));

                    // ...then stops, and the fade out runs for a second before the hand-over.
                    Engine.Run(0.2f, PlayerHost.FrameTime);
                    Assert.True(run.Logged("Stop playing movie"));
                    Assert.False(screen.enabled);
                    Assert.True(FadeOverlayShown());
                    Assert.Equal(new[] { "Intro" }, loaded);

                    // One second of fade out, then SettleTime for the loading screen to pass
                    // control to Game.
                    Engine.Run(1f + PlayerHost.SettleTime, PlayerHost.FrameTime);
                    // The intro names its target through the SceneToLoad preference, which the
                    // loading screen reads.
                    Assert.Equal("Game", PlayerPrefs.GetString("SceneToLoad", null));
                    Assert.Equal(new[] { "Intro", "LoadingScreen", "Game" }, loaded);
                }
                finally
                {
                    Engine.SceneLoaded -= loaded.Add;
                }
            }
        }

        #endregion

        #region The localisation

        /// <summary>
        /// Checks that the menu chooses its table from the Steam language, and that a label
        /// refreshes when Localization.language changes.
        /// </summary>
        [Fact]
        public void TheMenuLoadsTheBuildSettingsCsvInSteamsLanguageAndALanguageChangeRelocalisesTheScreen()
        {
            using (PlayerRun run = new PlayerRun())
            {
                try
                {
                    // "french" is the Steam language name; the table uses the display name
                    // "Français", as the next lines show.
                    StartMenu("french");

                    // LocalizationLoader serves the CSV that BuildSettings names, in the Steam client's language.
                    Assert.Equal("Français", Localization.language);
                    Assert.Equal("Français", PlayerPrefs.GetString("Language", null));
                    // This order fixes what the language arrows cycle through. Español is last, so
                    // a left click from English wraps to it.
                    Assert.Equal(new[] { "English", "Français", "Deutsch", "Polski", "中文", "Italiano", "Русский", "Español" }, Localization.knownLanguages);
                    Assert.Equal("Chargement...", Localization.Get("Loading"));

                    // The table stays loaded for the next scene, whose labels show its texts.
                    SceneManager.LoadScene("LoadingScreen");
                    Engine.Frame(PlayerHost.FrameTime);
                    Assert.Contains("LoadingLbl: Chargement...", PlayerHost.Show());

                    // Setting the language alone is enough: the label on the screen changes
                    // without a reload.
                    Localization.language = "Deutsch";
                    Assert.Contains("LoadingLbl: Wird geladen...", PlayerHost.Show());
                }
                finally
                {
                    SteamStandIn.Reset();
                }
            }
        }

        /// <summary>
        /// Covers both choices made when the menu starts: a saved preference wins over Steam, and
        /// an unrecognised Steam language falls back to English.
        /// </summary>
        [Fact]
        public void ASavedLanguageWinsOverSteamsAndAnUnknownSteamLanguageFallsBackToEnglish()
        {
            using (PlayerRun run = new PlayerRun())
            {
                try
                {
                    // Saved before the menu starts, so it is already in place when the language is
                    // picked.
                    PlayerPrefs.SetString("Language", "Deutsch");
                    StartMenu("french");
                    Assert.Equal("Deutsch", Localization.language);
                }
                finally
                {
                    SteamStandIn.Reset();
                }
            }
            // This second run must not see the "Deutsch" saved in the first, or the English
            // fallback below could not be observed.
            using (PlayerRun run = new PlayerRun())
            {
                try
                {
                    StartMenu("klingon");
                    Assert.Equal("English", Localization.language);
                    // The fallback is also written to preferences, so it sticks on the next start.
                    Assert.Equal("English", PlayerPrefs.GetString("Language", null));
                }
                finally
                {
                    SteamStandIn.Reset();
                }
            }
        }

        /// <summary>
        /// Points the loader at files in the persistent data folder instead of the built-in table.
        /// </summary>
        [Fact]
        public void ACustomCsvOutsideResourcesIsReadAndAMissingOneFallsBackToTheBuiltInFile()
        {
            using (PlayerRun run = new PlayerRun())
            {
                try
                {
                    StartMenu("english");
                    // Init is called after the menu has loaded its built-in table, so each LoadCSV
                    // below reloads from the new source.
                    LocalizationLoader loader = LocalizationLoader.Get();

                    // Header row of KEY followed by language columns, and one data row, so only
                    // "Loading" is defined.
                    File.WriteAllText(Path.Combine(Application.persistentDataPath, "Loc_Custom.csv"), "KEY,English,Français\nLoading,Please wait,Patientez\n");
                    loader.Init(E_RootFolder.PersistentData, "Loc_Custom.csv", "GSheetCsvDownloaderInfos.json");
                    Assert.True(Localization.LoadCSV(Localization.loadFunction(null)));
                    Assert.Equal("Please wait", Localization.Get("Loading"));
                    // A key from the built-in table is now missing, so the custom file replaces
                    // the table instead of merging with it.
                    Assert.False(Localization.Exists("Options_Title"));

                    // With a missing file, the log line and the English "Loading..." show the
                    // built-in table was read again.
                    loader.Init(E_RootFolder.PersistentData, "Loc_Missing.csv", "GSheetCsvDownloaderInfos.json");
                    Assert.True(Localization.LoadCSV(Localization.loadFunction(null)));
                    Assert.True(run.Logged("cannot find custom localization file"));
                    Assert.Equal("Loading...", Localization.Get("Loading"));
                }
                finally
                {
                    SteamStandIn.Reset();
                }
            }
        }

        #endregion

        #region The Options popup

        /// <summary>
        /// Changes the settings through the popup, restarts the player on the same data folder, and
        /// checks every value comes back.
        /// </summary>
        [Fact]
        public void TheOptionsPopupChangesTheSettingsInASecondLanguageAndTheNextStartReadsThemBack()
        {
            using (PlayerRun run = new PlayerRun())
            {
                try
                {
                    StartMenu("english");
                    OpenOptions();
                    // Before any change, the labels are in English.
                    Assert.Contains("optionsPopup/Sound/Lbl: Sound", PlayerHost.Show());

                    // The right arrow moves one step forward in knownLanguages, from English to
                    // Français, and relocalises the whole open popup.
                    Execute("click Language/RightBtn");
                    string shown = PlayerHost.Show();
                    Assert.Contains("optionsPopup/Sound/Lbl: Son", shown);
                    Assert.Contains("optionsPopup/Display/Language/Lbl: Langue", shown);
                    Assert.Contains("optionsPopup/Display/Language/ValLbl: Français", shown);

                    Execute("slide MasterVolume/Slider 0.25");
                    // The slider's minimum maps to a 0.5 multiplier. The clamp test shows 2 as the
                    // top of the range.
                    Execute("slide DleSpeed/Slider 0");
                    // The toggle starts on, so one click stores 0 in ParallaxEnabled.
                    Execute("click CamParallax/Toggle");
                    Execute("click DisplayMode/RightBtn");
                    // The left arrow steps down from the starting resolution to 1600x900.
                    Execute("click Resolution/LeftBtn");
                    shown = PlayerHost.Show();
                    Assert.Contains("MasterVolume/ValLbl: 25", shown);
                    Assert.Contains("DleSpeed/ValLbl: x0.5", shown);
                    Assert.Contains("DisplayMode/ValLbl: Fenêtré", shown);
                    Assert.Contains("Resolution/ValLbl: 1600x900", shown);
                    // Each change is written to preferences at once, before Validate is clicked.
                    Assert.Equal(0.25f, PlayerPrefs.GetFloat("MasterVolume", -1f));
                    Assert.Equal(0.5f, PlayerPrefs.GetFloat("DleSpeed", -1f));
                    Assert.Equal(0, PlayerPrefs.GetInt("ParallaxEnabled", -1));
                    Assert.Equal((int)DisplayManager.E_DisplayMode.Windowed, PlayerPrefs.GetInt("DisplayMode", -1));
                    Assert.Equal(900, PlayerPrefs.GetInt("Resolution Height", -1));
                    Execute("click ValidateBtn");
                    // Gives the popup a second to close.
                    Execute("wait 1");
                    Assert.DoesNotContain("optionsPopup/", PlayerHost.Show());

                    // The next start reads the settings back.
                    Engine.Shutdown();
                    // Reusing run.DataFolder keeps the saved preferences across the restart.
                    PlayerHost.Setup(run.DataFolder);
                    StartMenu("english");
                    Assert.Equal(0.25f, SettingsManager.Get().MasterVolume);
                    Assert.Equal(0.5f, SettingsManager.Get()._DLE_SpeedMult);
                    Assert.False(SettingsManager.Get()._CamParallax);
                    // This setting was never touched in the popup and is still true after the
                    // restart.
                    Assert.True(SettingsManager.Get()._BattleCamHandheld);
                    Assert.Equal(DisplayManager.E_DisplayMode.Windowed, DisplayManager.Get().DisplayMode);
                    Assert.Equal(1600, DisplayManager.Get()._ChosenResolution.width);
                    // At start-up, the screen itself is set to the saved resolution, not just the
                    // manager's field.
                    Assert.Equal(1600, Screen.width);
                    Assert.Equal("Français", Localization.language);
                    OpenOptions();
                    shown = PlayerHost.Show();
                    Assert.Contains("optionsPopup/Sound/MasterVolume/ValLbl: 25", shown);
                    Assert.Contains("optionsPopup/Gameplay/CamParallax/Toggle: off", shown);
                    // The reopened popup shows the saved values and the saved language.
                    Assert.Contains("optionsPopup/Sound/Lbl: Son", shown);
                }
                finally
                {
                    SteamStandIn.Reset();
                }
            }
        }

        [Fact]
        public void TheLanguageArrowsAndTheDisplayModeArrowsWrapAround()
        {
            using (PlayerRun run = new PlayerRun())
            {
                try
                {
                    // Everything starts from the defaults: English and the starting display mode
                    // and resolution.
                    StartMenu("english");
                    OpenOptions();

                    // A left click from the first language wraps to the last.
                    Execute("click Language/LeftBtn");
                    Assert.Equal("Español", Localization.language);
                    Execute("click Language/RightBtn");
                    Assert.Equal("English", Localization.language);

                    // Next and previous cycle windowed and letterboxed; stretched is never reached.
                    Execute("click DisplayMode/RightBtn");
                    Assert.Equal(DisplayManager.E_DisplayMode.Windowed, DisplayManager.Get().DisplayMode);
                    Execute("click DisplayMode/LeftBtn");
                    Assert.Equal(DisplayManager.E_DisplayMode.FullscreenLetterboxed, DisplayManager.Get().DisplayMode);
                    Execute("click DisplayMode/RightBtn");
                    Execute("click DisplayMode/RightBtn");
                    Assert.Equal(DisplayManager.E_DisplayMode.FullscreenLetterboxed, DisplayManager.Get().DisplayMode);

                    // The resolutions wrap from the largest to the smallest.
                    Execute("click Resolution/RightBtn");
                    Assert.Contains("Resolution/ValLbl: 1280x720", PlayerHost.Show());
                }
                finally
                {
                    SteamStandIn.Reset();
                }
            }
        }

        /// <summary>
        /// Seeds preferences with values outside their ranges before the menu starts, then checks
        /// what start-up makes of them.
        /// </summary>
        [Fact]
        public void SavedValuesOutOfRangeAreClampedAndAnUnsupportedResolutionBecomesTheLastSupportedOne()
        {
            using (PlayerRun run = new PlayerRun())
            {
                try
                {
                    // 1.4 is above the volume maximum of 1; the clamped value is also written back
                    // to preferences.
                    PlayerPrefs.SetFloat("MusicVolume", 1.4f);
                    // 5 is above the DLE speed maximum, so it is clamped to 2.
                    PlayerPrefs.SetFloat("DleSpeed", 5f);
                    // 1000x500 is not one of the offered resolutions; it is replaced by the 1920
                    // entry, and that width is saved too.
                    PlayerPrefs.SetInt("Resolution Width", 1000);
                    PlayerPrefs.SetInt("Resolution Height", 500);
                    PlayerPrefs.SetInt("DisplayMode", (int)DisplayManager.E_DisplayMode.FullscreenStretched);
                    StartMenu("english");

                    Assert.Equal(1f, SettingsManager.Get().MusicVolume);
                    Assert.Equal(1f, PlayerPrefs.GetFloat("MusicVolume", -1f));
                    Assert.Equal(2f, SettingsManager.Get()._DLE_SpeedMult);
                    Assert.Equal(1920, DisplayManager.Get()._ChosenResolution.width);
                    Assert.Equal(1920, PlayerPrefs.GetInt("Resolution Width", -1));

                    // A saved stretched mode, which the arrows never reach, goes on to windowed.
                    OpenOptions();
                    Execute("click DisplayMode/RightBtn");
                    Assert.Equal(DisplayManager.E_DisplayMode.Windowed, DisplayManager.Get().DisplayMode);
                }
                finally
                {
                    SteamStandIn.Reset();
                }
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Returns a list that Engine.SceneLoaded fills with scene names. The caller must
        /// unsubscribe list.Add when done.
        /// </summary>
        private static List<string> RecordSceneLoads()
        {
            List<string> loaded = new List<string>();
            Engine.SceneLoaded += loaded.Add;
            return loaded;
        }

        // The Steam client runs and owns the game, so the menu passes the Steam check.
        private static void StartMenu(string steamLanguage)
        {
            // Each call starts a Steam session, which every test clears with SteamStandIn.Reset in
            // its finally block.
            SteamStandIn.Start(AppId, SteamId, steamLanguage);
            PlayerHost.Start("MainMenu");
            // If the check failed, the engine would ask to quit; this assertion makes that visible
            // at start-up.
            Assert.False(Engine.QuitRequested);
        }

        // The title screen gives way to the main page on any key; its Options button opens the popup.
        private static void OpenOptions()
        {
            // OptionsButton is on the main page, which appears only after the key press, so the
            // click must come second.
            Execute("key Space");
            Execute("click OptionsButton");
            Assert.True(PlayerHost.Find("optionsPopup") != null);
        }

        /// <summary>
        /// Fails the test at the exact command that the host rejects, such as a click on a path
        /// that does not exist.
        /// </summary>
        private static void Execute(string line)
        {
            Assert.True(PlayerHost.Execute(line));
        }

        /// <summary>
        /// Scans every live object for one named "CameraFade". Its presence is taken to mean the
        /// fade overlay is on screen.
        /// </summary>
        private static bool FadeOverlayShown()
        {
            foreach (GameObject go in Engine.AllGameObjects())
            {
                if (go.name == "CameraFade")
                    return true;
            }
            return false;
        }

        #endregion
    }
}

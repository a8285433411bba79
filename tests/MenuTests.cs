using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Player;
using Steamworks.StandIn;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The main menu's jobs, driven from the MainMenu scene with Steam running and owned
    /// by the test's own call.
    /// </summary>
    public class MenuTests
    {
        // The Steam app ids of the DLC assets of the scenes' data (DLC_01_Dog, DLC_02_EndlessMode).
        private const uint DogDlc = 3000001;
        private const uint EndlessDlc = 3000002;

        /// <summary>A Player run on the MainMenu scene with the Steam client running and the game owned.</summary>
        private sealed class Menu : IDisposable
        {
            public readonly PlayerRun Run;

            public Menu(params uint[] ownedDlcs)
            {
                Run = new PlayerRun(ownedDlcs: ownedDlcs);
                PlayerHost.Start("MainMenu");
            }

            /// <summary>The Steam user's save folder.</summary>
            public string SaveRoot
            {
                get { return Run.SavePath(string.Empty); }
            }

            /// <summary>The profile as saved, read from its file whatever scene is loaded.</summary>
            public SavedData_PlayerProfile SavedProfile(int profile)
            {
                return ES2.Load<SavedData_PlayerProfile>(PlayerRun.SaveRoot + "Profile" + profile + "/Profile.dis?tag=Profiles");
            }

            public string ProfileFolder(int profile)
            {
                return Run.SavePath("Profile" + profile);
            }

            public List<string> Loaded
            {
                get { return Run.Loaded; }
            }

            /// <summary>Loads the scene again, as starting the game anew.</summary>
            public void Restart()
            {
                PlayerHost.Start("MainMenu");
            }

            public void Do(params string[] commands)
            {
                Run.Do(commands);
            }

            public bool RunUntilLoaded(string scene, float seconds = 3f)
            {
                return Run.RunUntilLoaded(scene, seconds);
            }

            public void Dispose()
            {
                Run.Dispose();
            }
        }

        private static T The<T>() where T : UnityEngine.Object
        {
            return UnityEngine.Object.FindObjectOfType<T>();
        }

        private static bool Enabled(string button)
        {
            return PlayerHost.Find(button).GetComponent<UIButton>().isEnabled;
        }

        /// <summary>
        /// Profile 1 as a played game leaves it: a new game from the menu, whose start writes the
        /// quick save and day 1's checkpoint; then the game starts anew on the main menu.
        /// </summary>
        private static void PlayedProfile(Menu menu)
        {
            menu.Run.NewGame();
            menu.Restart();
        }

        private static void NewGameUpToTheModePage(Menu menu)
        {
            menu.Do("key Space", "click mainPage/NewGameButton", "click profilesPage/Slot1", "click profilesPage/validateBtn", "text InputField Alice");
        }

        #region Title screen

        [Fact]
        public void AnyKeyOnTheTitleScreenShowsTheMainPage()
        {
            using (Menu menu = new Menu())
            {
                Assert.False(The<MainMenuMainPage>()._IsVisible);

                menu.Do("key Space");

                Assert.True(The<MainMenuMainPage>()._IsVisible);
                Assert.False(Enabled("mainPage/ContinueButton"));
                Assert.False(Engine.QuitRequested);
            }
        }

        #endregion

        #region New game

        [Fact]
        public void ANewStoryGameWritesItsProfileAndPrefsAndHandsOverToTheLoadingScreen()
        {
            using (Menu menu = new Menu())
            {
                NewGameUpToTheModePage(menu);
                menu.Do("click StoryModeButton", "click difficultyPage/HardButton", "click difficultyPage/skipIntroToggle", "click difficultyPage/ValidateButton");

                Assert.True(menu.RunUntilLoaded("LoadingScreen"));
                Assert.True(File.Exists(Path.Combine(menu.ProfileFolder(1), "Profile.dis")));
                SavedData_PlayerProfile saved = menu.SavedProfile(1);
                Assert.Equal("Alice", saved.Name);
                Assert.Equal(2, saved.Difficulty);
                Assert.Equal(E_GameMode.Story, saved.GameMode);
                Assert.Equal(1, PlayerPrefs.GetInt("LoadProfileIndex"));
                Assert.Equal(-2, PlayerPrefs.GetInt("LoadCheckpointIndex"));
                Assert.Equal(0, PlayerPrefs.GetInt("SkipTuto"));
                Assert.Equal(0, PlayerPrefs.GetInt("EnableDog"));
                // The intro skipped, the loading screen goes straight to the game.
                Assert.Equal(1, PlayerPrefs.GetInt("SkipIntro"));
                Assert.Equal("Game", PlayerPrefs.GetString("SceneToLoad", ""));
            }
        }

        [Fact]
        public void ANameIsNeededToGoOnAndAnUsedSlotCannotBeTakenForANewGame()
        {
            using (Menu menu = new Menu())
            {
                PlayedProfile(menu);
                menu.Do("key Space", "click mainPage/NewGameButton", "click profilesPage/Slot1", "click profilesPage/validateBtn");

                Assert.Equal(-1, MenuLogic.Get().SelectedProfile);
                Assert.False(The<NameYourProfilePopup>()._Displayed);

                menu.Do("click profilesPage/Slot2", "click profilesPage/validateBtn", "text InputField ");

                Assert.Equal(2, MenuLogic.Get().SelectedProfile);
                Assert.True(The<NameYourProfilePopup>()._Displayed);
                Assert.False(The<MainMenuGameModePage>()._IsVisible);
            }
        }

        #endregion

        #region Custom difficulty and RNG modes

        [Fact]
        public void ACustomDifficultyIsSavedAndReadBack()
        {
            using (Menu menu = new Menu())
            {
                NewGameUpToTheModePage(menu);
                menu.Do("click StoryModeButton", "click difficultyPage/CustomButton");
                Assert.True(MenuLogic.Get()._DifficultyPopup._Displayed);
                Assert.False(Enabled("difficultyPopup/validateButton"));

                // Dragging a setting's gauge to 3/4 of its 0..2 range makes the difficulty custom.
                NGUIStandIn.Slide(PlayerHost.Find("StateGainMultiplier/gauge"), 0.75f);
                menu.Do("wait 0.5", "click difficultyPopup/validateButton");

                Assert.True(File.Exists(Path.Combine(menu.SaveRoot, "CustomDifficulty.dis")));
                Assert.Equal(-1, MenuLogic.Get()._DifficultyManager.Difficulty);

                menu.Restart();
                NewGameUpToTheModePage(menu);
                menu.Do("click StoryModeButton", "click difficultyPage/CustomButton");

                DifficultyManager manager = MenuLogic.Get()._DifficultyManager;
                float value = 0f;
                Assert.True(manager.HasSavedCustomSettings);
                Assert.Equal(-1, manager.Difficulty);
                Assert.True(manager.GetDifficultyModifier(E_DifficultyModifierID.StateGainMultiplier, ref value));
                Assert.Equal(1.5f, value);
                Assert.False(MenuLogic.Get()._DifficultyPopup._Displayed);
            }
        }

        [Fact]
        public void CancellingTheDifficultyPopupKeepsThePreviousDifficultyAndSavesNothing()
        {
            using (Menu menu = new Menu())
            {
                // Runtime custom values, set from the console on the title screen, come back when a
                // preset picked in the popup is cancelled.
                menu.Run.TypeDebugPassphrase();
                menu.Do("key F2", "SetDifficultyModifier StateGainMultiplier 1.5", "key F2");
                NewGameUpToTheModePage(menu);
                menu.Do("click StoryModeButton", "click difficultyPage/CustomButton", "click difficultyPopup/EasyButton", "click difficultyPopup/CancelButton");
                float value = 0f;
                Assert.Equal(-2, MenuLogic.Get()._DifficultyManager.Difficulty);
                Assert.True(MenuLogic.Get()._DifficultyManager.GetDifficultyModifier(E_DifficultyModifierID.StateGainMultiplier, ref value));
                Assert.Equal(1.5f, value);

                menu.Do("click difficultyPage/EasyButton", "click difficultyPage/CustomButton");
                NGUIStandIn.Slide(PlayerHost.Find("StateGainMultiplier/gauge"), 0.75f);

                // Drought 30 to 40 takes from Sun, then Sun back to 60 takes from Rain. Picking Normal
                // animates the stacked gauges back: Sun keeps its 60, but its gauge ends at 90.
                NGUIStandIn.Slide(PlayerHost.Find("DroughtWeather/DroughtGauge"), 0.4f);
                NGUIStandIn.Slide(PlayerHost.Find("DroughtWeather/SunGauge"), 1f);
                menu.Do("click difficultyPopup/NormalButton", "wait 0.5");
                Assert.Equal(0.9f, PlayerHost.Find("DroughtWeather/SunGauge").GetComponent<UISlider>().value, 2);

                menu.Do("click difficultyPopup/CancelButton");

                Assert.Equal(0, MenuLogic.Get()._DifficultyManager.Difficulty);
                Assert.False(File.Exists(Path.Combine(menu.SaveRoot, "CustomDifficulty.dis")));
            }
        }

        [Fact]
        public void TheRngOptionsAreSavedInTheProfileOnlyWhenValidated()
        {
            using (Menu menu = new Menu())
            {
                PlayedProfile(menu);
                menu.Do("key Space", "click mainPage/ContinueButton", "click profilesPage/Slot1", "click profilesPage/validateBtn");

                menu.Do("click saveFilesPage/RngOptionsButton", "click rngBoolModeToggle", "click rngOptionsPopup/CancelButton");
                Assert.False(menu.SavedProfile(1).UseAlternativeBoolRandom);

                menu.Do("click saveFilesPage/RngOptionsButton", "click rngBoolModeToggle", "click rngOptionsPopup/ValidateButton");
                Assert.True(menu.SavedProfile(1).UseAlternativeBoolRandom);
                Assert.Equal("Alice", menu.SavedProfile(1).Name);
            }
        }

        #endregion

        #region Delete a profile

        [Fact]
        public void AProfileIsDeletedFromDiskAfterConfirmation()
        {
            using (Menu menu = new Menu())
            {
                PlayedProfile(menu);
                menu.Do("key Space", "click mainPage/NewGameButton");
                Assert.True(Enabled("profilesPage/Slot1/deleteProfileBtn"));

                menu.Do("click profilesPage/Slot1/deleteProfileBtn", "click overwriteProfilePopup/CancelButton");
                Assert.True(Directory.Exists(menu.ProfileFolder(1)));

                menu.Do("click profilesPage/Slot1/deleteProfileBtn", "click overwriteProfilePopup/ValidateButton");
                Assert.False(Directory.Exists(menu.ProfileFolder(1)));
                Assert.True(Enabled("profilesPage/Slot1"));
            }
        }

        [Fact]
        public void EmptyProfileFoldersArePurgedAtStartOnlyInSlots0To2()
        {
            using (Menu menu = new Menu())
            {
                Directory.CreateDirectory(menu.ProfileFolder(1));
                Directory.CreateDirectory(menu.ProfileFolder(4));
                menu.Restart();

                Assert.False(Directory.Exists(menu.ProfileFolder(1)));
                Assert.True(Directory.Exists(menu.ProfileFolder(4)));
            }
        }

        #endregion

        #region Credits, quit

        [Fact]
        public void TheCreditsLeadBackToTheMainMenuAndEscapeSkipsThem()
        {
            using (Menu menu = new Menu())
            {
                menu.Do("key Space", "click mainPage/CreditsButton");

                Assert.Equal("Credits", PlayerPrefs.GetString("SceneToLoad", ""));
                Assert.True(menu.RunUntilLoaded("Credits"));
                // Escape skips the credits' movie as the intro's: the menu is back before the movie's end.
                menu.Do("key Escape");
                Assert.True(menu.Run.RunUntil(() => menu.Loaded.Count == 5, 3f));
                Assert.Equal(new[] { "MainMenu", "LoadingScreen", "Credits", "LoadingScreen", "MainMenu" }, menu.Loaded.ToArray());
            }
        }

        [Fact]
        public void QuitAsksFirstThenQuits()
        {
            using (Menu menu = new Menu())
            {
                menu.Do("key Space", "click mainPage/QuitButton", "click quitPopup/CancelButton");
                Assert.False(Engine.QuitRequested);

                menu.Do("click mainPage/QuitButton", "click quitPopup/ValidateButton");
                Assert.True(Engine.QuitRequested);
            }
        }

        #endregion

        #region Links and buy buttons

        [Fact]
        public void TheLinksAndTheDlcBuyButtonOpenTheirUrls()
        {
            using (Menu menu = new Menu())
            {
                menu.Do("key Space");
                foreach (string link in new[] { "Lorvizo", "Obnotra", "Facebook", "Discord", "Twitter", "Instagram", "Website" })
                    menu.Do("click " + link + "Button");
                menu.Do("click DLC_02_EndlessMode");
                // The data-privacy page's address comes from the analytics service, and there is none.
                menu.Do("click DataPrivacyButton");
                Assert.True(menu.Run.Logged("Failed to get data privacy url: No analytics service is available"));

                Assert.Equal(8, Engine.OpenedUrls.Count);
                Assert.Equal(8, Engine.OpenedUrls.Distinct().Count());
                Assert.Equal("https://studio.example/", Engine.OpenedUrls[0]);
                Assert.Equal("https://store.steampowered.com/app/" + EndlessDlc, Engine.OpenedUrls[7]);
                // The buy-game button is a demo's; the Steam build hides it.
                Assert.Null(PlayerHost.Find("BuyGameButton"));
            }
        }

        #endregion

        #region DLC gates

        [Fact]
        public void EndlessStaysLockedWithoutItsDlc()
        {
            using (Menu menu = new Menu())
            {
                NewGameUpToTheModePage(menu);
                Assert.False(Enabled("EndlessModeButton"));

                menu.Do("click EndlessModeButton");

                Assert.False(The<MainMenuDifficultyPage>()._IsVisible);
                Assert.Equal(E_GameMode.Story, MenuLogic.Get().GameMode);
                Assert.Equal("UI_MainMenu_DLC_02_EndlessMode_Locked_Off", PlayerHost.Find("DLC_02_EndlessMode").GetComponent<UIButton>().normalSprite);
                menu.Do("hover DLC_02_EndlessMode");
                Assert.Contains("[UITooltip] Endless mode: locked", PlayerHost.Show());
                Assert.Equal(0, PlayerPrefs.GetInt("EnableDog"));
            }
        }

        [Fact]
        public void OwningTheEndlessDlcOpensEndlessWhichSkipsTheTutorialAndIntro()
        {
            using (Menu menu = new Menu(EndlessDlc, DogDlc))
            {
                NewGameUpToTheModePage(menu);
                Assert.True(Enabled("EndlessModeButton"));

                Assert.Equal("UI_MainMenu_DLC_02_EndlessMode_Unlocked_Activated", PlayerHost.Find("DLC_02_EndlessMode").GetComponent<UIButton>().normalSprite);

                menu.Do("click EndlessModeButton");
                Assert.True(Enabled("difficultyPage/EnableDogToggle"));
                menu.Do("click difficultyPage/ValidateButton");

                Assert.True(menu.RunUntilLoaded("LoadingScreen"));
                Assert.Equal(E_GameMode.Endless, menu.SavedProfile(1).GameMode);
                Assert.Equal(1, PlayerPrefs.GetInt("SkipTuto"));
                Assert.Equal(1, PlayerPrefs.GetInt("SkipIntro"));
                Assert.Equal(1, PlayerPrefs.GetInt("EnableDog"));
                Assert.Equal("Game", PlayerPrefs.GetString("SceneToLoad", ""));
            }
        }

        #endregion
    }
}

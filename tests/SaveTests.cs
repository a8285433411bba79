/*
 * Checks the game's saving, loading, death and game-over flows end to end by driving a running
 * game through PlayerRun: each test starts a new game, clicks buttons or types console and
 * keyboard commands through Do, waits for scenes with the RunUntil helpers, then checks the save
 * files on disk, the loaded scenes and the managers' state. The private helpers read save sections
 * through ES2 using PlayerRun.SaveRoot, so a file can be checked in any scene, even after the Game
 * scene is gone. Managers are reached through their static Get accessors, so the order in which a
 * test changes state, saves, then reloads matters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Saving and loading a game, death and the game over: save and quit with the
    /// morning autosave and the day checkpoints, a save loaded into the Game scene,
    /// the GameOver scene and its endings, the demo and convention builds.
    /// </summary>
    public class SaveTests : IDisposable
    {
        // Debug mode (the pause key) is static: off again after each test.
        public void Dispose()
        {
            // xUnit builds a new SaveTests for each test and calls Dispose after it, so debug
            // inputs switched on by one test never leak into the next.
            TPDebug.EnableAllInputs(false);
        }

        /// <summary>
        /// The order matters: the reload test compares the loaded characters' names to this array
        /// in sequence.
        /// </summary>
        private static readonly string[] StartingCharacters = { "Blodeuwedd", "Eirik", "Kari", "Moira" };

        /// <summary>A section of a save file of the Steam user's folder, read whatever scene is loaded.</summary>
        private static T Saved<T>(string file, string tag)
        {
            // ES2 picks a section of a file by the "?tag=" suffix, e.g.
            // Saved<int>("Profile1/DeadInSave_002.dis", "CurrentDay") reads only the CurrentDay
            // entry of that checkpoint.
            return ES2.Load<T>(PlayerRun.SaveRoot + file + "?tag=" + tag);
        }

        private static Dictionary<string, SavedData_Character> SavedCharacters(string file)
        {
            // Reads the Characters section as a dictionary keyed by character id, as in ["Kari"]
            // below.
            return ES2.LoadDictionary<string, SavedData_Character>(PlayerRun.SaveRoot + file + "?tag=Characters");
        }

        private static CharacterEntity Character(string id)
        {
            return CharactersManager.Get().GetCharacter(id);
        }

        // Clicks the death popups away until the game leaves the Game scene or the time is up.
        private static void CloseDeathPopups(PlayerRun game, float seconds)
        {
            // t grows by 1 per round whether the round clicks or waits half a second, so seconds
            // is a count of rounds, not of game time: 3f allows at most three rounds. The loop
            // also stops as soon as GameOver has been loaded.
            for (float t = 0f; t < seconds && !game.Loaded.Contains("GameOver"); t += 1f)
            {
                // Show returns the visible screen as text, so the button is clicked only while a
                // death popup is actually up.
                if (PlayerHost.Show().Contains("CharacterDeathPopup/ContinueButton"))
                    game.Do("click CharacterDeathPopup/ContinueButton");
                else
                    game.Do("wait 0.5");
            }
        }

        #region Save and quit, autosave

        [Fact]
        public void SaveAndQuitWritesTheQuickSaveAndItsBackupThenGoesToTheMainMenu()
        {
            using (PlayerRun game = new PlayerRun())
            {
                game.NewGame();
                // Hunger is changed after the new game's first save, so finding 40 in the file
                // proves Save and quit wrote a fresh save.
                Character("Kari").SetStateValueFromId("Hunger", 40f);

                game.Do("click OptionsBtn", "click SaveAndQuitBtn");

                Assert.True(game.RunUntilLoaded("MainMenu"));
                // The menu is reached through the loading screen, and nothing else is loaded on
                // the way.
                Assert.Equal(new[] { "LoadingScreen", "MainMenu" }, game.Loaded);
                Assert.Equal("MainMenu", PlayerPrefs.GetString("SceneToLoad", string.Empty));
                // The test takes the first entry of StatesValues as the Hunger value it set.
                Assert.Equal(40f, SavedCharacters("Profile1/DeadInSave.dis")["Kari"].StatesValues[0]);
                // The backup "(1)" file must hold exactly the same text as the main save.
                Assert.Equal(File.ReadAllText(game.SavePath("Profile1/DeadInSave.dis")), File.ReadAllText(game.SavePath("Profile1/DeadInSave(1).dis")));
                Assert.True(File.Exists(game.SavePath("Global.dis")));
            }
        }

        [Fact]
        public void QuitLeavesTheLastSaveAsItWas()
        {
            using (PlayerRun game = new PlayerRun())
            {
                game.NewGame();
                // The file is read before Hunger changes, so any write by Quit would show up as a
                // different text.
                string saved = File.ReadAllText(game.SavePath("Profile1/DeadInSave.dis"));
                Character("Kari").SetStateValueFromId("Hunger", 40f);

                game.Do("click OptionsBtn", "click QuitBtn");

                Assert.True(game.RunUntilLoaded("MainMenu"));
                Assert.Equal(saved, File.ReadAllText(game.SavePath("Profile1/DeadInSave.dis")));
            }
        }

        [Fact]
        public void EachMorningSavesAndKeepsADayCheckpointUnlessIronMan()
        {
            using (PlayerRun game = new PlayerRun())
            {
                game.NewGame();
                // A new game already writes the day 1 checkpoint.
                Assert.True(File.Exists(game.SavePath("Profile1/DeadInSave_001.dis")));

                DayManager.Get().Load(2, 0);
                // StartDay, after moving to the morning of day 2, is what triggers the morning
                // autosave checked below.
                DayManager.Get().StartDay();

                Assert.Equal(2, Saved<int>("Profile1/DeadInSave_002.dis", "CurrentDay"));
                Assert.Equal(2, Saved<int>("Profile1/DeadInSave.dis", "CurrentDay"));
                // The log line must match exactly, including the full path built from SaveRoot.
                Assert.True(game.Logged("Day 2 checkpoint save on " + PlayerRun.SaveRoot + "Profile1/DeadInSave_002.dis"));
            }
            using (PlayerRun game = new PlayerRun())
            {
                // A second run in the same test: in iron man mode only the main save is updated.
                game.NewGame(ironMan: true);

                DayManager.Get().Load(2, 0);
                DayManager.Get().StartDay();

                Assert.Equal(2, Saved<int>("Profile1/DeadInSave.dis", "CurrentDay"));
                // No checkpoint file at all, not even day 1's, may exist in the profile folder.
                Assert.Empty(Directory.GetFiles(game.SavePath("Profile1"), "DeadInSave_*"));
            }
        }

        [Fact]
        public void NothingIsSavedWhileTimeAdvancesNorAfterTheGameIsOver()
        {
            using (PlayerRun game = new PlayerRun())
            {
                game.NewGame();
                string saved = File.ReadAllText(game.SavePath("Profile1/DeadInSave.dis"));

                game.Do("click AdvanceTimeBtn");
                Assert.True(DayManager.Get()._AdvancingTime);
                // Save is called directly while time is advancing; it must be refused and flagged
                // rather than write.
                SaveManager.Get().Save();

                Assert.True(SaveManager.Get()._SaveBlocked);
                Assert.Equal(saved, File.ReadAllText(game.SavePath("Profile1/DeadInSave.dis")));
            }
            using (PlayerRun game = new PlayerRun())
            {
                game.NewGame();
                string saved = File.ReadAllText(game.SavePath("Profile1/DeadInSave.dis"));

                // With game-over information already set, Save and quit still leads to the main
                // menu but the save file keeps its previous text.
                Logic.Get().GameOverInfos = DataGameOverInfos.CreateBadGameOverInfos(1, "AllCharactersDead");
                game.Do("click OptionsBtn", "click SaveAndQuitBtn");

                Assert.True(game.RunUntilLoaded("MainMenu"));
                Assert.Equal(saved, File.ReadAllText(game.SavePath("Profile1/DeadInSave.dis")));
            }
        }

        #endregion

        #region A save loaded into the Game scene

        [Fact]
        public void ASaveLoadedIntoTheGameSceneRestoresTheDayTheCharactersTheRoomsTheCampAndTheInventory()
        {
            using (PlayerRun game = new PlayerRun())
            {
                game.NewGame();
                DayManager.Get().Load(3, 1);
                CharacterEntity kari = Character("Kari");
                kari.SetStateValueFromId("Hunger", 40f);
                kari.AddTrait("Gentleman");
                // Picks the first real room that is neither explored nor unreachable, so exploring
                // it changes something the reload can reveal.
                Room room = LevelData.Get()._Rooms.Cast<Room>().First(r => r != null && !r._IsExplored && r.RoomType != E_RoomType.Unreachable);
                // Giving the room its full exploration value makes it explored.
                LevelData.Get().SetRoomExplorationValue(ref room, room._ExplorationNeededValue);
                // The position is kept because the reloaded room is a new object, found again with
                // GetRoomAtPos.
                Vector2Int roomPos = room.MapPosition;
                Logic.Get().GetCampEntity("Workshop").Condition = 42f;
                Inventory.Get().AddItem("Rope", 7);
                // The total is read after adding, since the new game may already hold rope; the
                // reload is compared to this total, not to 7.
                int rope = Inventory.Get().GetItemQuantity("Rope");
                // Moira's slot is recorded to check that the reload puts her back in the same
                // slot.
                string slot = Character("Moira")._SavedData.SlotId;
                game.Do("click OptionsBtn", "click SaveAndQuitBtn");
                Assert.True(game.RunUntilLoaded("MainMenu"));

                // Continue loads the quick save from the main menu.
                game.Continue();

                Assert.True(SaveManager.Get()._LoadedGame);
                Assert.False(SaveManager.Get()._LoadFailed);
                Assert.Equal(3, DayManager.Get()._DayNumber);
                Assert.Equal(1, DayManager.Get()._TimeOfDay);
                Assert.Equal(StartingCharacters, CharactersManager.Get()._Characters.Select(c => c.name));
                Assert.Equal(40f, Character("Kari").GetStateValueFromId("Hunger"));
                Assert.True(Character("Kari")._SavedData.Traits.ContainsKey("Gentleman"));
                Assert.Equal(slot, Character("Moira")._SavedData.SlotId);
                Assert.True(LevelData.Get().GetRoomAtPos(roomPos)._IsExplored);
                Assert.Equal(42f, Logic.Get().GetCampEntity("Workshop").Condition);
                Assert.Equal(rope, Inventory.Get().GetItemQuantity("Rope"));
            }
        }

        [Fact]
        public void ADayCheckpointChosenInTheMenuLoadsThatDayAndTheLaterSavesGo()
        {
            using (PlayerRun game = new PlayerRun())
            {
                game.NewGame();
                DayManager.Get().Load(2, 0);
                // The final check that DeadInSave_002.dis is gone only means something if this
                // save wrote it.
                SaveManager.Get().Save(true);

                // Day 1 from the menu's checkpoints (copies of one button, each telling its day); the later saves go.
                PlayerHost.Start("MainMenu");
                // Opens profile 1's saves from the main menu's Continue page.
                game.Do("key Space", "click mainPage/ContinueButton", "click profilesPage/Slot1", "click profilesPage/validateBtn");
                // Takes the first shown "Info" label whose text contains "1" and clicks its
                // parent, the checkpoint button itself.
                GameObject day1 = Engine.AllGameObjects().First(go => go.name == "Info" && PlayerHost.IsShown(go) && go.GetComponent<UILabel>().text.Contains("1")).transform.parent.gameObject;
                game.Do("click " + PlayerHost.PathOf(day1));
                // Confirming the popup deletes the saves made after the chosen day.
                game.Do("click saveFilesPage/validateBtn", "click deleteSubsequentSavesPopup/ValidateButton");
                Assert.True(game.RunUntilGameReady());
                Assert.False(SaveManager.Get()._LoadFailed);
                Assert.Equal(1, DayManager.Get()._DayNumber);
                Assert.False(File.Exists(game.SavePath("Profile1/DeadInSave_002.dis")));
            }
        }

        #endregion

        #region The developers' quick launch

        [Fact]
        public void TheQuickLaunchLoadsTheLastSaveOfTheProfileTypedAndAMissingDayFailsBackToTheMainMenu()
        {
            using (PlayerRun game = new PlayerRun())
            {
                game.NewGame();
                DayManager.Get().Load(3, 1);
                Logic.Get().GetCampEntity("Workshop").Condition = 42f;
                game.Do("click OptionsBtn", "click SaveAndQuitBtn");
                Assert.True(game.RunUntilLoaded("MainMenu"));

                // Cleared so the scene list checked below starts at the quick launch menu.
                game.Loaded.Clear();
                PlayerHost.Start("TempLoadingMenu");
                // Checkpoint -1 with "Load last save" loads the profile's main save rather than a
                // day checkpoint.
                game.Do("text ProfileID 1", "text CheckpointID -1", "click Load last save");

                // Waits up to 20 seconds for the Game scene and for the game logic to have
                // started.
                Assert.True(game.RunUntil(() => game.Loaded.Contains("Game") && Logic.Get()._IsStarted, 20f));
                Assert.Equal(new[] { "TempLoadingMenu", "LoadingScreen", "Game" }, game.Loaded.ToArray());
                Assert.True(SaveManager.Get()._LoadedGame);
                Assert.Equal(3, DayManager.Get()._DayNumber);
                Assert.Equal(42f, Logic.Get().GetCampEntity("Workshop").Condition);

                PlayerHost.Start("TempLoadingMenu");
                // Day 5 has no checkpoint in this profile, so this load must fail.
                game.Do("text ProfileID 1", "text CheckpointID 5", "click Load");
                Assert.True(game.RunUntilGameReady());
                Assert.True(SaveManager.Get()._LoadFailed);
                // The failure is reported in the load information with the checkpoint file name,
                // the day and the profile.
                Assert.Contains("DeadInSave_005.dis) of day 5 in profile 1: [c][FF0000]FAILURE", SaveManager.Get()._LoadInfos);
                Assert.False(Logic.Get()._IsStarted);
                Assert.True(Logic.Get().CustomDebug.FatalErrorPopup._Displayed);
                // Cleared so that reaching MainMenu after OK is seen afresh.
                game.Loaded.Clear();
                game.Do("click FatalErrorPopup/Panel/OkButton");
                Assert.True(game.RunUntilLoaded("MainMenu"));
            }
        }

        #endregion

        #region Death, game over and the endings

        [Fact]
        public void WhenEveryCharacterDiesTheGameOverSceneShowsTheBadEndAndTheEndingsThenTheMainMenu()
        {
            using (PlayerRun game = new PlayerRun())
            {
                game.NewGame();
                // The console sets a state to its maximum outside the log: the side bar's gauge of
                // that state ends its tween there and finalises the death.
                game.TypeDebugPassphrase();
                game.Do("key F2", "SetStateValueFromId Kari Injury 100", "Hide", "wait 1");
                // Kari's death popup names injury as the cause.
                Assert.Contains("CharacterDeathPopup/deathCauseLbl: DeathCause_Injury", PlayerHost.Show());
                CloseDeathPopups(game, 3f);
                Assert.False(Logic.Get()._GameIsOver);
                // The dead character leaves the active list but keeps saved data with its cause of
                // death.
                Assert.Equal(new[] { "Blodeuwedd", "Eirik", "Moira" }, CharactersManager.Get()._Characters.Select(c => c.name));
                Assert.Equal("Injury", CharactersManager.Get()._CharactersSavedData["Kari"].Statistics.DeathCause);

                // The three others die of hunger in one console session; the longer loop below
                // leaves time for every popup.
                game.Do("key F2", "SetStateValueFromId Blodeuwedd Hunger 100", "SetStateValueFromId Eirik Hunger 100", "SetStateValueFromId Moira Hunger 100", "Hide");
                CloseDeathPopups(game, 20f);

                Assert.True(game.RunUntilLoaded("GameOver"));
                game.Do("wait 2");
                string screen = PlayerHost.Show();
                Assert.Contains("badEndPopup/causeLbl: BadEndPopup_Cause_AllCharactersDead", screen);
                // Reaching the GameOver scene this way writes no GameOverSave.dis.
                Assert.False(File.Exists(game.SavePath("GameOverSave.dis")));

                game.Do("click badEndPopup/charactersBtn");
                // There are four ending pages, one per starting character including the dead Kari,
                // and the first shows a hunger death.
                Assert.Contains("charactersEndingPopup/pageLbl: 1/4", PlayerHost.Show());
                Assert.Contains("charactersEndingPopup/endingLbl: DeathCause_Hunger", PlayerHost.Show());
                // The right arrow key moves to the next page.
                game.Do("key RightArrow");
                Assert.Contains("charactersEndingPopup/pageLbl: 2/4", PlayerHost.Show());
                game.Do("click charactersEndingPopup/closeBtn", "click badEndPopup/continueBtn");

                Assert.True(game.RunUntilLoaded("MainMenu"));
                // After the bad end the scene to load is again the main menu.
                Assert.Equal("MainMenu", PlayerPrefs.GetString("SceneToLoad", string.Empty));
            }
        }

        [Fact]
        public void ANeutralEndPlaysTheEndVideosAndTheCharactersEndingsThenTheCredits()
        {
            using (PlayerRun game = new PlayerRun())
            {
                game.NewGame();
                // Nothing in the game's code sets a neutral end; the test does it as that code would.
                Logic.Get().GameOverInfos = new DataGameOverInfos { GameOverType = DataGameOverInfos.E_GameOverType.NeutralEnd, DaySurvived = 1 };
                // GameOver uses the GameOverInfos set just before, so the order of these two lines
                // matters.
                Logic.Get().GameOver();

                Assert.True(game.RunUntilLoaded("GameOver"));
                // The end videos come first; the endings popup appears within 10 seconds.
                Assert.True(game.RunUntil(() => PlayerHost.Show().Contains("charactersEndingPopup/pageLbl: 1/4"), 10f));
                Assert.Contains("charactersEndingPopup/endingLbl: CharacterEnding_Blodeuwedd_00", PlayerHost.Show());
                game.Do("click charactersEndingPopup/closeBtn");

                // Closing the endings leads to the credits rather than the main menu.
                Assert.True(game.RunUntilLoaded("Credits", 10f));
                Assert.Equal("Credits", PlayerPrefs.GetString("SceneToLoad", string.Empty));
            }
        }

        #endregion

        #region Demo and convention builds

        [Fact]
        public void InADemoTheAfternoonOfDayFiveEndsTheRunWithTheDemoGameOverAndItsSaveGoesStraightThere()
        {
            using (PlayerRun game = new PlayerRun(build: "Demo"))
            {
                game.NewGame();
                // The "Demo" build turns on the demo manager.
                Assert.True(DemoManager.Get()._Demo);
                DayManager.Get().Load(5, 0);

                // Advancing from the morning of day 5 reaches the afternoon, which ends the demo
                // run.
                game.Do("click AdvanceTimeBtn");

                Assert.True(game.RunUntilLoaded("GameOver", 30f));
                // The save written at the end holds time of day 1, so loading it lands at that
                // point.
                Assert.Equal(1, Saved<int>("Profile1/DeadInSave.dis", "CurrentTimeOfDay"));
                game.Do("wait 2");
                Assert.Contains("badEndPopup/causeLbl: BadEndPopup_Cause_Demo", PlayerHost.Show());

                // The save of the demo's end, loaded, goes to the demo game over before the game loads.
                game.Log.Clear();
                game.Continue();
                Assert.True(game.RunUntilLoaded("GameOver"));
                // No "Characters loaded" message shows the demo game over was reached before the
                // game itself loaded.
                Assert.False(game.Logged("Characters loaded"));
                game.Do("wait 2");
                Assert.Contains("badEndPopup/causeLbl: BadEndPopup_Cause_Demo", PlayerHost.Show());
            }
        }

        [Fact]
        public void AConventionBuildNeitherLoadsNorSavesAndPlaysItsAttractVideoAndItsRestartButtonPlaysAnew()
        {
            using (PlayerRun game = new PlayerRun(build: "Convention"))
            {
                game.NewGame();
                // The convention build writes no save or checkpoint anywhere in the data folder,
                // nor the global file.
                Assert.Empty(Directory.GetFiles(game.DataFolder, "DeadInSave*", SearchOption.AllDirectories));
                Assert.False(File.Exists(game.SavePath("Global.dis")));

                // The attract video plays over the paused game.
                game.Do("click playVideoButton");
                Assert.True(game.Logged("Start playing movie"));
                Assert.True(Logic.Get().PopupsRef.PausePopup_GC._Visible);
                // Space and the pause popup's Continue button return from the video to the game.
                game.Do("key Space", "click PausePopup_GC/ContinueButton");

                game.Do("click restartButton");
                // Restart loads the Game scene again; the wait ends once the new game has started.
                Assert.True(game.RunUntil(() => game.Loaded.Contains("Game") && Logic.Get()._IsStarted, 20f));

                game.Do("click OptionsBtn", "click SaveAndQuitBtn");
                Assert.True(game.RunUntilLoaded("MainMenu"));
                // Even Save and quit leaves no save file in this build.
                Assert.Empty(Directory.GetFiles(game.DataFolder, "DeadInSave*", SearchOption.AllDirectories));
            }
        }

        #endregion
    }
}

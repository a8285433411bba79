using System;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    /// <summary>The Game scene: a game's start (job 13), the tutorial (job 42) and moving around the
    /// camp with the HUD (job 35).</summary>
    public class GameSceneTests : IDisposable
    {
        // Debug mode (the pause key) is static: off again after each test.
        public void Dispose()
        {
            TPDebug.EnableAllInputs(false);
        }

        private static readonly string[] StartingCharacters = { "Blodeuwedd", "Eirik", "Kari", "Moira" };

        // Plays the Game scene as the editor does, with the given PlayerPrefs ("Key=1").
        private static void StartGame(params string[] prefs)
        {
            foreach (string pref in prefs)
                PlayerPrefs.SetInt(pref.Split('=')[0], int.Parse(pref.Split('=')[1]));
            PlayerHost.Start("Game");
            PlayerHost.Execute("wait 2");
        }

        // A new Story game from the main menu with its intro and tutorial, past its first dialogue
        // (DialogueTests): the camp as the player gets it.
        private static void StartInCamp(PlayerRun run)
        {
            run.NewGame(tutorial: true, intro: true);
            DialogueTests.PlayTheFirstDialogue();
        }

        private static bool Flag(string id)
        {
            return GameFlags.Get().GetFlag(id).value;
        }

        // A room as the level file writes it: "c" the camp, "!" out of reach, else type; then severity.
        private static string Code(Room room)
        {
            return room.RoomType == E_RoomType.Camp ? "c" : (room.RoomType == E_RoomType.Unreachable ? "!"
                : char.ToLowerInvariant(room.RoomType.ToString()[0]).ToString()) + room.Severity.ToString();
        }

        private static int Screen
        {
            get { return Logic.Get().CampRoom._CurrentScreenIndex; }
        }

        [Fact]
        public void ANewGameStartsFromTheCharactersTheLevelAndTheCamp()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartGame();

                Assert.True(run.Logged("Trying to load a Game but profile not found. New Game with debug profile meta"));
                foreach (string step in new[] { "Characters loaded", "Level loaded", "Entities distribution", "Game loading done", "Total loading" })
                    Assert.True(run.Logged(step), step);
                Assert.True(Logic.Get()._IsStarted);

                // Every character of Constants gets its data; the starting ones are in the camp.
                Assert.Equal(Constants.__ENTITY_ALLCHARACTERS_IDS.OrderBy(id => id), CharactersManager.Get()._CharactersSavedData.Keys.OrderBy(id => id));
                Assert.Equal(StartingCharacters, CharactersManager.Get()._Characters.Select(c => c.name));
                Assert.All(CharactersManager.Get()._Characters, c => Assert.Equal("Shelter", c.CurrentSlot._OwnerEntity.name));

                // The rooms are the level file's, the camp is the current room, and the story
                // distribution placed all its entities.
                string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Scenes", "Game", "LevelStory.txt")).Where(l => !l.StartsWith("//")).ToArray();
                Room[,] rooms = LevelData.Get()._Rooms;
                Assert.Equal(lines.Length, rooms.GetLength(1));
                for (int y = 0; y < lines.Length; y++)
                    Assert.Equal(lines[y], string.Join(" ", Enumerable.Range(0, rooms.GetLength(0)).Select(x => Code(rooms[x, y]))));
                Assert.Same(Logic.Get().CampRoom, Logic.Get().CurrentRoom);
                Assert.True(Logic.Get().CampRoom._IsExplored);
                int distributed = rooms.Cast<Room>().Where(r => r != null).Sum(r => r._EntitiesAsString.Count);
                Assert.Equal(DataLookup.__EntitiesDistribution.Values.Sum(d => d._AmountPerSeverity.Sum()), distributed);
                Assert.Equal(1, DayManager.Get()._DayNumber);

                // The camp HUD shows the characters in the Shelter's slots by name.
                string screen = PlayerHost.Show();
                foreach (string id in StartingCharacters)
                    Assert.Contains("Shelter/Slot" + Array.IndexOf(StartingCharacters, id) + "/characterNameLbl: Entity_Name_" + id, screen);

                // Without a profile and without the intro's quick start, nothing is saved.
                Assert.False(run.Logged("Quick save on"));
            }
        }

        [Fact]
        public void ANewGameFromTheMainMenuPlaysItsFirstDialogueAdvancesTimeAndLoadsBack()
        {
            using (PlayerRun run = new PlayerRun())
            {
                run.NewGame(intro: true);
                Assert.False(SaveManager.Get()._LoadFailed);
                Assert.Contains("Loading Profile 1 meta: [c][00FF00]DONE", SaveManager.Get()._LoadInfos);
                DialogueTests.PlayTheFirstDialogue();

                Assert.True(File.Exists(run.SavePath("Profile1/DeadInSave.dis")));
                Assert.True(File.Exists(run.SavePath("Profile1/DeadInSave_001.dis")));
                string skills = string.Join(" ", CharactersManager.Get().GetCharacter("Kari")._SavedData.Skills);
                Room room = LevelData.Get()._Rooms.Cast<Room>().First(r => r != null && r._EntitiesAsString.Count > 0);
                string[] entities = room._EntitiesAsString.ToArray();
                run.Do("click AdvanceTimeBtn");
                Assert.True(run.RunUntil(() => DayManager.Get()._TimeOfDay == 1 && !DayManager.Get()._AdvancingTime, 30f));

                run.Log.Clear();
                run.Continue();

                Assert.True(SaveManager.Get()._LoadedGame);
                Assert.False(SaveManager.Get()._LoadFailed);
                Assert.False(run.Logged("Entities distribution"));
                Assert.Equal(StartingCharacters, CharactersManager.Get()._Characters.Select(c => c.name));
                Assert.Equal(skills, string.Join(" ", CharactersManager.Get().GetCharacter("Kari")._SavedData.Skills));
                Assert.Equal(entities, LevelData.Get().GetRoomAtPos(room.MapPosition)._EntitiesAsString);
            }
        }

        [Fact]
        public void WithoutAProfileTheQuickStartCannotSave()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartGame("SkipIntro=1");

                Assert.True(Logic.Get()._IsStarted);
                Assert.True(Logic.Get().CustomDebug.FatalErrorPopup._Displayed);
                Assert.Contains("FatalErrorPopup/Panel/InputField: Saving - Error", PlayerHost.Show());
                Assert.False(Directory.GetFiles(run.DataFolder, "DeadInSave*", SearchOption.AllDirectories).Any());
            }
        }

        [Fact]
        public void TheTutorialStartsOnANewStoryGame()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartInCamp(run);

                Assert.True(Flag("MISC_Tutorial_Introduction"));
                Assert.True(Flag("MISC_Tutorial_LightFire"));
                Assert.True(Flag("MISC_Tutorial_DisableNext"));
                Assert.False(Flag("MISC_Tutorial_DestroyAll"));
                Assert.False(Logic.Get().ButtonsRef.AdvanceTimeBtn.isEnabled);
                Assert.False(Logic.Get().ButtonsRef.EndDayBtn.isEnabled);
            }
        }

        [Fact]
        public void SkipTutoEndsTheTutorialBeforeItStarts()
        {
            using (PlayerRun run = new PlayerRun())
            {
                run.NewGame();

                Assert.True(Flag("MISC_Tutorial_DestroyAll"));
                Assert.False(Flag("MISC_Tutorial_Introduction"));
                Assert.False(Flag("MISC_Tutorial_DisableNext"));
                Assert.True(Logic.Get().ButtonsRef.AdvanceTimeBtn.isEnabled);
            }
        }

        [Fact]
        public void ArrowKeysAndScreenButtonsScrollTheCamp()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartInCamp(run);
                Assert.Equal(0, Screen);

                PlayerHost.Execute("key LeftArrow");
                Assert.Equal(0, Screen);
                PlayerHost.Execute("key RightArrow");
                PlayerHost.Execute("wait 2");
                Assert.Equal(1, Screen);
                Assert.Equal(Logic.Get().CampRoom.transform.Find("Content/Screen1").position.x, ParallaxScrollingCam.Get()._posScrollOffset.x, 2);
                Assert.True(Flag("MISC_CampRoom_CurrentScreen_1"));

                PlayerHost.Execute("key UpArrow");
                PlayerHost.Execute("wait 2");
                Assert.Equal(2, Screen);
                PlayerHost.Execute("click CampScreenBtns/Screen4");
                PlayerHost.Execute("wait 2");
                Assert.Equal(4, Screen);
                PlayerHost.Execute("key RightArrow");
                PlayerHost.Execute("wait 2");
                Assert.Equal(4, Screen);
                Assert.True(Logic.Get().ButtonsRef.CampScreenBtns[4].Selected);
            }
        }

        [Fact]
        public void CtrlTogglesTheSideBarAndRightClickTheFastForward()
        {
            using (PlayerRun run = new PlayerRun())
            {
                run.NewGame();
                CharactersSideBar sideBar = Logic.Get().CampHudMiscRef.CharactersSideBar;
                bool shown = sideBar._Displayed;

                PlayerHost.Execute("key LeftControl");
                Assert.NotEqual(shown, sideBar._Displayed);
                Assert.Equal(sideBar._Displayed, Flag("MISC_CharacterSideBar_Displayed"));
                PlayerHost.Execute("key RightControl");
                Assert.Equal(shown, sideBar._Displayed);

                // Fast forward can change while time advances, not in the idle camp after.
                PlayerHost.Execute("key Alpha1");
                PlayerHost.Execute("click WaterSupplies/Slot0");
                PlayerHost.Execute("click AdvanceTimeBtn");
                Engine.PressMouse(1);
                PlayerHost.Execute("wait 0.5");
                Assert.True(FastForwardManager.Get()._FastForward);
                PlayerHost.Execute("click DisableFastForwardButton");
                Assert.False(FastForwardManager.Get()._FastForward);
                PlayerHost.Execute("click EnableFastForwardButton");
                Assert.True(FastForwardManager.Get()._FastForward);
                Assert.True(run.RunUntil(() => !DayManager.Get()._AdvancingTime, 60));
                Assert.False(FastForwardManager.Get()._FastForward);
                Engine.PressMouse(1);
                PlayerHost.Execute("wait 0.5");
                Assert.False(FastForwardManager.Get()._FastForward);
            }
        }

        [Fact]
        public void ThePausePopupHoldsTheCampUntilContinue()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartInCamp(run);
                // In debug mode, P opens the pause popup.
                run.TypeDebugPassphrase();
                int screen = Screen;
                PlayerHost.Execute("key P");
                PlayerHost.Execute("wait 1");
                Assert.True(Logic.Get().PopupsRef.PausePopup_GC._Visible);

                PlayerHost.Execute("key RightArrow");
                Assert.Equal(screen, Screen);
                bool shown = Logic.Get().CampHudMiscRef.CharactersSideBar._Displayed;
                PlayerHost.Execute("key LeftControl");
                Assert.Equal(shown, Logic.Get().CampHudMiscRef.CharactersSideBar._Displayed);

                PlayerHost.Execute("click ContinueButton");
                PlayerHost.Execute("wait 1");
                Assert.False(Logic.Get().PopupsRef.PausePopup_GC._Visible);
                PlayerHost.Execute("key RightArrow");
                PlayerHost.Execute("wait 2");
                Assert.Equal(screen + 1, Screen);
            }
        }
    }
}

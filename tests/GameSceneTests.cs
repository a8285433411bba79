/*
 * Plays the Game scene end to end through PlayerHost: a game's loading, saving and reloading, the
 * tutorial's first two days, and moving around the camp with its HUD. A game starts one of three
 * ways: StartGame uses the quick launch with PlayerPrefs and no profile, NewGame uses the main
 * menu, and StartInCamp uses the menu with the intro and tutorial plus the first dialogue. Tests
 * then click, drag, press keys and wait, checking Logic, DayManager, CharactersManager, LevelData,
 * game flags and the text of PlayerHost.Show. Shows, Advance, Drag and SideBarOrder wrap the
 * recurring steps. Dispose turns debug mode off after each test.
 */
using System;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    /// <summary>The Game scene: a game's start, the tutorial and moving around the
    /// camp with the HUD.</summary>
    public class GameSceneTests : IDisposable
    {
        // Debug mode (the pause key) is static: off again after each test.
        public void Dispose()
        {
            // xUnit creates a new instance for each test and disposes it afterwards, so this runs
            // once per test.
            TPDebug.EnableAllInputs(false);
        }

        /// <summary>
        /// The order matters. It is compared in sequence with the loaded characters, and each
        /// name's index is its Shelter slot, e.g. Kari is in Slot2.
        /// </summary>
        private static readonly string[] StartingCharacters = { "Blodeuwedd", "Eirik", "Kari", "Moira" };

        // A game without a profile from the developers' quick launch, with the given
        // PlayerPrefs ("Key=1"): TempLoadingMenu → LoadingScreen → Game.
        private static void StartGame(params string[] prefs)
        {
            // Each pref is split at '=', so "SkipIntro=1" becomes SetInt("SkipIntro", 1). A pref
            // without '=' or with a non-number value throws.
            foreach (string pref in prefs)
                PlayerPrefs.SetInt(pref.Split('=')[0], int.Parse(pref.Split('=')[1]));
            PlayerHost.Start("TempLoadingMenu");
            PlayerHost.Execute("click New Game (no profile)");
            PlayerHost.Execute("wait 2");
        }

        // A new Story game from the main menu with its intro and tutorial, past its first dialogue
        // (DialogueTests): the camp as the player gets it.
        private static void StartInCamp(PlayerRun run)
        {
            // Both the tutorial and the intro are on, unlike the plain NewGame other tests use.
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
            // The camp gives just "c". Unreachable rooms give "!" and every other room gives the
            // lowercase first letter of its type name, each followed by its severity.
            return room.RoomType == E_RoomType.Camp ? "c" : (room.RoomType == E_RoomType.Unreachable ? "!"
                : char.ToLowerInvariant(room.RoomType.ToString()[0]).ToString()) + room.Severity.ToString();
        }

        private static int Screen
        {
            // The camp room's current screen index, starting at 0.
            get { return Logic.Get().CampRoom._CurrentScreenIndex; }
        }

        [Fact]
        public void ANewGameStartsFromTheCharactersTheLevelAndTheCamp()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartGame();

                // No profile exists, so the game falls back to a new game with debug profile meta.
                Assert.True(run.Logged("Trying to load a Game but profile not found. New Game with debug profile meta"));
                // Each loading step is asserted with its own text as the failure message.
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
                // The entity strings across all non-null rooms must add up to every distribution's
                // amounts per severity, so the story distribution placed everything.
                int distributed = rooms.Cast<Room>().Where(r => r != null).Sum(r => r._EntitiesAsString.Count);
                Assert.Equal(DataLookup.__EntitiesDistribution.Values.Sum(d => d._AmountPerSeverity.Sum()), distributed);
                Assert.Equal(1, DayManager.Get()._DayNumber);

                // The camp HUD shows the characters in the Shelter's slots by name.
                string screen = PlayerHost.Show();
                // The slot number comes from the character's position in StartingCharacters.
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
                // Unlike StartGame, this goes through profile 1, so its meta loads and saving
                // works.
                run.NewGame(intro: true);
                Assert.False(SaveManager.Get()._LoadFailed);
                Assert.Contains("Loading Profile 1 meta: [c][00FF00]DONE", SaveManager.Get()._LoadInfos);
                DialogueTests.PlayTheFirstDialogue();

                Assert.True(File.Exists(run.SavePath("Profile1/DeadInSave.dis")));
                Assert.True(File.Exists(run.SavePath("Profile1/DeadInSave_001.dis")));
                // Kari's skills and the entities of the first room holding any are snapshotted
                // before time advances, for comparison after the reload.
                string skills = string.Join(" ", CharactersManager.Get().GetCharacter("Kari")._SavedData.Skills);
                Room room = LevelData.Get()._Rooms.Cast<Room>().First(r => r != null && r._EntitiesAsString.Count > 0);
                string[] entities = room._EntitiesAsString.ToArray();
                run.Do("click AdvanceTimeBtn");
                // Waits, up to 30, until the time of day is 1 and no longer advancing.
                Assert.True(run.RunUntil(() => DayManager.Get()._TimeOfDay == 1 && !DayManager.Get()._AdvancingTime, 30f));

                // The log is cleared so the check below sees only what the reload wrote.
                run.Log.Clear();
                run.Continue();

                Assert.True(SaveManager.Get()._LoadedGame);
                Assert.False(SaveManager.Get()._LoadFailed);
                // A loaded game restores its rooms rather than distributing entities again.
                Assert.False(run.Logged("Entities distribution"));
                Assert.Equal(StartingCharacters, CharactersManager.Get()._Characters.Select(c => c.name));
                Assert.Equal(skills, string.Join(" ", CharactersManager.Get().GetCharacter("Kari")._SavedData.Skills));
                Assert.Equal(entities, LevelData.Get().GetRoomAtPos(room.MapPosition)._EntitiesAsString);
            }
        }

        /// <summary>
        /// With SkipIntro set, the quick launch tries to save with no profile. That shows the fatal
        /// error popup with a saving error, and no DeadInSave file exists anywhere under the data
        /// folder.
        /// </summary>
        [Fact]
        public void WithoutAProfileTheQuickStartCannotSave()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartGame("SkipIntro=1");

                Assert.True(Logic.Get()._IsStarted);
                // The quick launch's LocalizationLoader loaded the table: the HUD shows its texts.
                Assert.Contains("TimeOfDayLabel: Morning", PlayerHost.Show());
                Assert.True(Logic.Get().CustomDebug.FatalErrorPopup._Displayed);
                Assert.Contains("FatalErrorPopup/Panel/InputField: Saving - Error", PlayerHost.Show());
                Assert.False(Directory.GetFiles(run.DataFolder, "DeadInSave*", SearchOption.AllDirectories).Any());
            }
        }

        // The tutorial's elements on screen, by their step ("Tuto_<id>"), each with its title when it
        // has one.
        private static void Shows(params string[] steps)
        {
            // The visible objects named "Tuto_" have that five-letter prefix cut off, and the
            // sorted set must equal the sorted steps exactly. So Shows() with no steps asserts
            // that nothing of the tutorial is on screen. Titles are checked up to the line's end
            // for every step except those starting with "GoTo".
            string screen = PlayerHost.Show();
            string[] shown = Engine.AllGameObjects().Where(go => go.name.StartsWith("Tuto_") && PlayerHost.IsShown(go)).Select(go => go.name.Substring(5)).OrderBy(id => id).ToArray();
            Assert.Equal(steps.OrderBy(id => id), shown);
            foreach (string step in steps.Where(id => !id.StartsWith("GoTo")))
                Assert.Contains("Tuto_" + step + "/TitleLbl: " + DataLookup.GetTutoTitle(step) + "\n", screen);
        }

        // Until time has gone by, answering what it brings up: a dialogue, a finished craft, rotten
        // food; or a battle's choice of fighters.
        private static void Advance(PlayerRun run, string button = "AdvanceTimeBtn")
        {
            // Clicks the button, then loops while time is advancing or a dialogue is open,
            // stopping once the battle's choice of fighters shows. It runs at most 900 rounds of
            // 0.2 s waits. Dialogues take their first choice when one exists and otherwise the
            // click area. It returns at once on the water, food or weather popup so the caller
            // handles that popup.
            Logic logic = Logic.Get();
            run.Do("click " + button);
            for (int i = 0; i < 900 && (DayManager.Get()._AdvancingTime || logic.PopupsRef.DialoguePopup._Visible) && !logic.PopupsRef.BattleCharactersChoicePopup._Visible; i++)
            {
                if (logic.PopupsRef.DialoguePopup._Visible)
                    run.Do(PlayerHost.Find("DialoguePopup/Responses/Grid/Choice0") != null ? "click DialoguePopup/Responses/Grid/Choice0" : "click DialoguePopup/ClickArea");
                if (logic.PopupsRef.CraftingFinishedPopup._Displayed)
                    run.Do("click CraftingFinishedPopup/OkBtn");
                if (logic.PopupsRef.RottenFoodPopup._Displayed)
                    run.Do("click RottenFoodPopup/CloseButton");
                if (logic.PopupsRef.ShareTheWaterPopup._Displayed || logic.PopupsRef.ShareTheFoodPopup._Displayed || logic.PopupsRef.WeatherPopup._Displayed)
                    return;
                run.Do("wait 0.2");
            }
        }

        // A character of the camp dragged onto an entity's slot.
        private static void Drag(PlayerRun run, string id, string entity)
        {
            // Drags the character's standing visual onto the first free slot of the camp entity,
            // using that slot's path from its eighth character on. First throws when the entity
            // has no free slot. The assert then confirms the character now belongs to that entity.
            run.Do("drag " + id + "/Visual/Standing(Clone) " + PlayerHost.PathOf(Logic.Get().CampRoom.GetCampEntity(entity)._Slots.First(s => s.AssignedCharacter == null).gameObject).Substring(7));
            Assert.Equal(entity, CharactersManager.Get().GetCharacter(id).CurrentSlot._OwnerEntity.name);
        }

        [Fact]
        public void TheTutorialLeadsStepByStepThroughTheFirstDayAndNightToTheFirstFight()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartInCamp(run);
                Logic logic = Logic.Get();
                // At the start of the tutorial, neither time button works.
                Assert.False(logic.ButtonsRef.AdvanceTimeBtn.isEnabled);
                Assert.False(logic.ButtonsRef.EndDayBtn.isEnabled);

                // The first morning: each step shows until the player does what it asks.
                Shows("Introduction");
                run.Do("click Tuto_Introduction/OkBtn");
                Shows("WaterFire");
                run.Do("click Tuto_WaterFire/OkBtn");
                Shows("OpenWaterFirePopup");
                run.Do("click WaterFireBtn", "wait 1");
                // Opening the popup does not finish its step: OpenWaterFirePopup stays shown next
                // to the next step.
                Shows("OpenWaterFirePopup", "LightFire");
                run.Do("click LightFireBtn");
                Assert.Equal(100f, FireIntensityManager.Get().Value);
                Shows("OpenWaterFirePopup", "BoilWater");
                run.Do("click PurifyBtn");
                Shows("CloseWaterFirePopup");
                run.Do("click WaterSuppliesPopup/CloseBtn", "wait 1");
                Shows("ExpandSideBar", "GoToShipwreck");
                // Ctrl opens the side bar, which moves the tutorial on to the first drag.
                run.Do("key LeftControl");
                Shows("DragMoiraToShipwreck", "GoToShipwreck");
                Drag(run, "Moira", "ShipWreck");
                Shows("DragBlodeuweddToWaterRation", "GoToWaterRation");
                Drag(run, "Blodeuwedd", "WaterSupplies");
                Shows("DragEirikToWorkshop", "GoToWorkshop");
                Drag(run, "Eirik", "Workshop");
                Shows("OpenCraftPopup", "GoToWorkshop");
                run.Do("click Workshop/Colliders", "wait 0.5", "click CActionsPopup/Actions/CA_OpenCraftingPopup_0", "wait 1");
                run.Do("click CraftingPopup/Categories/Sawmill", "click CraftingPopup/Recipes/Recipe_Sawmill", "click CraftingPopup/selectBtn");
                run.Do("click CraftingPopup/CloseBtn", "wait 1");
                Shows("OpenCampConditionPopup");
                run.Do("click RepairsBtn", "wait 1");
                Shows("ConditionPopup", "CloseCampConditionPopup");
                run.Do("click Tuto_ConditionPopup/OkBtn", "click CampEntitiesConditionPopup/CloseButton", "wait 1");
                Shows("DragKariToExplorationCamp", "GoToExplorationCamp");
                // Advancing time stays disabled until Kari is sent to explore, after which only
                // ClickOnNext shows.
                Assert.False(logic.ButtonsRef.AdvanceTimeBtn.isEnabled);
                Drag(run, "Kari", "Exploration");
                Shows("ClickOnNext");
                Assert.True(logic.ButtonsRef.AdvanceTimeBtn.isEnabled);

                // Midday: Kari explored a room; the map goes there and back.
                Advance(run);
                Assert.Equal(1, DayManager.Get()._TimeOfDay);
                Shows("OpenMap");
                // Single requires exactly one explored room besides the camp after the first
                // advance.
                Room explored = LevelData.Get()._Rooms.Cast<Room>().Single(r => r != null && r != logic.CampRoom && r._IsExplored);
                run.Do("click MapBtn", "wait 1", "click Tile_" + explored.MapPosition.x + "," + explored.MapPosition.y);
                Assert.True(run.RunUntil(() => logic.RoomIsLoaded && logic.CurrentRoom == explored, 60));
                Shows("DisplayRoomTuto", "GoBackToCamp");
                run.Do("click BackToCampBtn");
                Assert.True(run.RunUntil(() => logic.RoomIsLoaded && logic._CurrentRoomIsCampRoom, 60));

                // An item used on Moira (the wreck gave ointments), then her sheet, from the side bar.
                Shows("OpenUseItemPopup");
                run.Do("key LeftControl");
                // Moira's side bar entry is looked up once, and its buttons are clicked directly
                // on their objects.
                Transform moira = logic.CampHudMiscRef.CharactersSideBar.GetEntryForCharacter(CharactersManager.Get().GetCharacter("Moira")).transform;
                Assert.True(PlayerHost.IsShown(moira.Find("TutoIndicator(Clone)").gameObject));
                NGUIStandIn.Click(moira.Find("UseItemBtn").gameObject);
                run.Do("wait 1", "click InventoryPopup/OkButton");
                Shows("CloseUseItemPopup");
                run.Do("click InventoryPopup/CloseButton", "wait 1");
                Shows("OpenCharacterSheet");
                NGUIStandIn.Click(moira.Find("CharSheetBtn").gameObject);
                run.Do("wait 1");
                Shows("PartOneEnd");
                run.Do("click CharacterSheetPopup/CloseButton", "click Tuto_PartOneEnd/OkBtn");
                Shows("ClickOnNext2");

                // The evening, then the night's sharing and day 2.
                Advance(run);
                Shows("DisplayDayEndTuto");
                // The end day button stays disabled until the day end step is acknowledged.
                Assert.False(logic.ButtonsRef.EndDayBtn.isEnabled);
                run.Do("click Tuto_DisplayDayEndTuto/OkBtn");
                Shows("EndDay");
                Advance(run, "EndDayBtn");
                // Waits until the water popup's tweener is disabled before checking its tutorial
                // step.
                Assert.True(run.RunUntil(() => !logic.PopupsRef.ShareTheWaterPopup.Tweener.enabled, 5));
                Shows("DisplayShareTheWaterTuto");
                // All potable water is allocated to everyone before finishing.
                run.Do("click Tuto_DisplayShareTheWaterTuto/OkBtn", "drag Stock/Potable ShareTheWaterPopup/AllocateToAll", "click ShareTheWaterPopup/FinishButton");
                Assert.True(run.RunUntil(() => logic.PopupsRef.ShareTheFoodPopup._Displayed && !logic.PopupsRef.ShareTheFoodPopup.Tweener.enabled, 60));
                Shows("DisplayShareTheFoodTuto");
                run.Do("click Tuto_DisplayShareTheFoodTuto/OkBtn");
                // Advance returns when the weather popup appears, which ends the night on day 2.
                Advance(run, "ShareTheFoodPopup/FinishButton");
                Assert.True(run.RunUntil(() => logic.PopupsRef.WeatherPopup._Displayed && !logic.PopupsRef.WeatherPopup.Tweener.enabled, 5));
                Assert.Equal(2, DayManager.Get()._DayNumber);
                run.Do("click WeatherPopup/CloseButton");
                Assert.True(run.RunUntil(() => !DayManager.Get()._AdvancingTime, 10));
                // From day 2 onward, no tutorial element is on screen.
                Shows();

                // The first fight: Kari and Eirik explore until they are found out.
                Drag(run, "Kari", "Exploration");
                Drag(run, "Eirik", "Exploration");
                // At most two advances, stopping as soon as the battle's choice of fighters shows.
                for (int i = 0; i < 2 && !logic.PopupsRef.BattleCharactersChoicePopup._Visible; i++)
                    Advance(run);
                run.Do("wait 1");
                Shows("DisplayFightTuto1");
                run.Do("click Tuto_DisplayFightTuto1/OkBtn");
                Shows("DisplayFightTuto2");
                run.Do("click Tuto_DisplayFightTuto2/OkBtn");
                Shows();
                Assert.True(Flag("MISC_Tutorial_Finished"));
            }
        }

        [Fact]
        public void SkipTutoEndsTheTutorialBeforeItStarts()
        {
            using (PlayerRun run = new PlayerRun())
            {
                // The plain NewGame skips the tutorial: its destroy-all flag is set, its first
                // step's flag is not, and advancing time is enabled at once.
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

                // At screen 0, LeftArrow does not wrap around.
                PlayerHost.Execute("key LeftArrow");
                Assert.Equal(0, Screen);
                PlayerHost.Execute("key RightArrow");
                PlayerHost.Execute("wait 2");
                Assert.Equal(1, Screen);
                // The camera's scroll offset must match Screen1's x to 2 decimal places.
                Assert.Equal(Logic.Get().CampRoom.transform.Find("Content/Screen1").position.x, ParallaxScrollingCam.Get()._posScrollOffset.x, 2);
                Assert.True(Flag("MISC_CampRoom_CurrentScreen_1"));

                // UpArrow also moves one screen forward, from 1 to 2.
                PlayerHost.Execute("key UpArrow");
                PlayerHost.Execute("wait 2");
                Assert.Equal(2, Screen);
                PlayerHost.Execute("click CampScreenBtns/Screen4");
                PlayerHost.Execute("wait 2");
                Assert.Equal(4, Screen);
                // At screen 4, RightArrow moves no further, and that screen's button stays
                // selected.
                PlayerHost.Execute("key RightArrow");
                PlayerHost.Execute("wait 2");
                Assert.Equal(4, Screen);
                Assert.True(Logic.Get().ButtonsRef.CampScreenBtns[4].Selected);
            }
        }

        [Fact]
        public void CtrlAndTheToggleButtonShowAndHideTheSideBarsEntriesAndRightClickTheFastForward()
        {
            using (PlayerRun run = new PlayerRun())
            {
                run.NewGame();
                // The side bar's entries are hidden at the start of a new game.
                Assert.DoesNotContain("CharacterSideBarEntry", PlayerHost.Show());

                // The side bar's four entries show their characters' states.
                PlayerHost.Execute("key LeftControl");
                Assert.True(Flag("MISC_CharacterSideBar_Displayed"));
                Assert.Contains("Grid/CharacterSideBarEntry(Clone)#4/Injury/NameLbl: INJURY", PlayerHost.Show());
                PlayerHost.Execute("click CharactersSideBar/toggleBtn");
                Assert.False(Flag("MISC_CharacterSideBar_Displayed"));
                Assert.DoesNotContain("CharacterSideBarEntry", PlayerHost.Show());
                // RightControl shows the entries as LeftControl does.
                PlayerHost.Execute("key RightControl");
                Assert.Contains("Grid/CharacterSideBarEntry(Clone)#1/Hunger/ValueLbl: 0%", PlayerHost.Show());

                // Fast forward can change while time advances, not in the idle camp after.
                PlayerHost.Execute("key Alpha1");
                PlayerHost.Execute("click WaterSupplies/Slot0");
                PlayerHost.Execute("click AdvanceTimeBtn");
                // A right click while time advances turns fast forward on, and the two buttons
                // switch it off and on.
                PlayerHost.Execute("rightclick");
                Assert.True(FastForwardManager.Get()._FastForward);
                PlayerHost.Execute("click DisableFastForwardButton");
                Assert.False(FastForwardManager.Get()._FastForward);
                PlayerHost.Execute("click EnableFastForwardButton");
                Assert.True(FastForwardManager.Get()._FastForward);
                // Fast forward ends with the advance, and a right click in the idle camp does not
                // turn it back on.
                Assert.True(run.RunUntil(() => !DayManager.Get()._AdvancingTime, 60));
                Assert.False(FastForwardManager.Get()._FastForward);
                PlayerHost.Execute("rightclick");
                Assert.False(FastForwardManager.Get()._FastForward);
            }
        }

        [Fact]
        public void PickingAStateInTheSideBarsSortOrdersItsEntriesByItAndTheAscendingButtonReversesThem()
        {
            using (PlayerRun run = new PlayerRun())
            {
                run.NewGame();
                run.TypeDebugPassphrase();
                // Depression is set to 30, 10, 40 and 20, so descending order is Kari 40,
                // Blodeuwedd 30, Moira 20, Eirik 10, and ascending order is the reverse.
                run.Do("key F2", "SetStateValueFromId Blodeuwedd Depression 30", "SetStateValueFromId Eirik Depression 10",
                    "SetStateValueFromId Kari Depression 40", "SetStateValueFromId Moira Depression 20", "Hide");
                run.Do("key LeftControl", "click SortBtn", "click SortingOptions/Depression", "wait 1");
                Assert.Equal(new[] { "Kari", "Blodeuwedd", "Moira", "Eirik" }, SideBarOrder());
                string screen = PlayerHost.Show();
                Assert.Contains("SortBtn/Label: Depression", screen);
                Assert.Contains("CharacterSideBarEntry(Clone)#1/SortingValue/ValueLbl: [b]40[/b]", screen);

                run.Do("click SortAscendingBtn", "wait 1");
                Assert.Equal(new[] { "Eirik", "Moira", "Blodeuwedd", "Kari" }, SideBarOrder());
            }
        }

        // The side bar's characters as they stand on screen, top to bottom.
        private static string[] SideBarOrder()
        {
            // Reads the screen dump's side bar lines that carry a small portrait sprite. The name
            // is what follows the prefix with "_Front" removed, e.g.
            // "UI_CharacterPortrait_Small_Kari_Front" gives Kari.
            const string portrait = "/portrait/characterSprt: UI_CharacterPortrait_Small_";
            return PlayerHost.Show().Split('\n').Where(l => l.Contains("CharacterSideBarEntry(Clone)") && l.Contains(portrait))
                .Select(l => l.Substring(l.IndexOf(portrait) + portrait.Length).Replace("_Front", string.Empty).Trim()).ToArray();
        }

        /// <summary>
        /// While the pause popup is open, neither the arrow keys nor Ctrl act on the camp. After
        /// Continue, RightArrow moves one screen again.
        /// </summary>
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

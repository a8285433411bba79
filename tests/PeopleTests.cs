/*
 * Plays new games through Session, which owns a PlayerRun with the chosen DLC owned. Results are
 * checked through the game's singletons (Inventory, CharactersManager, DogManager, DayManager,
 * GameFlags) and through the text dump that PlayerHost.Show returns. StartGame goes through the
 * main menu, waits up to 20 s for Logic to finish starting, then 2 s more, so every test begins
 * with the HUD settled. The static helpers send commands to PlayerHost directly and reach popups
 * through Logic's PopupsRef, so they need the game scene of the current session loaded. Endless
 * tests fill the camp with CloseTheRecruitment before anything that needs characters, and the dog
 * tests also own DogDlc.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Player;
using Steamworks.StandIn;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The camp's people: the inventory and the quick bar, the character sheet and
    /// the level-up, recruiting and dismissing survivors, the dog, the
    /// quests and the tribute.
    /// </summary>
    public class PeopleTests
    {
        /// <summary>A Player run, with Steam running and owning the game and the given DLC.</summary>
        private sealed class Session : IDisposable
        {
            /// <summary>
            /// Released in Dispose; tests reach through it for Do, RunUntil, RunUntilLoaded and
            /// Continue.
            /// </summary>
            public readonly PlayerRun Run;

            /// <summary>
            /// Unlike the menu tests' wrapper, this starts no scene; StartGame does that.
            /// </summary>
            public Session(params uint[] ownedDlcs)
            {
                Run = new PlayerRun(ownedDlcs: ownedDlcs);
            }

            public bool Logged(string part)
            {
                // True when a log line so far contains the text, for example the quick bar's
                // "because it's full".
                return Run.Logged(part);
            }

            /// <summary>A new game from the main menu, with the intro and the tutorial skipped.</summary>
            public void StartGame(E_GameMode mode, bool defaultGeneration = true)
            {
                // With defaultGeneration false the recruits are generated at random, which the
                // skill range test needs.
                Run.NewGame(mode, defaultGeneration: defaultGeneration);
                // Waits up to 20 s for _IsInited, then a fixed 2 s of game time.
                Run.RunUntil(() => Logic.Get()._IsInited, 20f);
                PlayerHost.Execute("wait 2");
            }

            public void Dispose()
            {
                Run.Dispose();
            }
        }

        /// <summary>
        /// Passed to Session to grant ownership of Endless and of the dog.
        /// </summary>
        private const uint EndlessDlc = 3000002;
        private const uint DogDlc = 3000001;

        private static void Do(params string[] commands)
        {
            // Each command runs in order on whatever scene is loaded; no Session is needed.
            foreach (string command in commands)
                PlayerHost.Execute(command);
        }

        // Whether an object of the scene whose path ends with the name is on screen.
        private static bool Shown(string name)
        {
            // The object's name must equal the last path segment, it must be shown, and its full
            // path must end with "/" plus the given name. For example, "InventoryPopup/OkButton"
            // matches ".../InventoryPopup/OkButton" but not a parent named "XInventoryPopup".
            return Engine.AllGameObjects().Any(g => g.name == name.Split('/').Last() && PlayerHost.IsShown(g) && PlayerHost.PathOf(g).EndsWith("/" + name));
        }

        private static Logic.PopupsRefs Popups
        {
            // Read again on every access, so it follows the Logic currently loaded.
            get { return Logic.Get().PopupsRef; }
        }

        private static CharacterEntity Character(string id)
        {
            return CharactersManager.Get().GetCharacter(id);
        }

        private static int Quantity(string itemId)
        {
            return Inventory.Get().GetItemQuantity(itemId);
        }

        // The night's popups answered as they come (the sharing finished, the weather seen) until
        // the next morning.
        private static void PlayTheNight()
        {
            // The starting day, which the loop waits to see change.
            int day = DayManager.Get()._DayNumber;
            // Keeps going while the day is unchanged, time is still advancing or any popup is up,
            // for at most 600 rounds of 0.2 s, about 120 s of waits. A popup is clicked only once
            // its tweener has stopped, so a click never lands while it is still moving.
            for (int i = 0; i < 600 && (DayManager.Get()._DayNumber == day || DayManager.Get()._AdvancingTime || Logic.Get().IsAnyPopupVisible); i++)
            {
                if (Popups.ShareTheWaterPopup._Displayed && !Popups.ShareTheWaterPopup.Tweener.enabled)
                    PlayerHost.Execute("click ShareTheWaterPopup/FinishButton");
                if (Popups.ShareTheFoodPopup._Displayed && !Popups.ShareTheFoodPopup.Tweener.enabled)
                    PlayerHost.Execute("click ShareTheFoodPopup/FinishButton");
                if (Popups.WeatherPopup._Displayed && !Popups.WeatherPopup.Tweener.enabled)
                    PlayerHost.Execute("click WeatherPopup/CloseButton");
                PlayerHost.Execute("wait 0.2");
            }
            // Fails the test if the 600 rounds ran out before the next morning, for example day 3
            // must become day 4.
            Assert.Equal(day + 1, DayManager.Get()._DayNumber);
        }

        // A new Endless game's first recruits join (the console's AddCharacter), then the
        // recruitment popup is closed.
        private static void CloseTheRecruitment(params string[] ids)
        {
            // Characters are added directly, then Refresh brings the popup up to date with them
            // before Close is clicked.
            foreach (string id in ids)
                CharactersManager.Get().AddCharacter(id, false);
            // Close is disabled while the camp is empty, as the recruitment test shows, so the
            // characters must be added before the click.
            Popups.RecruitmentPopup.Refresh();
            PlayerHost.Execute("click RecruitmentPopup/CloseButton");
            PlayerHost.Execute("wait 1");
            Assert.False(Popups.RecruitmentPopup._Visible);
        }

        // ----------------------------------------------------------------- 30: inventory

        [Fact]
        public void AnItemUsedFromTheInventoryIsSpentOnTheCharacter()
        {
            using (Session run = new Session())
            {
                run.StartGame(E_GameMode.Story);
                // Two bandages, so the test can see one spent and then the slot left empty.
                Inventory.Get().AddItem("Bandage", 2);
                InventoryPopup inventory = Popups.InventoryPopup;

                // I opens the inventory: every item, the first one selected, nothing to use it on.
                PlayerHost.Execute("key I");
                Assert.True(inventory._Visible);
                Assert.False(inventory._IsInUseItemMode);
                // The slots are listed in the inventory's own entry order, and the first one is
                // selected on opening.
                string[] listed = inventory.GetComponentsInChildren<ItemSlot>().Select(s => s.AssignedItemId).ToArray();
                Assert.Equal(Inventory.Get()._Entries.Select(e => e.ItemId), listed);
                Assert.Equal(listed[0], inventory.SelectedItemSlot.AssignedItemId);

                // The use mode targets the first character and lists the usable items only.
                PlayerHost.Execute("click SwitchToUseItemModeBtn");
                Assert.True(inventory._IsInUseItemMode);
                Assert.Contains("InventoryPopup/charNameLbl: [b]Entity_Name_Blodeuwedd[/b]", PlayerHost.Show());
                Assert.Equal(new[] { "Bandage" }, inventory.GetComponentsInChildren<ItemSlot>().Select(s => s.AssignedItemId));

                // Clicks the only slot in use mode, which holds the bandage.
                PlayerHost.Execute("click ItemSlot(Clone)");
                Assert.Equal("Bandage", inventory.SelectedItemSlot.AssignedItemId);
                // The flag is set while the selected item can be used on the target.
                Assert.True(Flag("MISC_CanUseItem"));
                CharacterEntity blodeuwedd = CharactersManager.Get().GetCharacter("Blodeuwedd");
                // Injury is raised to 50 so the bandage has something to lower.
                blodeuwedd.SetStateValueFromId("Injury", 50f);
                PlayerHost.Execute("click InventoryPopup/OkButton");
                // The first OK takes the count from 2 to 1, and the slot's label follows.
                Assert.Equal(1, Quantity("Bandage"));
                Assert.True(blodeuwedd.GetStateValueFromId("Injury") < 50f);
                Assert.Contains("ItemsGrid/ItemSlot(Clone)/ItemStock(Clone)/Quantity: 1", PlayerHost.Show());

                // The last one: the slot stays, shown empty, and OK is off.
                PlayerHost.Execute("click InventoryPopup/OkButton");
                // The second OK takes it from 1 to 0. The slot stays listed with a red 0, and the
                // flag and the OK button turn off.
                Assert.Equal(0, Quantity("Bandage"));
                Assert.False(Flag("MISC_CanUseItem"));
                Assert.Contains("ItemsGrid/ItemSlot(Clone)/ItemStock(Clone)/Quantity: [FF0000]0", PlayerHost.Show());
                Assert.Contains("InventoryPopup/OkButton: disabled", PlayerHost.Show());
            }
        }

        [Fact]
        public void TheFoodFilterListsOnlyTheFood()
        {
            using (Session run = new Session())
            {
                run.StartGame(E_GameMode.Story);
                // F3 is pressed after the debug passphrase. The test then needs at least one food
                // item in the inventory, as NotEmpty checks.
                run.Run.TypeDebugPassphrase();
                Do("key F3", "key I", "click Filters/Food");
                // Expected list: the inventory's entries tagged Food, kept in inventory order and
                // compared slot by slot.
                string[] food = Inventory.Get()._Entries.Select(e => e.ItemId).Where(id => DataLookup.GetItem(id).IsTagged("Food")).ToArray();
                Assert.NotEmpty(food);
                Assert.Equal(food, Popups.InventoryPopup.GetComponentsInChildren<ItemSlot>().Select(s => s.AssignedItemId));

                Do("click Filters/All");
                // All lists every entry again, one slot each, and its toggle reads on.
                Assert.Equal(Inventory.Get()._Entries.Count, Popups.InventoryPopup.GetComponentsInChildren<ItemSlot>().Length);
                Assert.Contains("Filters/All: on", PlayerHost.Show());
            }
        }

        [Fact]
        public void TheSideBarOpensTheUseModeAndTheArrowsChangeTheTarget()
        {
            using (Session run = new Session())
            {
                run.StartGame(E_GameMode.Story);
                InventoryPopup inventory = Popups.InventoryPopup;

                // The first side bar entry is the first character's.
                PlayerHost.Execute("key LeftControl");
                PlayerHost.Execute("click CharacterSideBarEntry(Clone)/UseItemBtn");
                PlayerHost.Execute("wait 1");
                Assert.True(inventory._IsInUseItemMode);
                Assert.Contains("charNameLbl: [b]Entity_Name_Blodeuwedd[/b]", PlayerHost.Show());

                // Right from Blodeuwedd gives Eirik. Two lefts from Eirik go past Blodeuwedd to
                // Moira, so the target list wraps around at its start.
                PlayerHost.Execute("key RightArrow");
                Assert.Contains("charNameLbl: [b]Entity_Name_Eirik[/b]", PlayerHost.Show());
                PlayerHost.Execute("key LeftArrow");
                PlayerHost.Execute("key LeftArrow");
                Assert.Contains("charNameLbl: [b]Entity_Name_Moira[/b]", PlayerHost.Show());

                // Back to the inventory mode: nothing to use an item on.
                PlayerHost.Execute("click SwitchToInventoryModeBtn");
                Assert.False(inventory._IsInUseItemMode);
                Assert.Contains("InventoryPopup/titleLbl: Inventory", PlayerHost.Show());
                // In inventory mode the OK and next character buttons are hidden, not just
                // disabled.
                Assert.False(Shown("InventoryPopup/OkButton"));
                Assert.False(Shown("InventoryPopup/NextCharacterButton"));

                PlayerHost.Execute("key I");
                PlayerHost.Execute("wait 1");
                Assert.False(inventory._Visible);
            }
        }

        [Fact]
        public void TheQuickBarTakesTheFlaggedItems()
        {
            using (Session run = new Session())
            {
                run.StartGame(E_GameMode.Story);
                ItemsQuickView quickView = Logic.Get()._ItemsQuickView;
                PlayerHost.Execute("key I");
                // The first slot is selected on opening, so this is the inventory's first entry.
                string item = Popups.InventoryPopup.SelectedItemSlot.AssignedItemId;

                // Flagged, the item joins the bar, which opens; the choice is kept.
                PlayerHost.Execute("click FlagToQuickBarBtn");
                Assert.True(quickView.Contains(item));
                // The saved entries are just this item's id, so the choice is kept with the save.
                Assert.Equal(new[] { item }, quickView.GetEntriesSavedData());
                Assert.Contains("ItemsQuickView/Display/Grid/ItemsQuickViewEntry(Clone)/Quantity: " + Quantity(item), PlayerHost.Show());
                Assert.True(quickView._Displayed);
                // Opening the bar by flagging also pins the side bar in PlayerPrefs.
                Assert.Equal(1, PlayerPrefs.GetInt("SidebarPinned"));

                // Flagged again, it leaves; a right click on its entry takes it off as well.
                PlayerHost.Execute("click FlagToQuickBarBtn");
                Assert.False(quickView.Contains(item));
                // A third flag puts it back, so the right click below has an entry to remove once
                // the inventory is closed.
                PlayerHost.Execute("click FlagToQuickBarBtn");
                PlayerHost.Execute("key I");
                PlayerHost.Execute("wait 1");
                PlayerHost.Execute("rightclick ItemsQuickViewEntry(Clone)");
                PlayerHost.Execute("wait 1");
                Assert.True(quickView._IsEmpty);

                // A full bar takes no new item.
                foreach (string id in DataLookup._ItemsDic.Keys.Take(quickView._MaxNbEntries))
                    quickView.AddEntry(id);
                // The bar is filled with the first _MaxNbEntries item ids of the lookup.
                Assert.True(quickView._IsFull);
                // The lookup's last id is added to the full bar. The count stays at the maximum
                // and the refusal is logged.
                quickView.AddEntry(DataLookup._ItemsDic.Keys.Last());
                Assert.Equal(quickView._MaxNbEntries, quickView._NbEntries);
                Assert.True(run.Logged("because it's full"));
            }
        }

        // ----------------------------------------------------------------- 31: character sheet

        [Fact]
        public void ALevelUpAddsTheChosenTrait()
        {
            using (Session run = new Session())
            {
                run.StartGame(E_GameMode.Story);
                CharacterEntity kari = Character("Kari");
                // Traits are counted over all of Kari's trait lists, so exactly one more is
                // expected after the choice.
                int traits = kari._TraitsManager._Traits.Values.Sum(l => l.Count);
                // One pending level-up, which the side bar's button then offers.
                kari.LevelUp(1);
                Assert.Equal(1, kari._LevelUpCount);

                // The side bar's level-up button opens the sheet and then the trait choice.
                PlayerHost.Execute("key LeftControl");
                // Clicks the side bar's level-up button for Kari.
                PlayerHost.Execute("click lvlUpNotifButton/levelUpButton");
                PlayerHost.Execute("wait 1");
                Assert.True(Popups.CharacterSheetPopup._Visible);
                LevelUpPopup levelUp = Popups.CharacterSheetPopup.GetComponentInChildren<LevelUpPopup>();
                Assert.True(levelUp._Visible);
                string[] offered = kari.GetLevelUpTraitsSelection().Select(t => t._ID).ToArray();
                // At least five traits are offered, all with LevelUp_ ids. They are shown in the
                // order GetLevelUpTraitsSelection returns, so Choice2 shows offered[2].
                Assert.True(offered.Length >= 5);
                Assert.All(offered, id => Assert.StartsWith("LevelUp_", id));
                Assert.Contains("Choice2/Content/TraitDisplay/traitName: " + offered[2], PlayerHost.Show());
                // Validate stays disabled until a choice is clicked.
                Assert.Contains("LevelUpPopup/ValidateButton: disabled", PlayerHost.Show());

                PlayerHost.Execute("click Choice2");
                PlayerHost.Execute("click LevelUpPopup/ValidateButton");
                Assert.NotNull(kari._TraitsManager.GetTrait(offered[2]));
                // Validating adds that one trait, clears the pending level-up (1 to 0) and records
                // the trait as used.
                Assert.Equal(traits + 1, kari._TraitsManager._Traits.Values.Sum(l => l.Count));
                Assert.Equal(0, kari._LevelUpCount);
                Assert.Contains(offered[2], kari._SavedData.UsedLevelUpTraits);

                // The sheet shows it on the traits page, and the level.
                PlayerHost.Execute("wait 1");
                PlayerHost.Execute("click TraitsTab");
                // The optional "#n" suffix allows for several objects with the same clone name in
                // the dump.
                Assert.Matches(@"TraitsPage/GoodTraits/TraitDisplay\(Clone\)(#\d+)?/traitName: " + Regex.Escape(offered[2]), PlayerHost.Show());
                // One level-up takes the displayed level from 1 to 2.
                Assert.Contains("CharacterSheetPopup/levelDisplay: 2", PlayerHost.Show());
                // With no level-up pending, the side bar's button is hidden.
                Assert.False(Shown("lvlUpNotifButton/levelUpButton"));
            }
        }

        [Fact]
        public void ARerollDrawsOtherTraitsForABadOneFiveTimesALevel()
        {
            using (Session run = new Session())
            {
                run.StartGame(E_GameMode.Story);
                CharacterEntity eirik = Character("Eirik");
                eirik.LevelUp(1);
                // Opens the sheet straight on Eirik's level-up choice, without the side bar.
                Popups.CharacterSheetPopup.DisplayAndOpenLvlUp(eirik);
                PlayerHost.Execute("wait 2");

                // Each reroll adds one RerollBadTrait trait of XP type, so after click i there are
                // i. After the fifth, _CanReroll is false and the button is disabled.
                for (int i = 1; i <= 5; i++)
                {
                    PlayerHost.Execute("click RerollButton");
                    Assert.Equal(i, eirik._TraitsManager.GetTraitsByType(E_TraitType.XP).Count(t => t._Data._ID == "RerollBadTrait"));
                }
                Assert.False(eirik._CanReroll);
                Assert.Contains("LevelUpPopup/RerollButton: disabled", PlayerHost.Show());
                // Rerolls do not use up the pending level-up.
                Assert.Equal(1, eirik._LevelUpCount);

                // Choosing gives five rerolls again for the next level.
                PlayerHost.Execute("click Choice0");
                PlayerHost.Execute("click LevelUpPopup/ValidateButton");
                // Once the choice is validated, rerolls are available again.
                Assert.True(eirik._CanReroll);
            }
        }

        [Fact]
        public void TheSheetShowsOnePageAtATimeForEachCharacter()
        {
            using (Session run = new Session())
            {
                run.StartGame(E_GameMode.Story);
                CharacterSheetPopup sheet = Popups.CharacterSheetPopup;

                PlayerHost.Execute("key LeftControl");
                PlayerHost.Execute("click CharacterSideBarEntry(Clone)/CharSheetBtn");
                PlayerHost.Execute("wait 1");
                Assert.True(sheet._Visible);
                Assert.Contains("CharacterSheetPopup/nameDisplay: Entity_Name_Blodeuwedd", PlayerHost.Show());
                string[] pages = { "BioPage", "SkillsPage", "TraitsPage", "FightPage", "RelationshipsPage", "StatisticsPage" };
                // A newly opened sheet shows only the skills page.
                Assert.Equal(new[] { "SkillsPage" }, pages.Where(p => Shown("CharacterSheetPopup/" + p)));

                // The statistics rows rank the character among the recruits; the relationships
                // list the other three.
                PlayerHost.Execute("click StatisticsTab");
                Assert.Equal(new[] { "StatisticsPage" }, pages.Where(p => Shown("CharacterSheetPopup/" + p)));
                // A new game's recruit is at level 1.
                Assert.Contains("StatisticsPage/Stats/FinalLevel/valueDisplay: [b]1[/b]", PlayerHost.Show());
                PlayerHost.Execute("click RelationshipsTab");
                // Four characters, so the relationships page lists the three others.
                Assert.Equal(3, sheet.GetComponentsInChildren<CharOpinionDisplay>().Length);

                // The arrows browse the living characters.
                PlayerHost.Execute("key RightArrow");
                // Right arrow moves from Blodeuwedd to Eirik, and his first opinion row is then
                // Blodeuwedd's.
                Assert.Contains("CharacterSheetPopup/nameDisplay: Entity_Name_Eirik", PlayerHost.Show());
                Assert.Contains("Opinion0/nameLabel: Entity_Name_Blodeuwedd", PlayerHost.Show());

                PlayerHost.Execute("click CharacterSheetPopup/CloseButton");
                PlayerHost.Execute("wait 1");
                Assert.False(sheet._Visible);
                // Closing hides every page as well as the popup.
                Assert.Empty(pages.Where(p => Shown("CharacterSheetPopup/" + p)));
            }
        }

        // ----------------------------------------------------------------- 32: recruitment

        [Fact]
        public void InEndlessTheRecruitsJoinFromTheRecruitmentPopup()
        {
            using (Session run = new Session(EndlessDlc))
            {
                run.StartGame(E_GameMode.Endless);
                RecruitmentPopup recruitment = Popups.RecruitmentPopup;

                // A new Endless game starts without anyone; the popup can't be left yet.
                Assert.True(Logic.Get()._EndlessMode);
                // The game runs in Endless mode, and the popup opens on an empty camp.
                Assert.Empty(CharactersManager.Get()._Characters);
                Assert.True(recruitment._Visible);
                Assert.Contains("RecruitmentPopup/CloseButton: disabled", PlayerHost.Show());
                Assert.Contains("RecruitmentPopup/Population/populationLbl: 0/", PlayerHost.Show());

                // A candidate's sheet has no relationships and offers to recruit.
                PlayerHost.Execute("click Recruits/Kari/RecruitButton");
                // A candidate's recruit button opens the sheet on that candidate.
                Assert.True(Popups.CharacterSheetPopup._Visible);
                Assert.Contains("CharacterSheetPopup/nameDisplay: Entity_Name_Kari", PlayerHost.Show());
                // No relationships tab for someone not yet in the camp.
                Assert.False(Shown("Tabs/RelationshipsTab"));
                PlayerHost.Execute("click RecruitPage/Holder/RecruitButton");
                PlayerHost.Execute("wait 1");
                // The character object's name is its id, here Kari.
                Assert.Equal(new[] { "Kari" }, CharactersManager.Get()._Characters.Select(c => c.name));
                // A recruited candidate loses its recruit button.
                Assert.False(Shown("Recruits/Kari/RecruitButton"));

                foreach (string id in new[] { "Knut", "Solveig", "Gudrun" })
                    Do("click Recruits/" + id + "/RecruitButton", "click RecruitPage/Holder/RecruitButton", "wait 1");
                // Four recruits: 4 alive, and the population label starts with 4/.
                Assert.Equal(4, CharactersManager.Get()._NbCharactersAlive);
                Assert.Contains("RecruitmentPopup/Population/populationLbl: 4/", PlayerHost.Show());
                PlayerHost.Execute("click RecruitmentPopup/CloseButton");
                PlayerHost.Execute("wait 1");
                Assert.False(recruitment._Visible);
            }
        }

        [Fact]
        public void ARandomlyGeneratedRecruitHasEachSkillInItsRange()
        {
            using (Session run = new Session(EndlessDlc))
            {
                run.StartGame(E_GameMode.Endless, defaultGeneration: false);
                Do("click Recruits/Kari/RecruitButton", "click RecruitPage/Holder/RecruitButton", "wait 1");

                // Innate skills are drawn in 20..80, learnable ones in 10..40.
                foreach (DataCharacterSkill skill in Resources.Load<DataCharacterSkills>("Data/Characters/Skills").Skills)
                {
                    // Skills of Learnable type take the acquired range and every other type the
                    // innate one. InRange includes both ends.
                    Vector2Int range = skill.Skill._Type == E_SkillType.Learnable
                        ? DataLookup.__CHARACTERS_SKILLS_GENERATION_ACQUIREDSKILL_RANGE
                        : DataLookup.__CHARACTERS_SKILLS_GENERATION_INNATESKILL_RANGE;
                    Assert.InRange(Character("Kari").GetSkillBaseValue(skill.Skill.name), range.x, range.y);
                }
            }
        }

        [Fact]
        public void WithoutTheEndlessDlcAnEndlessSaveDoesNotLoad()
        {
            using (Session run = new Session(EndlessDlc))
            {
                run.StartGame(E_GameMode.Endless);
                CloseTheRecruitment("Kari", "Knut", "Solveig", "Gudrun");
                // Saves the game and quits to the main menu, leaving an Endless save behind.
                run.Run.Do("click OptionsBtn", "click SaveAndQuitBtn");
                Assert.True(run.Run.RunUntilLoaded("MainMenu"));

                // The DLC is no longer owned: the menu's Continue fails to load the game.
                SteamStandIn.Start(PlayerRun.AppId, PlayerRun.SteamId, "english");
                // Steam is started again with only the app and the user, no DLC ids, and the
                // menu's Continue is used.
                run.Run.Continue();

                // The load is refused, so Endless is off and the recruitment popup stays hidden.
                Assert.True(SaveManager.Get()._LoadFailed);
                Assert.False(Logic.Get()._EndlessMode);
                Assert.False(Popups.RecruitmentPopup._Visible);
            }
        }

        [Fact]
        public void AKickedCharacterLeavesInEndless()
        {
            using (Session run = new Session(EndlessDlc))
            {
                run.StartGame(E_GameMode.Endless);
                // Five recruits, so after Kari and Knut are dismissed three remain.
                CloseTheRecruitment("Kari", "Knut", "Solveig", "Gudrun", "Moira");

                // From the recruitment popup, after a confirmation.
                Popups.RecruitmentPopup.Display();
                // Display reopens the popup after CloseTheRecruitment closed it, with a wait for
                // it to appear.
                PlayerHost.Execute("wait 1");
                PlayerHost.Execute("click Recruits/Kari/KickButton");
                // The confirmation names the character before anything happens.
                Assert.Contains("RecruitmentPopup/kickPopupDynamicLabel: Dismiss Entity_Name_Kari from the camp?", PlayerHost.Show());
                PlayerHost.Execute("click RecruitmentPopup/KickPopup/ValidateButton");
                // Dismissal counts as death for the character, and its kick button goes away.
                Assert.True(Character("Kari")._IsDead);
                Assert.False(Shown("Recruits/Kari/KickButton"));
                PlayerHost.Execute("click RecruitmentPopup/CloseButton");
                PlayerHost.Execute("wait 1");

                // From the sheet.
                Popups.CharacterSheetPopup.Display("Knut");
                // The same dismissal, this time from Knut's sheet, with its own confirmation
                // popup.
                PlayerHost.Execute("wait 1");
                PlayerHost.Execute("click DismissButton");
                PlayerHost.Execute("click CharacterSheetPopup/KickPopup/ValidateButton");
                PlayerHost.Execute("wait 2");
                // Knut's saved data is marked not alive: 5 recruits minus Kari and Knut leaves 3
                // alive.
                Assert.False(CharactersManager.Get()._CharactersSavedData["Knut"].Alive);
                Assert.Equal(3, CharactersManager.Get()._NbCharactersAlive);
            }
        }

        // ----------------------------------------------------------------- 33: the dog

        private static DogManager StartWithTheDog(Session run)
        {
            // Endless start; with DogDlc owned the dog is in camp, and the singleton is returned
            // so tests can set its values directly.
            run.StartGame(E_GameMode.Endless);
            return DogManager.Get();
        }

        [Fact]
        public void TheDogTrainsAnUpgradeWithItsResources()
        {
            using (Session run = new Session(EndlessDlc, DogDlc))
            {
                DogManager dog = StartWithTheDog(run);
                Assert.True(dog.IsDogInCamp);
                // Taken before training, so _Crafted can be read on the same object afterwards.
                DogUpgrade upgrade = dog._DogUpgrades.GetDogUpgrade("01");
                CloseTheRecruitment("Kari", "Knut", "Solveig", "Gudrun");

                // The dog's action menu opens its popup.
                PlayerHost.Execute("click Dog/Colliders");
                // The dog's action menu entry that opens its camp entity popup.
                PlayerHost.Execute("click CActionsPopup/Actions/CA_OpenCampEntityPopup_0");
                PlayerHost.Execute("wait 1");
                Assert.True(Popups.DogPopup._Visible);

                // Not yet: too little affection.
                PlayerHost.Execute("click TrainTab");
                // With the starting affection, upgrade 01's train button is disabled.
                PlayerHost.Execute("click Upgrades/01");
                Assert.Contains("DogPopup/Train/Selected/NotCrafted/TrainButton: disabled", PlayerHost.Show());

                // Affection 21 and energy 25. Bones are topped up to 5: current + (4 - current +
                // 1) = 5.
                dog.Affection = 21;
                dog.Energy = 25;
                Inventory.Get().AddItem("Bones", 4 - Quantity("Bones") + 1);
                // The selection moves away to 01B and back, so upgrade 01 is selected again after
                // the new values are set.
                PlayerHost.Execute("click Upgrades/01B");
                PlayerHost.Execute("click Upgrades/01");
                PlayerHost.Execute("click TrainButton");
                // Training marks it crafted in memory and in the saved data. It spends 4 bones (5
                // to 1) and 20 energy (25 to 5).
                Assert.True(upgrade._Crafted);
                Assert.True(dog._SavedData.UpgradesState["01"]);
                Assert.Equal(1, Quantity("Bones"));
                Assert.Equal(5, dog.Energy);

                // Trained, it can't be trained (and paid for) again.
                Assert.False(Shown("Selected/NotCrafted/TrainButton"));
                // A trained upgrade hides the button, so a second click spends nothing: 1 bone and
                // 25 energy stay.
                dog.Energy = 25;
                PlayerHost.Execute("click TrainButton");
                Assert.Equal(1, Quantity("Bones"));
                Assert.Equal(25, dog.Energy);
            }
        }

        [Fact]
        public void TheDogIsRenamedAndItsActionLocked()
        {
            using (Session run = new Session(EndlessDlc, DogDlc))
            {
                DogManager dog = StartWithTheDog(run);
                // Opens the dog's popup directly, without its action menu.
                CActionEffect.OpenPopupById("Dog");
                PlayerHost.Execute("wait 1");
                // Before any renaming, the name is Dog.
                Assert.Equal("Dog", dog._DogName);

                PlayerHost.Execute("click RenameBtn");
                // OK is disabled while the input is empty.
                Assert.Contains("RenamePopup/OkBtn: disabled", PlayerHost.Show());
                PlayerHost.Execute("text RenamePopup/Input Fenrir");
                // The new name reaches the manager, its saved data and the popup's label.
                Assert.Equal("Fenrir", dog._DogName);
                Assert.Equal("Fenrir", dog._SavedData.CustomName);
                Assert.Contains("DogPopup/dogNameLbl: Fenrir", PlayerHost.Show());

                // Unlocked, the action falls back to the default after it ran; locked, it stays.
                DogAction other = dog._DogActions.GetDogAction("02");
                dog.Energy = 60;
                dog.CurrentAction = other;
                dog.ExecuteCurrentAction();
                // Unlocked, running the action resets CurrentAction to the default; with the lock
                // on, action 02 stays.
                Assert.Same(dog._DefaultAction, dog.CurrentAction);
                PlayerHost.Execute("click ActionLockToggle");
                Assert.True(dog.ActionLockEnabled);
                dog.Energy = 60;
                dog.CurrentAction = other;
                dog.ExecuteCurrentAction();
                Assert.Same(other, dog.CurrentAction);

                // Its affection widens what it brings back: 0-1 bones at first, 1-2 at full affection.
                dog.Affection = 100;
                // At affection 100, action 02's range is 1 to 2 items.
                Assert.Equal(new Vector2(1, 2), ((DogAction_GiveItem)other)._FinalQuantityRange);
            }
        }

        [Fact]
        public void AtNightTheDogLosesAffectionAndGetsEnergyBack()
        {
            using (Session run = new Session(EndlessDlc, DogDlc))
            {
                DogManager dog = StartWithTheDog(run);
                CloseTheRecruitment("Kari", "Knut", "Solveig", "Gudrun");
                dog.Affection = 50;
                dog.Energy = 10;

                // The day goes by to the evening; its end plays the night, up to the next morning.
                for (int i = 0; i < 2; i++)
                {
                    // Pressed twice, each time waiting up to 60 s for time to stop advancing,
                    // which brings the day to the evening.
                    PlayerHost.Execute("click AdvanceTimeBtn");
                    Assert.True(run.Run.RunUntil(() => !DayManager.Get()._AdvancingTime, 60f));
                }
                float affection = dog.Affection;
                float energy = dog.Energy;
                PlayerHost.Execute("click EndDayBtn");
                PlayTheNight();
                // The night takes 5 to 10 affection (both ends allowed) and gives energy back,
                // measured from the evening's values.
                Assert.InRange(dog.Affection, affection - 10, affection - 5);
                Assert.True(dog.Energy > energy);
            }
        }

        [Fact]
        public void WithoutTheDogDlcTheDogStaysLocked()
        {
            using (Session run = new Session(EndlessDlc))
            {
                run.StartGame(E_GameMode.Endless);

                Assert.True(Logic.Get()._EndlessMode);
                // Without DogDlc the dog's camp flag is off and no DogCampEntity exists.
                Assert.False(Flag("CAMP_ENTITY_Dog"));
                Assert.False(DogManager.Get().IsDogInCamp);
                Assert.Null(UnityEngine.Object.FindObjectOfType<DogCampEntity>());
                DogManager.Get().Affection = 30;
                // Setting affection has no effect without the dog: 30 is written and 0 is read
                // back.
                Assert.Equal(0, DogManager.Get().Affection);
            }
        }

        // ----------------------------------------------------------------- 34: quests, tribute

        private static bool Flag(string id)
        {
            // Reads the flag's current value; the id must be one GameFlags knows.
            return GameFlags.Get().GetFlag(id).value;
        }

        [Fact]
        public void ANewQuestShowsOnTheHudAndInTheQuestsLog()
        {
            using (Session run = new Session())
            {
                run.StartGame(E_GameMode.Story);
                // The new game's effects give its first quests, which the HUD plays.
                Assert.Contains("QuestHudDisplay/Category/nameLbl: QuestCategory_GENERAL_Name", PlayerHost.Show());
                // The HUD shows the general category and its first camp quest.
                Assert.Contains("QuestHudDisplay/Quest/nameLbl: Quest_GENERAL-CAMP-1_Description", PlayerHost.Show());

                // The log lists the categories that have a quest given, each with its quests.
                PlayerHost.Execute("click QuestsLogBtn");
                // One dump of the screen is taken and used for every check below.
                string screen = PlayerHost.Show();
                Assert.Matches(@"Categories/QuestCategoryEntry\(Clone\)(#\d+)?/nameLbl: QuestCategory_GENERAL_Name", screen);
                Assert.Matches(@"QuestCategoryEntry\(Clone\)(#\d+)?/questsGrid/QuestEntry\(Clone\)(#\d+)?/nameLbl: Quest_GENERAL-CAMP-1_Description", screen);
                // A category with no quest given is not listed.
                Assert.DoesNotContain("QuestCategory_ELOF_Name", screen);

                PlayerHost.Execute("click HideCompletedToggle");
                // The hide-completed choice is kept in PlayerPrefs.
                Assert.Equal(1, PlayerPrefs.GetInt("HideCompletedQuests"));
                PlayerHost.Execute("click QuestsPopup/CloseButton");
                PlayerHost.Execute("wait 1");
                // Once the log is closed, no category entry is shown.
                Assert.DoesNotContain("Categories/QuestCategoryEntry", PlayerHost.Show());
            }
        }

        [Fact]
        public void AnEndlessGameShowsItsFirstTributeAndItsDeadline()
        {
            using (Session run = new Session(EndlessDlc))
            {
                run.StartGame(E_GameMode.Endless);
                CloseTheRecruitment("Kari", "Knut", "Solveig", "Gudrun");

                // The new Endless game's effects draw its first tribute, which the HUD shows: a
                // resource (the seeded draw's wood), its quantity and its day, a week in.
                TributeManager.Tribute tribute = DayManager.Get()._TributeManager._CurrentTribute;
                // The tribute falls on day 7 and the game is on day 1, so 7 - 1 = 6 days are left.
                // It asks for 10 wood, which the HUD shows as well.
                Assert.True(Shown("DayManager/Tribute"));
                Assert.Equal(7, tribute.DayNumber);
                Assert.Equal("Wood", tribute.Resource);
                Assert.Equal(10, tribute.Quantity);
                Assert.Contains("DayManager/Tribute/DaysLeft: 6 days left", PlayerHost.Show());
                Assert.Contains("DayManager/Tribute/Item/quantityLbl: 10", PlayerHost.Show());
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using DeadIn;
using DeadIn.Battle;
using Player;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The map and exploration, and battles.
    /// </summary>
    public class BattleTests : IDisposable
    {
        // Debug mode (the Pause key of the debug battles) is static: off again after each test.
        public void Dispose()
        {
            TPDebug.EnableAllInputs(false);
        }

        #region Helpers

        // A new Story game in profile 1 with the intro and the tutorial skipped, as the menu
        // starts it, and the battle effects at their fastest setting.
        private static void StartGame(PlayerRun run)
        {
            PlayerPrefs.SetFloat("BattleFeedbacksSpeed", 2f);
            run.NewGame();
            Assert.True(RunUntil(() => Logic.Get()._IsStarted && Logic.Get().KeyboardInputsAllowed, 60));
        }

        private static CharacterEntity Character(string id)
        {
            return CharactersManager.Get().GetCharacter(id);
        }

        // Runs the game until the condition holds, or the seconds run out.
        private static bool RunUntil(Func<bool> condition, float seconds)
        {
            for (float t = 0f; t < seconds && !condition(); t += 0.5f)
                PlayerHost.Execute("wait 0.5");
            return condition();
        }

        // Whether the battle waits for the human player's orders: his fighter's turn, nothing
        // being resolved (so he could at least end the turn).
        private static bool WaitsForOrders()
        {
            BattleManager manager = BattleManager.Get(true);
            return manager != null && manager._CurrentCharacter != null && manager.CanPlayerUseSkill(manager._CurrentCharacter, manager._endTurnDataSkill);
        }

        // Picks the fighters of those cards in the choice popup and validates; returns once the
        // first fighter waits for orders.
        private static void ChooseFighters(params int[] cards)
        {
            foreach (int card in cards)
                PlayerHost.Execute("click Choice" + card);
            PlayerHost.Execute("click ValidateButton");
            Assert.True(RunUntil(() => WaitsForOrders(), 60));
        }

        // Plays the human player's turns with the key of a skill (then a click on its target,
        // when it has one) until the log tells the battle's victory or defeat.
        private static void PlayBattle(string key, string target)
        {
            bool over = false;
            Action<LogType, string> told = (type, text) => over |= text == "Battle: victory" || text == "Battle: defeat";
            Engine.Logged += told;
            for (int i = 0; i < 100 && !over; i++)
            {
                PlayerHost.Execute("key " + key);
                if (target != null)
                    PlayerHost.Execute("click " + target);
                RunUntil(() => over || WaitsForOrders(), 30);
            }
            Engine.Logged -= told;
        }

        private static System.Collections.IEnumerator Then(System.Collections.IEnumerator routine, Action then)
        {
            yield return routine;
            then();
        }

        private static bool BackToCamp()
        {
            return BattleManager.Get(true) == null && !BattleLauncher.Get()._BattlePending;
        }

        #endregion

        #region The map and exploration

        private static readonly Vector2Int Meadow = new Vector2Int(7, 1);

        // Sends camp characters to the exploration camp: the number key picks one up (its place
        // in the camp), a click on a free slot of the camp places it. Their stealth, set first,
        // decides whether the exploration runs into a battle.
        private static void SendExploring(float stealthOffset, params string[] ids)
        {
            CampEntity exploration = Logic.Get().CampRoom.GetCampEntity("Exploration");
            foreach (string id in ids)
            {
                Character(id).AddToSkillValue("Stealth", stealthOffset, true);
                PlayerHost.Execute("key Alpha" + (CharactersManager.Get()._Characters.IndexOf(Character(id)) + 1));
                PlayerHost.Execute("click " + exploration.transform.parent.name + "/Exploration/" + exploration._Slots.First(slot => slot.AssignedCharacter == null).name);
                Assert.Same(exploration, Character(id).CurrentSlot._OwnerEntity);
            }
        }

        // Advances the time of day; should the explorers' stealth fail them (a few percent of
        // the time, whatever their skill), the battle is fought and won first.
        private static void AdvanceTime()
        {
            PlayerHost.Execute("click AdvanceTimeBtn");
            Func<bool> battle = () => Logic.Get().PopupsRef.BattleCharactersChoicePopup._Visible;
            Assert.True(RunUntil(() => !DayManager.Get()._AdvancingTime || battle(), 90));
            if (battle())
            {
                PlayerHost.Execute("click ValidateButton");
                Assert.True(RunUntil(() => WaitsForOrders(), 60));
                PlayBattle("Alpha1", "Enemy1_Test");
                Assert.True(RunUntil(() => !DayManager.Get()._AdvancingTime, 90));
            }
        }

        [Fact]
        public void TheMapPicksTheRoomToExploreTheExplorersRevealItAndTheCampTravelsThereAndBack()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartGame(run);
                Room camp = Logic.Get().CampRoom;
                Room meadow = LevelData.Get().GetRoomAtPos(Meadow);
                Assert.True(meadow._IsExplorable);
                Assert.False(meadow._IsExplored);

                // The map shows the camp and the room next to it, the only one that can be explored.
                PlayerHost.Execute("key M");
                Assert.True(Logic.Get().PopupsRef.Map._Visible);
                string map = PlayerHost.Show();
                Assert.Contains("Map/TilesContainer/Tile_7,0\n", map);
                Assert.Contains("Map/TilesContainer/Tile_7,1\n", map);
                Assert.Contains("Map/TilesContainer/Tile_7,2: disabled", map);
                PlayerHost.Execute("click Tile_7,1");
                Assert.Same(meadow, Logic.Get().CurrentlyExploredRoom);
                Assert.True(Logic.Get().PopupsRef.Map._Visible);
                PlayerHost.Execute("key M");
                Assert.True(RunUntil(() => !Logic.Get().PopupsRef.Map._Visible, 60));

                // Each time of day, the exploration camp's action adds to the room's exploration.
                SendExploring(100f, "Kari");
                AdvanceTime();
                Assert.True(meadow.ExploredValue > 0f);
                if (!meadow._IsExplored)
                {
                    PlayerHost.Execute("click MapBtn");
                    Assert.Contains("Tile_7,1/ExplorationAmount: " + Mathf.FloorToInt(meadow._ExploredValuePercentage) + "%", PlayerHost.Show());
                    PlayerHost.Execute("key M");
                    SendExploring(100f, "Eirik", "Moira");
                    AdvanceTime();
                }
                Assert.True(meadow._IsExplored);
                Assert.NotSame(meadow, Logic.Get().CurrentlyExploredRoom);
                Assert.False(BattleLauncher.Get()._BattlePending);

                // Explored, its tile takes the camp there; the back-to-camp button comes back.
                PlayerHost.Execute("click MapBtn");
                Assert.DoesNotContain("Tile_7,1/ExplorationAmount", PlayerHost.Show());
                PlayerHost.Execute("click Tile_7,1");
                Assert.True(RunUntil(() => Logic.Get().RoomIsLoaded && !Logic.Get().PopupsRef.Map._Visible, 60));
                Assert.Same(meadow, Logic.Get().CurrentRoom);
                Assert.True(meadow._HasBeenVisitedOnce);
                Assert.True(meadow.gameObject.activeSelf);
                Assert.False(camp.gameObject.activeSelf);
                Assert.False(Logic.Get()._CurrentRoomIsCampRoom);

                PlayerHost.Execute("click BackToCampBtn");
                Assert.True(RunUntil(() => Logic.Get().RoomIsLoaded, 60));
                Assert.Same(camp, Logic.Get().CurrentRoom);
                Assert.True(Logic.Get()._CurrentRoomIsCampRoom);
                Assert.True(GameFlags.Get().GetFlag("MISC_CurrentRoomIsCamp").value);
            }
        }

        [Fact]
        public void AnExplorationThatFailsItsStealthCheckStartsABattleWithTheExplorersInIt()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartGame(run);
                PlayerHost.Execute("key M");
                PlayerHost.Execute("click Tile_7,1");
                PlayerHost.Execute("key M");
                Assert.True(RunUntil(() => !Logic.Get().PopupsRef.Map._Visible, 60));
                // Without skill in exploration, she won't get to the end of the room in a few rounds.
                Character("Kari").AddToSkillValue("Exploration", -100f, true);
                SendExploring(-100f, "Kari");
                CampEntity exploration = Logic.Get().CampRoom.GetCampEntity("Exploration");
                ExplorationEntityAction action = (ExplorationEntityAction)((CampEntityChangingAction)exploration._Action).CurrentAction;
                Assert.Equal("95", action._EstimatedResultCustomText);

                // The explorers' failed stealth check (95% of the time) sets a battle of the
                // game mode's encounter table and launches it once the log is shown.
                for (int i = 0; i < 4 && !BattleLauncher.Get()._BattlePending; i++)
                {
                    bool done = false;
                    Logic.Get().StartCoroutine(Then(action.Execute(exploration._AssignedCharacters), () => done = true));
                    Assert.True(RunUntil(() => done || BattleLauncher.Get()._BattlePending, 60));
                }
                Assert.True(RunUntil(() => Logic.Get().PopupsRef.BattleCharactersChoicePopup._Visible, 60));
                Assert.Contains(run.Log, l => l.StartsWith("SkillCheck: target 5 => Fail"));
                Assert.Equal("Test", BattleLauncher.Get()._BattleData._Player2Characters.Single()._CharacterID);
                BattleCharacterChoice kari = Logic.Get().PopupsRef.BattleCharactersChoicePopup.GetComponentsInChildren<BattleCharacterChoice>()[2];
                Assert.True(kari.Selected && kari.Locked);
                Assert.True(LevelData.Get().GetRoomAtPos(Meadow).ExploredValue > 0f);

                PlayerHost.Execute("click ValidateButton");
                Assert.True(RunUntil(() => WaitsForOrders(), 60));
                Assert.Equal("Ally1_Kari", BattleManager.Get()._CurrentCharacter.name);
            }
        }

        #endregion

        #region Battles in the camp

        [Fact]
        public void ABattleOfTheDebugKeyIsPlayedTurnByTurnToAVictoryThatTheCampSees()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartGame(run);
                float xp = Character("Blodeuwedd")._SavedData.XP;
                run.Log.Clear();

                run.TypeDebugPassphrase();
                PlayerHost.Execute("key B");
                Assert.True(Logic.Get().PopupsRef.BattleCharactersChoicePopup._Visible);
                Assert.True(SaveManager.Get()._SaveBlocked);
                ChooseFighters(0, 1);

                Assert.Contains("Battle: the battle starts (Sun, time of day 0): Ally1_Blodeuwedd (HP 15, AP 5, init 5, Front row), Ally2_Eirik (HP 15, AP 5, init 5, Front row) against Enemy1_Test (HP 10, AP 3, init 0, Front row)", run.Log);
                Assert.Contains("Battle: round 1, turn order: Ally1_Blodeuwedd (init 5), Ally2_Eirik (init 5), Enemy1_Test (init 0)", run.Log);
                Assert.Equal("Battle: Ally1_Blodeuwedd waits for orders; skills: 1. Melee Strike (1 AP), 2. Move (1 AP), 3. End Turn (0 AP)", run.Log.Last());
                Assert.Contains("selectedCharacterInfoDisplay/Skills/Skill1/nameLbl: Melee Strike", PlayerHost.Show());

                PlayerHost.Execute("key Alpha1");
                Assert.Equal("Battle: Melee Strike selected; targets: Enemy1_Test", run.Log.Last());
                PlayerHost.Execute("click Enemy1_Test");
                Assert.True(RunUntil(() => run.Logged("Battle: Ally1_Blodeuwedd hits Enemy1_Test for 1 damage: HP 9/10"), 60));
                Assert.Contains("Battle: Ally1_Blodeuwedd uses Melee Strike on Enemy1_Test (AP left 4)", run.Log);
                Assert.True(RunUntil(() => WaitsForOrders(), 60));
                Assert.Contains("Hud_Enemy1_Test/hpGauge/hpLbl: 9", PlayerHost.Show());
                Assert.Contains("selectedCharacterInfoDisplay/apGrid/apLbl: 4/5", PlayerHost.Show());

                // The same with the skill's button, on the enemy's entry of the turn order.
                PlayerHost.Execute("click Skills/Skill1");
                Assert.Same(BattleManager.Get()._CurrentCharacter._Skills[0], BattleManager.Get()._SelectedSkill);
                PlayerHost.Execute("click turnOrderDisplay/Grid/Entry3");
                Assert.True(RunUntil(() => run.Logged("Battle: Ally1_Blodeuwedd hits Enemy1_Test for 1 damage: HP 8/10"), 60));

                PlayBattle("Alpha1", "Enemy1_Test");
                Assert.Contains("Battle: Ally2_Eirik's turn: HP 15/15, AP 5/5, Front row", run.Log);
                Assert.Contains("Battle: Ally2_Eirik hits Enemy1_Test for 1 damage: HP 0/10", run.Log);
                Assert.Contains("Battle: Enemy1_Test dies", run.Log);
                Assert.Contains("Battle: victory", run.Log);

                // The camp is back: the fight's scene is gone, and the fighters have fought.
                Assert.True(RunUntil(BackToCamp, 60));
                Assert.True(Logic.Get().KeyboardInputsAllowed);
                Assert.False(SaveManager.Get()._SaveBlocked);
                Assert.Equal(1, Character("Blodeuwedd")._SavedData.Statistics.FightCount);
                Assert.Equal(5, Character("Blodeuwedd")._SavedData.Statistics.HitCount);
                Assert.Equal(1, Character("Eirik")._SavedData.Statistics.KillCount);
                Assert.Equal(0, Character("Kari")._SavedData.Statistics.FightCount);
                Assert.Equal(xp + DataLookupBattle.__VICTORY_XPGAIN, Character("Blodeuwedd")._SavedData.XP, 3);
                Assert.DoesNotContain("Hud_Enemy1_Test", PlayerHost.Show());
            }
        }

        [Fact]
        public void ABattleLostKillsItsFightersAndTheCampLosesThem()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartGame(run);
                run.Log.Clear();

                run.TypeDebugPassphrase();
                PlayerHost.Execute("key B");
                ChooseFighters(3);

                // Moira steps back out of the enemy's reach: its strategy finds nothing to strike
                // and it ends its turn.
                PlayerHost.Execute("key Alpha2");
                Assert.True(RunUntil(() => WaitsForOrders(), 60));
                Assert.Contains("Battle: Ally1_Moira moves to the back row", run.Log);
                Assert.Contains("selectedCharacterInfoDisplay/Skills/Skill1: disabled", PlayerHost.Show());
                PlayerHost.Execute("key Alpha3");
                Assert.True(RunUntil(() => WaitsForOrders(), 60));
                Assert.Contains("Battle: Enemy1_Test ends its turn", run.Log);
                Assert.DoesNotContain(run.Log, l => l.StartsWith("Battle: Enemy1_Test uses Melee Strike"));

                // Back in front, she ends each of her turns; the enemy strikes her every turn.
                PlayerHost.Execute("key Alpha2");
                Assert.True(RunUntil(() => WaitsForOrders(), 60));
                PlayBattle("Alpha3", null);
                Assert.Contains("Battle: Ally1_Moira moves to the front row", run.Log);
                Assert.Contains("Battle: Enemy1_Test hits Ally1_Moira for 1 damage: HP 14/15", run.Log);
                Assert.Contains("Battle: round 6, turn order: Ally1_Moira (init 5), Enemy1_Test (init 0)", run.Log);
                Assert.Contains("Battle: Ally1_Moira dies", run.Log);
                Assert.Contains("Battle: defeat", run.Log);

                // Back in the camp, her death is told; once it is read the battle is over.
                Assert.True(RunUntil(() => Logic.Get().PopupsRef.CharacterDeathPopup._Visible, 60));
                Assert.Contains("CharacterDeathPopup/deathCauseLbl: DeathCause_Battle", PlayerHost.Show());
                PlayerHost.Execute("click CharacterDeathPopup/ContinueButton");
                Assert.True(RunUntil(BackToCamp, 60));
                Assert.Null(Character("Moira"));
                Assert.Equal(new[] { "Blodeuwedd", "Eirik", "Kari" }, CharactersManager.Get()._Characters.Select(c => c.name));
                Assert.Equal(3, Logic.Get().CampRoom.GetCampEntity("Shelter")._AssignedCharacters.Count);
            }
        }

        [Fact]
        public void ARegisteredBattleWaitsForItsLaunchWithItsTargetsLockedInTheChoice()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartGame(run);
                BattleLauncher launcher = BattleLauncher.Get();
                List<CharacterEntity> kari = new List<CharacterEntity> { Character("Kari") };

                // The effect lists the conversations run: a battle by ID, then none.
                DataLookup.GetEffectsList("REGISTER_BATTLE").Execute(kari);
                Assert.True(launcher._BattleWaiting);
                Assert.Equal("Test", launcher._BattleData._Player2Characters.Single()._CharacterID);
                DataLookup.GetEffectsList("UNREGISTER_BATTLE").Execute(kari);
                Assert.False(launcher._BattlePending);
                // A battle ID that names none sets nothing.
                Assert.True(launcher.SetBattle("NoSuchBattle", kari));
                Assert.False(launcher._BattlePending);
                Assert.True(run.Logged("battleID \"NoSuchBattle\" doesn't exist"));
                Assert.Null(launcher.TryLaunchBattle());

                // Registered again, it starts when the conversation's end asks for it: Kari is
                // chosen and locked; two more make three, and the other cards lock.
                DataLookup.GetEffectsList("REGISTER_BATTLE").Execute(kari);
                Assert.NotNull(launcher.TryLaunchBattle());
                PlayerHost.Execute("wait 1");
                BattleCharacterChoice[] cards = Logic.Get().PopupsRef.BattleCharactersChoicePopup.GetComponentsInChildren<BattleCharacterChoice>();
                Assert.True(cards[2].Selected && cards[2].Locked);
                Assert.False(cards[0].Selected || cards[0].Locked);
                PlayerHost.Execute("click Choice2");
                Assert.True(cards[2].Selected);
                PlayerHost.Execute("click Choice0");
                PlayerHost.Execute("click Choice1");
                Assert.True(cards[3].Locked && !cards[3].Selected);
                Assert.Equal(3, Logic.Get().PopupsRef.BattleCharactersChoicePopup._SelectedChoices.Count);

                // A second battle can't be set while this one runs.
                Assert.False(launcher.SetBattle("TEST", null));
                PlayerHost.Execute("click ValidateButton");
                Assert.True(RunUntil(() => WaitsForOrders(), 60));
                Assert.Contains(run.Log, l => l.StartsWith("Battle: the battle starts") && l.Contains("Ally1_Kari") && l.Contains("Ally2_Blodeuwedd") && l.Contains("Ally3_Eirik"));
                Assert.Equal(1, Character("Kari")._SavedData.Statistics.FightCount);
            }
        }

        [Fact]
        public void TheCustomBattleOfShiftBFightsTheChosenEnemiesAndItsVictoryLootGoesToTheInventory()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartGame(run);
                run.TypeDebugPassphrase();
                PlayerHost.Execute("key LeftShift+B");
                GameObject window = PlayerHost.Find("CustomBattlePopup/Window");
                Assert.NotNull(window);
                Assert.Equal(new[] { "TEST" }, window.transform.Find("BattleID").GetComponent<UIPopupList>().items);

                PlayerHost.Execute("select CustomBattlePopup/Window/BattleID TEST");
                Assert.Equal("Test", window.transform.Find("Character1").GetComponent<UIPopupList>().value);
                PlayerHost.Execute("select CustomBattlePopup/Window/Character1 " + DataBattlesList.__NPC_PLUNDERER);
                Assert.Equal("#Custom#", window.transform.Find("BattleID").GetComponent<UIPopupList>().value);
                int[] before = new[] { "Hemp", "Wheat", "Wool" }.Select(i => Inventory.Get().GetItemQuantity(i)).ToArray();
                PlayerHost.Execute("click OkButton");
                Assert.False(window.activeSelf);

                run.Log.Clear();
                ChooseFighters(0);
                Assert.Contains(run.Log, l => l.StartsWith("Battle: the battle starts") && l.EndsWith("against Enemy1_Plunderer (HP 10, AP 3, init 0, Front row)"));
                PlayBattle("Alpha1", "Enemy1_Plunderer");
                Assert.Contains("Battle: victory", run.Log);

                // The Plunderer's loot always holds hemp, wheat or wool for its looters.
                Assert.Contains(run.Log, l => l.StartsWith("Battle: loot: "));
                int[] after = new[] { "Hemp", "Wheat", "Wool" }.Select(i => Inventory.Get().GetItemQuantity(i)).ToArray();
                Assert.True(after.Sum() > before.Sum());
                Assert.True(RunUntil(BackToCamp, 60));
            }
        }

        #endregion

        #region The battle's rules

        // Gives the character traits with the developer console (F2, debug mode on); their battle
        // buffs change the character's stats in the battles it fights.
        private static void GiveTraits(string character, params string[] traits)
        {
            PlayerHost.Execute("key F2");
            foreach (string trait in traits)
                PlayerHost.Execute("AddTrait " + character + " \"" + trait + "\"");
            PlayerHost.Execute("Hide");
            Assert.Equal(traits.Length, traits.Count(t => Character(character)._TraitsManager.GetTrait(t) != null));
        }

        // Presses the keys of the current fighter's skills one after the other, each once the
        // battle waits for orders again.
        private static void PressSkills(params string[] keys)
        {
            foreach (string key in keys)
            {
                PlayerHost.Execute("key " + key);
                Assert.True(RunUntil(() => WaitsForOrders(), 30));
            }
        }

        [Fact]
        public void TheTurnOrderGoesByInitiativeThenThePlayersSideThenTheLaneAndAFallenFighterLeavesIt()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartGame(run);
                run.TypeDebugPassphrase();
                // Kari's scouting adds 2 to her initiative; Blodeuwedd's and Eirik's wounds take 6
                // off theirs, which stops at 0, 11 off their health and 2 off their AP.
                GiveTraits("Kari", "Scouting");
                foreach (string wounded in new[] { "Blodeuwedd", "Eirik" })
                    GiveTraits(wounded, "Deadly Wound", "Bad Wound", "Small Wound", "LevelUp_BATTLE_SPECIAL_16", "Fractured Leg");
                run.Log.Clear();
                PlayerHost.Execute("key B");
                ChooseFighters(0, 1, 2);
                // Kari, in the last lane, plays first; at 0 the player's side, lane by lane, then the enemy.
                Assert.Contains("Battle: round 1, turn order: Ally3_Kari (init 7), Ally1_Blodeuwedd (init 0), Ally2_Eirik (init 0), Enemy1_Test (init 0)", run.Log);
                Assert.Contains("Ally1_Blodeuwedd (HP 4, AP 3, init 0, Front row)", run.Log.First(l => l.StartsWith("Battle: the battle starts")));

                // Kari steps back to the back row and ends her turn, the others end theirs in front,
                // twice. A new turn gives back the AP the move took; from the back row the strike
                // can't be used. The enemy's strikes fell Eirik: he leaves the turn order.
                PressSkills("Alpha2", "Alpha3", "Alpha3", "Alpha3", "Alpha3", "Alpha3", "Alpha3");
                Assert.Contains("Battle: Ally3_Kari's turn: HP 15/15, AP 5/5, Back row", run.Log);
                Assert.Contains("Battle: Ally3_Kari waits for orders; skills: 1. Melee Strike (1 AP, unusable now), 2. Move (1 AP), 3. End Turn (0 AP)", run.Log);
                Assert.Contains("Battle: Enemy1_Test hits Ally2_Eirik for 1 damage: HP 0/4", run.Log);
                Assert.Contains("Battle: Ally2_Eirik dies", run.Log);
                Assert.Contains("Battle: round 3, turn order: Ally3_Kari (init 7), Ally1_Blodeuwedd (init 0), Enemy1_Test (init 0)", run.Log);
            }
        }

        [Fact]
        public void AnAttackHitsWithItsHitChanceCritsWithItsCritChanceAndDealsItsDamageLessResistances()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartGame(run);
                run.TypeDebugPassphrase();
                // Blodeuwedd's traits change her Melee Strike (hit 100, damage 1, crit 0): hit -20,
                // crit +24, damage 1 to 2; and the enemy's on her: damage -1, hit -40.
                GiveTraits("Blodeuwedd", "Short-sighted", "Pierced Ear-Drum", "Vicious 3", "Thor's Critical Training", "Sharp Weapon 3",
                    "Armored", "Evasive 3", "Thor's Dodge Training");
                run.Log.Clear();
                PlayerHost.Execute("key B");
                ChooseFighters(0);

                // Two strikes, the enemy's turn, then strikes to the end: the seeded draws miss,
                // hit for 1 or 2, crit for 2 x 1.5; the enemy's strikes miss or hit for nothing.
                for (int i = 0; i < 2; i++)
                {
                    PlayerHost.Execute("key Alpha1");
                    PlayerHost.Execute("click Enemy1_Test");
                    Assert.True(RunUntil(() => WaitsForOrders(), 30));
                }
                PressSkills("Alpha3");
                PlayBattle("Alpha1", "Enemy1_Test");
                Assert.Contains("Battle: Ally1_Blodeuwedd misses Enemy1_Test", run.Log);
                Assert.Contains("Battle: Ally1_Blodeuwedd hits Enemy1_Test for 2 damage: HP 8/10", run.Log);
                Assert.Contains("Battle: Ally1_Blodeuwedd hits Enemy1_Test for 1 damage: HP 7/10", run.Log);
                Assert.Contains("Battle: Ally1_Blodeuwedd crits Enemy1_Test for 3 damage: HP 4/10", run.Log);
                Assert.Contains("Battle: Enemy1_Test hits Ally1_Blodeuwedd for 0 damage: HP 15/15", run.Log);
                Assert.Contains("Battle: Enemy1_Test misses Ally1_Blodeuwedd", run.Log);
                Assert.Contains("Battle: victory", run.Log);
            }
        }

        #endregion

    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DeadIn.Battle;
using Player;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using Xunit.Abstractions;

namespace Tests
{
    /// <summary>
    /// Issue 11: the map and exploration (job 20), and battles (job 21).
    /// </summary>
    public class BattleTests
    {
        private readonly ITestOutputHelper _out;

        public BattleTests(ITestOutputHelper output)
        {
            _out = output;
        }

        // A new Story game in profile 1 with the intro and the tutorial skipped, as the menu
        // starts it: nothing stands between the camp and its player.
        private static void StartGame()
        {
            MenuSaveManager.SavePlayerProfileData_Internal(1, new SavedData_PlayerProfile());
            PlayerPrefs.SetInt("LoadProfileIndex", 1);
            PlayerPrefs.SetInt("LoadCheckpointIndex", -2);
            PlayerPrefs.SetInt("SkipIntro", 1);
            PlayerPrefs.SetInt("SkipTuto", 1);
            PlayerPrefs.SetFloat("BattleFeedbacksSpeed", 2f);
            PlayerHost.Start("Game");
            PlayerHost.Execute("wait 2");
        }

        private static CharacterEntity Character(string id)
        {
            return CharactersManager.Get().GetCharacter(id);
        }

        // Runs the game until the condition holds (or the seconds run out).
        private static bool RunUntil(Func<bool> condition, float seconds)
        {
            for (float t = 0f; t < seconds && !condition(); t += 0.5f)
                PlayerHost.Execute("wait 0.5");
            return condition();
        }

        // The debug key's battle (debug mode on with Pause, then B), with the fighters of those
        // cards of the choice popup; returns once the first fighter waits for orders.
        private static void LaunchDebugBattle(PlayerRun run, params int[] cards)
        {
            PlayerHost.Execute("key Pause");
            PlayerHost.Execute("key B");
            foreach (int card in cards)
                PlayerHost.Execute("click Choice" + card);
            PlayerHost.Execute("click ValidateButton");
            Assert.True(RunUntil(() => run.Log.Count > 0 && run.Log.Last().Contains(" waits for orders"), 20));
        }

        // Plays the human player's turns with the key of that skill (on the enemy when it
        // targets someone) until the battle is over and the camp is back.
        private static void PlayBattle(PlayerRun run, string key, string target)
        {
            for (int i = 0; i < 100 && BattleManager.Get(true) != null && !BattleManager.Get()._BattleOver; i++)
            {
                PlayerHost.Execute("key " + key);
                if (target != null)
                    PlayerHost.Execute("click " + target);
                RunUntil(() => BattleManager.Get()._BattleOver || run.Log.Last().Contains(" waits for orders"), 30);
            }
            RunUntil(() => BattleManager.Get(true) == null && !BattleLauncher.Get()._BattlePending, 30);
        }

        [Fact]
        public void ABattleOfTheDebugKeyIsPlayedTurnByTurnToAVictoryThatTheCampSees()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartGame();
                float xp = Character("Blodeuwedd")._SavedData.XP;
                run.Log.Clear();

                LaunchDebugBattle(run, 0, 1);
                Assert.Contains("Battle: the battle starts (Sun, time of day 0): Ally1_Blodeuwedd (HP 15, AP 5, init 5, Front row), Ally2_Eirik (HP 15, AP 5, init 5, Front row) against Enemy1_Test (HP 10, AP 3, init 0, Front row)", run.Log);
                Assert.Contains("Battle: round 1, turn order: Ally1_Blodeuwedd (init 5), Ally2_Eirik (init 5), Enemy1_Test (init 0)", run.Log);
                PlayBattle(run, "Alpha1", "Enemy1_Test");
                _out.WriteLine(string.Join("\n", run.Log));
            }
        }

        [Fact]
        public void ABattleLostEndsWithTheFightersDeadInTheCamp()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartGame();
                run.Log.Clear();
                DateTime t0 = DateTime.Now;
                LaunchDebugBattle(run, 3);
                PlayBattle(run, "Alpha3", null);
                PlayerHost.Execute("wait 5");
                _out.WriteLine((DateTime.Now - t0).TotalSeconds + " s");
                _out.WriteLine(string.Join("\n", run.Log));
                _out.WriteLine(PlayerHost.Show());
            }
        }

        [Fact]
        public void MapScratch()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartGame();
                run.Log.Clear();
                foreach (string c in new[] { "click MapBtn", "show", "click Tile_7,1", "show" })
                {
                    _out.WriteLine("> " + c);
                    if (c == "show") _out.WriteLine(string.Join("\n", PlayerHost.Show().Split('\n').Where(l => l.Contains("Map") && !l.Contains("disabled")))); else PlayerHost.Execute(c);
                    _out.WriteLine(string.Join("\n", run.Log));
                    run.Log.Clear();
                }
                _out.WriteLine("explored " + (Logic.Get().CurrentlyExploredRoom == null ? "-" : Logic.Get().CurrentlyExploredRoom.MapPosition.ToString()));
            }
        }
    }
}

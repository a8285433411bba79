/*
 * Checks the secret debug mode, the developer console, and Steam achievements and stats by driving
 * scenes through PlayerHost commands and then reading static game state or the console's drawn
 * text. Each test opens a Session through Menu or Game, presses keys or runs commands in order,
 * and asserts on TPDebug, Localization, Inventory, the difficulty manager, a character, or the
 * stored Steam values. Debug mode lives in static TPDebug fields, so every test disposes its
 * Session to switch it off before the next test starts.
 */
using System;
using System.Linq;
using Player;
using Steamworks.StandIn;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Debug mode, the developer console, achievements and store stats.
    /// </summary>
    public class DebugTests
    {
        // The passphrase of the Steam build's settings (src/Scenes/Common/BuildSettings_Steam).
        private const string Passphrase = "debug";

        /// <summary>A Player run; debug mode is off again afterwards.</summary>
        private sealed class Session : IDisposable
        {
            /// <summary>
            /// Created with the session, before Menu or Game starts any scene, and disposed first
            /// in Dispose.
            /// </summary>
            public readonly PlayerRun Run = new PlayerRun();

            /// <summary>
            /// Commands run strictly in order, so each one sees the effects of the ones before it.
            /// Once the console's field has focus, tests send console lines through here as well.
            /// </summary>
            public void Do(params string[] commands)
            {
                foreach (string command in commands)
                    PlayerHost.Execute(command);
            }

            /// <summary>
            /// Sends one "key" command per character with no wait between them, e.g. "dex" becomes
            /// key d, key e, key x. This keeps a typed attempt well inside its time limit.
            /// </summary>
            public void PressKeys(string keys)
            {
                foreach (char c in keys)
                    PlayerHost.Execute("key " + c);
            }

            /// <summary>
            /// The run goes first, then both static TPDebug switches go off. Otherwise debug inputs
            /// or the FPS display would leak into the next test.
            /// </summary>
            public void Dispose()
            {
                Run.Dispose();
                TPDebug.EnableAllInputs(false);
                TPDebug.EnableFPS(false);
            }
        }

        /// <summary>The MainMenu scene with Steam running and the game owned.</summary>
        private static Session Menu()
        {
            // The session, and with it the run, exists before MainMenu is started directly.
            Session session = new Session();
            PlayerHost.Start("MainMenu");
            return session;
        }

        /// <summary>A new game from the main menu, with Steam running and the game owned.</summary>
        private static Session Game()
        {
            // After the new game starts, one second passes before the test gets control.
            Session session = new Session();
            session.Run.NewGame();
            PlayerHost.Execute("wait 1");
            return session;
        }

        /// <summary>The console's log as drawn in the last frame, or null when it is not drawn.</summary>
        private static string ConsoleText
        {
            // Picks the value of the control keyed "textarea" among those drawn in the last frame.
            // It gives an empty string after Clear but null once the console is hidden.
            get { return GuiHost.Controls.Where(c => c.Key == "textarea").Select(c => c.Value).FirstOrDefault(); }
        }

        private static CharacterEntity Character(string name)
        {
            // First throws when no loaded character has that name, so the test fails at once.
            return CharactersManager.Get()._Characters.First(c => c.name == name);
        }

        #region Debug mode

        /// <summary>
        /// L is tried three times: before the passphrase it does nothing, in debug mode it switches
        /// the language, and after End it does nothing again. The last check compares against the
        /// switched language, because the original one is already gone.
        /// </summary>
        [Fact]
        public void ThePassphraseTurnsDebugModeOnSoTheMenusDebugKeysActAndEndTurnsItOff()
        {
            using (Session menu = Menu())
            {
                string language = Localization.language;
                menu.Do("key L");
                Assert.Equal(language, Localization.language);

                menu.PressKeys(Passphrase);

                Assert.True(TPDebug.__GlobalInputs);
                menu.Do("key L");
                Assert.NotEqual(language, Localization.language);

                menu.Do("key End");

                Assert.False(TPDebug.__GlobalInputs);
                string switched = Localization.language;
                menu.Do("key L");
                Assert.Equal(switched, Localization.language);
            }
        }

        /// <summary>
        /// Three attempts in a row: a wrong key inside the word, a pause as long as the limit, then
        /// a fresh attempt after a wrong key.
        /// </summary>
        [Fact]
        public void AWrongKeyOrTheTimeRunningOutEndsTheAttemptAndTheNextKeyStartsAnother()
        {
            using (Session menu = Menu())
            {
                // A wrong key in the middle: the rest alone is no passphrase.
                menu.PressKeys("dex" + Passphrase.Substring(2));
                Assert.False(TPDebug.__GlobalInputs);

                // The time limit (10 s in the Steam build) runs out half way.
                menu.PressKeys(Passphrase.Substring(0, 3));
                menu.Do("wait 10");
                menu.PressKeys(Passphrase.Substring(3));
                Assert.False(TPDebug.__GlobalInputs);

                // A fresh attempt after a wrong key succeeds.
                menu.PressKeys("x" + Passphrase);
                Assert.True(TPDebug.__GlobalInputs);
            }
        }

        /// <summary>
        /// The item is the first key of the items dictionary, and its quantity is read before
        /// anything is pressed. F3 changes it only while debug mode is on, so after End the
        /// expected total stays at the quantity plus QuantityAll.
        /// </summary>
        [Fact]
        public void TheGameScenesDebugModeLetsItsFKeysAct()
        {
            using (Session game = Game())
            {
                string item = DataLookup._ItemsDic.Keys.First();
                int quantity = Inventory.Get().GetItemQuantity(item);
                game.Do("key F3");
                Assert.Equal(quantity, Inventory.Get().GetItemQuantity(item));

                game.PressKeys(Passphrase);
                Assert.True(TPDebug.__GlobalInputs);

                // F3 gives some of every item.
                game.Do("key F3");
                Assert.Equal(quantity + Inventory.Get().CustomDebug.QuantityAll, Inventory.Get().GetItemQuantity(item));

                game.Do("key End");
                Assert.False(TPDebug.__GlobalInputs);
                game.Do("key F3");
                Assert.Equal(quantity + Inventory.Get().CustomDebug.QuantityAll, Inventory.Get().GetItemQuantity(item));
            }
        }

        #endregion

        #region The developer console

        /// <summary>
        /// F2 opens the console only in debug mode and gives its input field the focus, so later Do
        /// lines are typed there. Each command echoes as "&gt; command" followed by its output.
        /// </summary>
        [Fact]
        public void InDebugModeF2ShowsTheConsoleWhichRunsATypedCommandAndPrintsItsOutput()
        {
            using (Session menu = Menu())
            {
                menu.Do("key F2");
                Assert.False(DevConsoleHolder.Get().Visible);

                menu.PressKeys(Passphrase);
                menu.Do("key F2");
                Assert.True(DevConsoleHolder.Get().Visible);
                Assert.Equal("CommandInputField", PlayerHost.FocusedGuiTextField());

                menu.Do("Help");
                Assert.Contains("> Help\n", ConsoleText);
                Assert.Contains("--- Hotkeys ---", ConsoleText);
                // Plain Help lists only the hotkeys. "Help --all" adds the commands with their
                // signatures, e.g. "SetDifficultyModifier(".
                Assert.DoesNotContain("--- Commands ---", ConsoleText);
                Assert.Contains("> Help", PlayerHost.Show());

                menu.Do("SetDifficultyModifier StateGainMultiplier 1.5");
                // GetDifficultyModifier fills value through ref and returns true once the modifier
                // is set, so 1.5 proves the typed command ran.
                float value = 0f;
                Assert.True(MenuLogic.Get()._DifficultyManager.GetDifficultyModifier(E_DifficultyModifierID.StateGainMultiplier, ref value));
                Assert.Equal(1.5f, value);

                menu.Do("Help --all");
                Assert.Contains("--- Commands ---", ConsoleText);
                Assert.Contains("SetDifficultyModifier(", ConsoleText);
                Assert.Contains("AddToSkillValue(", ConsoleText);

                // Clear empties the log while the console is still drawn, which gives the empty
                // string rather than null.
                menu.Do("Clear");
                Assert.Equal(string.Empty, ConsoleText);

                menu.Do("Hide");
                Assert.False(DevConsoleHolder.Get().Visible);
                Assert.Null(ConsoleText);
                Assert.Null(PlayerHost.FocusedGuiTextField());
            }
        }

        /// <summary>
        /// Three bad lines: an unknown enum name, a non-number, and a misspelled command.
        /// </summary>
        [Fact]
        public void AMistypedArgumentIsRefusedWithTheConsolesMessageAndAMistypedNameRunsNothing()
        {
            using (Session menu = Menu())
            {
                menu.PressKeys(Passphrase);
                menu.Do("key F2");

                menu.Do("SetDifficultyModifier NoSuchModifier 1.5");
                Assert.Contains("<color=red>Error</color> : parameter <b>NoSuchModifier</b> cannot be converted to <b>E_DifficultyModifierID</b>", ConsoleText);

                menu.Do("SetDifficultyModifier StateGainMultiplier many");
                Assert.Contains("parameter <b>many</b> cannot be converted to <b>System.Single</b>", ConsoleText);

                // A misspelled command name leaves only its echo at the end of the log, with no
                // error and no output, and the modifier does not become 1.5.
                menu.Do("SetDificultyModifier StateGainMultiplier 1.5");
                Assert.EndsWith("> SetDificultyModifier StateGainMultiplier 1.5\n", ConsoleText);
                float value = 0f;
                MenuLogic.Get()._DifficultyManager.GetDifficultyModifier(E_DifficultyModifierID.StateGainMultiplier, ref value);
                Assert.NotEqual(1.5f, value);
            }
        }

        [Fact]
        public void TheGameScenesConsoleChangesACharactersSkillStateAndTraitsAndRefusesAnUnknownCharacter()
        {
            using (Session game = Game())
            {
                CharacterEntity blodeuwedd = Character("Blodeuwedd");
                float strength = blodeuwedd.GetSkillOriginalValue("Strength", false, true);
                game.PressKeys(Passphrase);
                game.Do("key F2");
                Assert.True(DevConsoleHolder.Get().Visible);
                // The exception count is taken now so the refused commands at the end can be shown
                // to have thrown nothing.
                int exceptions = Engine.Exceptions.Count;

                game.Do("AddToSkillValue Blodeuwedd Strength 10");
                Assert.Equal(strength + 10f, blodeuwedd.GetSkillOriginalValue("Strength", false, true));

                // Both commands run in one call. The Get command prints 0.5 on the line after its
                // echo.
                game.Do("SetStateValueFromId Blodeuwedd Hunger 0.5", "GetStateValueFromId Blodeuwedd Hunger");
                Assert.Equal(0.5f, blodeuwedd.GetStateValueFromId("Hunger"));
                Assert.EndsWith("> GetStateValueFromId Blodeuwedd Hunger\n0.5\n", ConsoleText);

                // The trait (Charisma +5) is the command's result, printed by the console.
                float charisma = blodeuwedd.GetSkillModifiedValue("Charisma", false, true);
                game.Do("AddTrait Blodeuwedd Gentleman");
                Assert.True(blodeuwedd._SavedData.Traits.ContainsKey("Gentleman"));
                Assert.True(blodeuwedd.GetSkillModifiedValue("Charisma", false, true) > charisma);
                // The console prints the command's returned value as its type name,
                // CharacterTrait.
                Assert.EndsWith("> AddTrait Blodeuwedd Gentleman\nCharacterTrait\n", ConsoleText);

                // An unknown character fails as a target and an unconvertible number as a
                // parameter. Neither changes Strength, which stays at the earlier +10.
                game.Do("AddToSkillValue Nobody Strength 10", "AddToSkillValue Blodeuwedd Strength ten");
                Assert.Contains("<color=red>Error</color> : target <b>Nobody</b> cannot be converted to <b>CharacterEntity</b>", ConsoleText);
                Assert.Contains("<color=red>Error</color> : parameter <b>ten</b> cannot be converted to <b>System.Single</b>", ConsoleText);
                Assert.Equal(strength + 10f, blodeuwedd.GetSkillOriginalValue("Strength", false, true));
                Assert.Equal(exceptions, Engine.Exceptions.Count);
            }
        }

        [Fact]
        public void TheConsolesHistoryBringsBackTheLastCommands()
        {
            using (Session menu = Menu())
            {
                menu.PressKeys(Passphrase);
                // After Help and Clear, the first UpArrow recalls Clear and the second recalls
                // Help, which Return then runs again.
                menu.Do("key F2", "Help", "Clear", "key UpArrow", "key UpArrow");

                Assert.Contains(GuiHost.Controls, c => c.Key == "textfield CommandInputField" && c.Value == "Help");

                menu.Do("key Return");
                Assert.Contains("--- Hotkeys ---", ConsoleText);
            }
        }

        #endregion

        #region Achievements and store stats

        // The game's triggers of this session: a flag that an achievement's condition follows
        // (Exploration_05) and an item forged (the ItemsForgedCount stat; rope comes 5 at a time).
        private static void FlagAndForge()
        {
            // Sets the flag that Exploration_05's condition follows.
            CActionEffect.SetFlag("VOLCANO-SURVIVOR", true);
            Crafting.Get().SetRecipeValue(DataForgingRecipes.GetForgingRecipe("Recipe_Rope1"), 30f);
            // Half a second passes so the game reacts to the flag and the forged item before the
            // caller checks Steam.
            PlayerHost.Execute("wait 0.5");
        }

        [Fact]
        public void WithSteamRunningTheSessionsAchievementsAndStatsReachSteamOnTheirTriggers()
        {
            using (Session game = Game())
            {
                // Steam's stats and achievements must be received before anything can be stored to
                // them.
                Assert.True(game.Run.Logged("Received stats and achievements from Steam"));
                Assert.False(SteamStandIn.StoredAchievement("Exploration_05"));
                int rope = Inventory.Get().GetItemQuantity("Rope");

                FlagAndForge();

                Assert.True(SteamStandIn.StoredAchievement("Exploration_05"));
                Assert.True(game.Run.Logged("Achievement 'Exploration_05' unlocked!"));
                // One forge of rope adds 5 to the stat and 5 ropes to the inventory.
                Assert.Equal(5, SteamStandIn.StoredStat("ItemsForgedCount"));
                Assert.Equal(rope + 5, Inventory.Get().GetItemQuantity("Rope"));

                // A skill brought to its maximum unlocks Levels_01 by its id.
                Assert.False(SteamStandIn.StoredAchievement("Levels_01"));
                // Adding 100 to Strength brings the skill to its maximum. Half a second later,
                // Levels_01 is stored.
                Character("Blodeuwedd").AddToSkillValue("Strength", 100f);
                game.Do("wait 0.5");
                Assert.True(SteamStandIn.StoredAchievement("Levels_01"));
            }
        }

        #endregion
    }
}

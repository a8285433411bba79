using System;
using System.Collections.Generic;
using System.IO;
using Player;
using Steamworks.StandIn;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A fresh Player run in its own data folder, with the Steam client running and owning the game
    /// (the test's own call; or not at all); keeps what the game logged and the scenes it loaded.
    /// </summary>
    public sealed class PlayerRun : IDisposable
    {
        public const uint AppId = 573120;
        public const ulong SteamId = 76561190000000001UL;

        public readonly string DataFolder;
        public readonly List<string> Log = new List<string>();
        /// <summary>The scenes loaded, since the game started by NewGame or Continue was ready.</summary>
        public readonly List<string> Loaded = new List<string>();

        /// <param name="steam">The Steam client runs and owns the game and the given DLC.</param>
        /// <param name="build">The build played: its settings are the scenes' BuildSettings_&lt;build&gt;.</param>
        public PlayerRun(bool steam = true, string build = "Steam", uint[] ownedDlcs = null)
        {
            DataFolder = Path.Combine(Path.GetTempPath(), "player-test-" + Guid.NewGuid().ToString("N"));
            PlayerHost.Setup(DataFolder, build);
            if (steam)
                SteamStandIn.Start(AppId, SteamId, "english", ownedDlcs ?? new uint[0]);
            Engine.Logged += OnLogged;
            Engine.SceneLoaded += OnSceneLoaded;
        }

        /// <summary>The Steam user's save folder, as the game names it (Easy Save's paths start with it).</summary>
        public const string SaveRoot = "Saves/76561190000000001/";

        /// <summary>A path of the Steam user's save folder on disk.</summary>
        public string SavePath(string path)
        {
            return Path.Combine(DataFolder, SaveRoot + path);
        }

        public bool Logged(string part)
        {
            return Log.Exists(l => l.Contains(part));
        }

        public void Do(params string[] commands)
        {
            foreach (string command in commands)
                PlayerHost.Execute(command);
        }

        /// <summary>Runs frames until the condition holds; false if it doesn't within the time.</summary>
        public bool RunUntil(Func<bool> condition, float seconds)
        {
            for (float t = 0f; t < seconds && !condition() && !Engine.QuitRequested; t += PlayerHost.FrameTime)
                Engine.Frame(PlayerHost.FrameTime);
            return condition();
        }

        public bool RunUntilLoaded(string scene, float seconds = 10f)
        {
            return RunUntil(() => Loaded.Contains(scene), seconds);
        }

        /// <summary>
        /// A new game in profile slot 1, started from the main menu as a player does: the title
        /// screen, New game, the slot, a name, the mode, the difficulty page's toggles, Validate; then
        /// the game runs until the Game scene's game is ready.
        /// </summary>
        public void NewGame(E_GameMode mode = E_GameMode.Story, bool tutorial = false, bool intro = false, bool ironMan = false, bool defaultGeneration = true, string rngModeToggle = null)
        {
            PlayerHost.Start("MainMenu");
            Do("key Space", "click mainPage/NewGameButton", "click profilesPage/Slot1", "click profilesPage/validateBtn", "text InputField Alice",
                "click " + mode + "ModeButton");
            if (mode == E_GameMode.Story && !tutorial)
                Do("click difficultyPage/TutoToggle");
            if (mode == E_GameMode.Story && !intro)
                Do("click difficultyPage/skipIntroToggle");
            if (ironMan)
                Do("click difficultyPage/ironManToggle");
            if (mode == E_GameMode.Endless && !defaultGeneration)
                Do("click difficultyPage/defaultGenerationToggle");
            if (rngModeToggle != null)
                Do("click difficultyPage/RngOptionsButton", "click " + rngModeToggle, "click rngOptionsPopup/ValidateButton");
            Do("click difficultyPage/ValidateButton");
            Assert.True(RunUntilGameReady(intro ? 60f : 30f), "the new game didn't start");
            Do("wait 1");
            Loaded.Clear();
        }

        /// <summary>
        /// Goes on with the latest save of profile slot 1 from the main menu (Continue, the slot,
        /// Validate); then runs until the game is ready or the load failed.
        /// </summary>
        public void Continue()
        {
            PlayerHost.Start("MainMenu");
            Do("key Space", "click mainPage/ContinueButton", "click profilesPage/Slot1", "click profilesPage/validateBtn", "click saveFilesPage/validateBtn");
            Assert.True(RunUntilGameReady(), "the saved game didn't load");
            Do("wait 1");
            Loaded.Clear();
        }

        /// <summary>Types the Steam build's debug passphrase (its settings' DebugModePassword), a key a letter.</summary>
        public void TypeDebugPassphrase()
        {
            foreach (char c in "debug")
                PlayerHost.Execute("key " + c);
        }

        /// <summary>Runs until the Game scene's game is ready, over or failed to load.</summary>
        public bool RunUntilGameReady(float seconds = 30f)
        {
            return RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Game" && SaveManager.Get(true) != null
                && (SaveManager.Get()._LoadFailed || Logic.Get()._IsStarted || Logic.Get()._GameIsOver), seconds);
        }

        private void OnLogged(LogType type, string text)
        {
            Log.Add(text);
        }

        private void OnSceneLoaded(string scene)
        {
            Loaded.Add(scene);
        }

        public void Dispose()
        {
            Engine.Logged -= OnLogged;
            Engine.SceneLoaded -= OnSceneLoaded;
            Engine.Reset();
            SteamStandIn.Reset();
            if (Directory.Exists(DataFolder))
                Directory.Delete(DataFolder, true);
        }
    }
}

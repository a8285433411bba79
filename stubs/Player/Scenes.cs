// The Player's scene list: for each scene the game loads, the root components it holds, in the
// order they awake. A type that is not in the build yet is left out of its scene.
using System.Collections.Generic;

namespace Player
{
    public static class Scenes
    {
        /// <summary>What every scene holds beside its own objects: the camera and NGUI's root.</summary>
        public static readonly string[] Common = { "UnityEngine.Camera", "UIRoot" };

        /// <summary>The build's first scene: the Steam build starts on the main menu.</summary>
        public const string First = "MainMenu";

        public static readonly Dictionary<string, string[]> Roots = new Dictionary<string, string[]>
        {
            { "MainMenu", new[] { "SteamManager", "SteamChecker", "BuildSettings", "DlcManager", "LocalizationLoader", "DeadIn.GogGalaxyManager", "OriginManager",
                "MenuSaveManager", "MenuLogic", "TPOverlay", "SettingsManager", "DisplayManager", "DevConsoleHolder" } },
            { "LoadingScreen", new[] { "TP.UI.LoadingScreenLogic" } },
            { "Intro", new[] { "TP.UI.IntroLogic", "MovieTexturePlayer" } },
            { "Game", new[] { "SaveManager", "Logic", "DemoManager", "CharactersManager", "LevelData", "GameFlags", "DayManager", "WaterSupplies",
                "CampEntitiesSlotsManager", "DogManager", "HudDisplayManager", "DisplayManager", "FastForwardManager", "EffectsLog", "Inventory",
                "Crafting", "Cooking", "FireIntensityManager", "RandomManager", "BattleLauncher", "EntityHighligther", "ParallaxScrollingCam",
                "TPOverlay", "DialogFacesStorage", "SettingsManager", "SoundManager", "WorldToUiSpaceConverter", "SteamStatsAndAchievements", "UnityAnalyticsIntegration" } },
            { "Fight", new[] { "DeadIn.Battle.BattleManager" } },
            { "GameOver", new[] { "GameOverManager" } },
            { "Credits", new string[0] },
            // The developers' quick launch (job 12): a profile and a day to load, then the Game scene.
            { "TempLoadingMenu", new[] { "TempLoadingMenu" } },
        };
    }
}

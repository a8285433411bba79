// The Player's scene list: for each scene the game loads, the root components it holds, in the
// order they awake (SettingsManager first, as the project's execution order wakes it before the
// objects that read the settings in their Awake). A type not in the build is left out of its scene.
using System.Collections.Generic;
using System.Linq;

namespace Player
{
    public static class Scenes
    {
        /// <summary>What every scene holds beside its own objects: the camera and NGUI's root.</summary>
        public static readonly string[] Common = { "UnityEngine.Camera", "UIRoot" };

        /// <summary>
        /// The build's store and settings objects: every scene that plays the game holds them, the
        /// later copy giving way to one still loaded.
        /// </summary>
        public static readonly string[] Store = { "SteamManager", "SteamChecker", "BuildSettings", "DlcManager", "LocalizationLoader", "DeadIn.GogGalaxyManager", "OriginManager" };

        /// <summary>The build's first scene: the Steam build starts on the main menu.</summary>
        public const string First = "MainMenu";

        public static readonly Dictionary<string, string[]> Roots = new Dictionary<string, string[]>
        {
            { "MainMenu", Store.Concat(new[] { "SettingsManager", "MenuSaveManager", "MenuLogic", "TPOverlay", "DisplayManager", "DevConsoleHolder" }).ToArray() },
            { "LoadingScreen", new[] { "TP.UI.LoadingScreenLogic" } },
            { "Intro", Store.Concat(new[] { "TP.UI.IntroLogic", "MovieTexturePlayer" }).ToArray() },
            { "Game", Store.Concat(new[] { "SettingsManager", "SaveManager", "Logic", "DemoManager", "CharactersManager", "LevelData", "GameFlags", "DayManager", "WaterSupplies",
                "CampEntitiesSlotsManager", "DogManager", "HudDisplayManager", "DisplayManager", "FastForwardManager", "EffectsLog", "Inventory",
                "Crafting", "Cooking", "FireIntensityManager", "RandomManager", "BattleLauncher", "EntityHighligther", "ParallaxScrollingCam",
                "TPOverlay", "DialogFacesStorage", "SoundManager", "WorldToUiSpaceConverter", "SteamStatsAndAchievements", "UnityAnalyticsIntegration" }).ToArray() },
            { "Fight", new[] { "DeadIn.Battle.BattleManager" } },
            { "GameOver", Store.Concat(new[] { "GameOverManager", "SteamStatsAndAchievements" }).ToArray() },
            { "Credits", new[] { "TP.UI.IntroLogic", "MovieTexturePlayer" } },
            // The developers' quick launch: a profile and a day to load, then the Game scene.
            { "TempLoadingMenu", Store.Concat(new[] { "TempLoadingMenu" }).ToArray() },
        };
    }
}

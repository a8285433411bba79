using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Player;
using Steamworks.StandIn;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using Xunit.Abstractions;

namespace Tests
{
    public class PeopleTests
    {
        private readonly ITestOutputHelper _out;
        public PeopleTests(ITestOutputHelper o) { _out = o; }

        private static void StartGame()
        {
            MenuSaveManager.SavePlayerProfileData_Internal(1, new SavedData_PlayerProfile());
            foreach (string pref in new[] { "LoadProfileIndex=1", "LoadCheckpointIndex=-2", "SkipIntro=1", "SkipTuto=1" })
                PlayerPrefs.SetInt(pref.Split('=')[0], int.Parse(pref.Split('=')[1]));
            PlayerHost.Start("Game");
            PlayerHost.Execute("wait 2");
        }

        private static string Tree(Transform t, int depth)
        {
            string s = new string(' ', depth * 2) + t.gameObject.name + (t.gameObject.activeSelf ? "" : " (off)") + " [" + string.Join(",", t.gameObject.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => c.GetType().Name)) + "]\n";
            foreach (Transform c in t)
                s += Tree(c, depth + 1);
            return s;
        }

        // The store objects the first scene holds for the Game scene, kept across the load: Steam's
        // client manager, the build settings and the DLC manager, with the first scene's data.
        private static void OwnedDlcs(params uint[] appIds)
        {
            SteamStandIn.Start(573120, 76561190000000001UL, "english", appIds);
            string folder = Path.Combine(AppContext.BaseDirectory, "SceneData", "MainMenu");
            Func<string, Type, UnityEngine.Object> resolve = (link, type) => Serializer.LoadAssetFile(Path.Combine(folder, link + ".asset.json"), type);
            GameObject store = new GameObject("Store");
            store.SetActive(false);
            store.AddComponent(typeof(Logic).Assembly.GetType("SteamManager"));
            using (JsonDocument menu = JsonDocument.Parse(File.ReadAllText(Path.Combine(folder, "Menu.components.json"))))
            {
                Serializer.Populate(store.AddComponent<BuildSettings>(), menu.RootElement.GetProperty("BuildSettings").GetRawText(), resolve);
                Serializer.Populate(store.AddComponent<DlcManager>(), menu.RootElement.GetProperty("DlcManager").GetRawText(), resolve);
            }
            UnityEngine.Object.DontDestroyOnLoad(store);
            store.SetActive(true);
        }

        [Fact]
        public void ProbeDog()
        {
            using (PlayerRun run = new PlayerRun())
            {
                OwnedDlcs(3000002, 3000001);
                MenuSaveManager.SavePlayerProfileData_Internal(1, new SavedData_PlayerProfile { GameMode = E_GameMode.Endless });
                foreach (string pref in new[] { "LoadProfileIndex=1", "LoadCheckpointIndex=-2", "SkipIntro=1", "SkipTuto=1", "EnableDog=1" })
                    PlayerPrefs.SetInt(pref.Split('=')[0], int.Parse(pref.Split('=')[1]));
                PlayerHost.Start("Game");
                PlayerHost.Execute("wait 2");
                DogManager dog = DogManager.Get();
                _out.WriteLine("dog in camp " + dog.IsDogInCamp + " aff " + dog.Affection + " en " + dog.Energy + " bones " + Inventory.Get().GetItemQuantity("Bones"));
                dog.Affection = 21;
                dog.Energy = 20;
                Inventory.Get().AddItem("Bones", 4);
                CActionEffect.OpenPopupById("Dog");
                PlayerHost.Execute("wait 1");
                foreach (string c in new[] { "click TrainTab", "click Upgrades/01", "click TrainButton", "click RenameBtn", "text RenamePopup/Input Rex", "click ActionLockToggle", "wait 1" })
                {
                    PlayerHost.Execute(c);
                    _out.WriteLine(c + " -> vis " + Logic.Get().PopupsRef.DogPopup._Visible + " 01 " + dog._DogUpgrades.GetDogUpgrade("01")._Crafted + " name " + dog._DogName + " lock " + dog.ActionLockEnabled + " bones " + Inventory.Get().GetItemQuantity("Bones") + " en " + dog.Energy);
                }
                File.WriteAllText("/tmp/pj/dlog.txt", string.Join("\n", run.Log) + "\n=====\n" + PlayerHost.Show());
                SteamStandIn.Reset();
            }
        }

        [Fact]
        public void ProbeQuests()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartGame();
                string s0 = PlayerHost.Show();
                GameFlags.Get().GetFlag("QUEST_ELOF-STEP-3").value = true;
                Logic.Get().DisplayQuestsChangesAnim();
                PlayerHost.Execute("wait 3");
                string s1 = PlayerHost.Show();
                PlayerHost.Execute("click QuestsLogBtn");
                string s2 = PlayerHost.Show();
                PlayerHost.Execute("click HideCompletedToggle");
                string s3 = PlayerHost.Show();
                PlayerHost.Execute("click QuestsPopup/CloseButton");
                DayManager.Get()._TributeManager.NextTribute();
                PlayerHost.Execute("wait 1");
                string s4 = PlayerHost.Show();
                File.WriteAllText("/tmp/pj/qlog.txt", string.Join("\n", run.Log) + "\n=====0\n" + s0 + "\n=====1\n" + s1 + "\n=====2\n" + s2 + "\n=====3\n" + s3 + "\n=====4\n" + s4);
            }
        }

        [Fact]
        public void ProbeEndless()
        {
            using (PlayerRun run = new PlayerRun())
            {
                OwnedDlcs(3000002);
                MenuSaveManager.SavePlayerProfileData_Internal(1, new SavedData_PlayerProfile { GameMode = E_GameMode.Endless });
                foreach (string pref in new[] { "LoadProfileIndex=1", "LoadCheckpointIndex=-2", "SkipIntro=1", "SkipTuto=1" })
                    PlayerPrefs.SetInt(pref.Split('=')[0], int.Parse(pref.Split('=')[1]));
                PlayerHost.Start("Game");
                PlayerHost.Execute("wait 2");
                _out.WriteLine("endless " + Logic.Get()._EndlessMode + " rec vis " + Logic.Get().PopupsRef.RecruitmentPopup._Visible + " chars " + CharactersManager.Get()._Characters.Count);
                foreach (string c in new[] { "click Recruits/Kari/RecruitButton", "click RecruitPage/Holder/RecruitButton", "wait 1" })
                {
                    PlayerHost.Execute(c);
                    _out.WriteLine(c + " -> sheet " + Logic.Get().PopupsRef.CharacterSheetPopup._Visible + " chars " + string.Join(",", CharactersManager.Get()._Characters.Select(x => x.name)));
                }
                File.WriteAllText("/tmp/pj/elog.txt", string.Join("\n", run.Log) + "\n=====\n" + PlayerHost.Show());
                SteamStandIn.Reset();
            }
        }

        [Fact]
        public void Probe()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartGame();
                _out.WriteLine("cat: " + (Resources.Load<DataSkill>("Data/Strength")._Category == null));
                File.WriteAllText("/tmp/pj/tree.txt", Tree(Logic.Get().transform.parent, 0));
                File.WriteAllText("/tmp/pj/log.txt", string.Join("\n", run.Log));
                Inventory.Get().AddItem("Bandage", 2);
                foreach (string c in new[] { "key I", "click SwitchToUseItemModeBtn", "click ItemSlot(Clone)", "click OkButton", "click FlagToQuickBarBtn", "click InventoryPopup/CloseButton", "wait 1" })
                {
                    PlayerHost.Execute(c);
                    _out.WriteLine(c + " -> vis " + Logic.Get().PopupsRef.InventoryPopup._Visible + " use " + Logic.Get().PopupsRef.InventoryPopup._IsInUseItemMode + " sel " + (Logic.Get().PopupsRef.InventoryPopup.SelectedItemSlot == null ? "-" : Logic.Get().PopupsRef.InventoryPopup.SelectedItemSlot.AssignedItemId) + " bandages " + Inventory.Get().GetItemQuantity("Bandage") + " qv " + Logic.Get()._ItemsQuickView.Contains("Bandage"));
                }
                string before = PlayerHost.Show();
                CharacterEntity kari = CharactersManager.Get().GetCharacter("Kari");
                kari.LevelUp(1);
                Logic.Get().PopupsRef.CharacterSheetPopup.Display("Kari");
                PlayerHost.Execute("wait 1");
                foreach (string c in new[] { "click TraitsTab", "click CharacterSheetPopup/LevelUpPopup/OpenPopupButton", "click Choice0", "click LevelUpPopup/ValidateButton", "wait 1" })
                {
                    PlayerHost.Execute(c);
                    LevelUpPopup lup = Logic.Get().PopupsRef.CharacterSheetPopup.GetComponentInChildren<LevelUpPopup>();
                    _out.WriteLine("  lup vis " + lup._Visible + " found " + (PlayerHost.Find(c.Substring(6)) != null) + " sel " + string.Join(",", kari.GetLevelUpTraitsSelection() == null ? new string[0] : kari.GetLevelUpTraitsSelection().Select(t => t._ID)));
                    _out.WriteLine(c + " -> traits " + string.Join(",", kari._TraitsManager._Traits.Keys) + " lvlups " + kari._LevelUpCount);
                }
                File.WriteAllText("/tmp/pj/log.txt", string.Join("\n", run.Log) + "\n=====\n" + before + "\n=====\n" + PlayerHost.Show());
            }
        }
    }
}

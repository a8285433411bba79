using System;
using System.IO;
using System.Linq;
using Player;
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
                Logic.Get().PopupsRef.CharacterSheetPopup.Display("Kari");
                PlayerHost.Execute("wait 1");
                kari.LevelUp(1);
                foreach (string c in new[] { "click TraitsTab", "click CharacterSheetPopup/LevelUpPopup/OpenPopupButton", "click Choice0", "click LevelUpPopup/ValidateButton", "wait 1" })
                {
                    PlayerHost.Execute(c);
                    _out.WriteLine(c + " -> traits " + string.Join(",", kari._TraitsManager._Traits.Keys) + " lvlups " + kari._LevelUpCount);
                }
                File.WriteAllText("/tmp/pj/log.txt", string.Join("\n", run.Log) + "\n=====\n" + before + "\n=====\n" + PlayerHost.Show());
            }
        }
    }
}

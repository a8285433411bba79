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
                foreach (var p in Logic.Get().GetComponentsInChildren<FadingPopup>()) { try { if (p._Visible) _out.WriteLine("visible popup " + p.name); } catch (Exception e) { _out.WriteLine("bad popup " + p.name); } }
                _out.WriteLine("any: " + Logic.Get().IsAnyPopupVisible + " btn " + Logic.Get().ButtonsRef.InventoryBtn.isEnabled + " over " + Logic.Get()._GameIsOver);
                PlayerHost.Execute("key I");
                _out.WriteLine("vis: " + Logic.Get().PopupsRef.InventoryPopup._Visible);
                PlayerHost.Execute("wait 1");
                _out.WriteLine("cat: " + (Resources.Load<DataSkill>("Data/Strength")._Category == null));
                File.WriteAllText("/tmp/pj/tree.txt", Tree(Logic.Get().transform.parent, 0));
                File.WriteAllText("/tmp/pj/log.txt", string.Join("\n", run.Log) + "\n=====\n" + PlayerHost.Show());
            }
        }
    }
}

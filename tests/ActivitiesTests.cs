using System;
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using Xunit.Abstractions;

namespace Tests
{
    public class ActivitiesTests
    {
        private readonly ITestOutputHelper _out;
        public ActivitiesTests(ITestOutputHelper o) { _out = o; }

        [Fact]
        public void Scratch()
        {
            using (PlayerRun run = new PlayerRun())
            {
                PlayerPrefs.SetInt("SkipTuto", 1);
                PlayerHost.Start("Game");
                PlayerHost.Execute("wait 2");
                _out.WriteLine("ENTITIES " + string.Join(",", Logic.Get().CampRoom._Entities.Select(e => e.name + (e.gameObject.activeSelf ? "+" : "-"))));
                System.IO.File.WriteAllLines("/tmp/aj/log.txt", run.Log);
                return;
                foreach (string id in new[] { "CookingPot", "Crops", "Pens", "Hunting", "MeatDryer", "Forge" })
                    CActionEffect.SetFlag("CAMP_ENTITY_" + id, true);
                PlayerHost.Execute("wait 1");
                Inventory.Get().DBG_GiveAllItems();
                WaterSupplies.Get().AddToSupplies(E_WaterType.NonPotableWater, 5);
                FireIntensityManager.Get().Value = 100;
                foreach (string id in new[] { "Cooking", "Garden", "Pens", "Hunting", "Dryer", "Forge", "Crafting", "WaterSupplies" })
                {
                    Logic.Get().GetPopupById(id)?.Display();
                    PlayerHost.Execute("wait 1");
                    _out.WriteLine("=== " + id + " " + (Logic.Get().GetPopupById(id) != null));
                    _out.WriteLine(string.Join("\n", PlayerHost.Show().Split('\n').Where(l => l.Contains(id + "Popup"))));
                    Logic.Get().GetPopupById(id)?.Hide();
                    PlayerHost.Execute("wait 1");
                }
                foreach (var e in Engine.Exceptions) _out.WriteLine("EXC " + e);
                System.IO.File.WriteAllLines("/tmp/aj/log2.txt", run.Log);
            }
        }
    }
}

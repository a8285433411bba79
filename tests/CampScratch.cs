using System;
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    public class CampScratch
    {
        [Fact]
        public void Explore()
        {
            using (PlayerRun run = new PlayerRun())
            {
                MenuSaveManager.SavePlayerProfileData_Internal(1, new SavedData_PlayerProfile());
                foreach (string pref in new[] { "LoadProfileIndex=1", "LoadCheckpointIndex=-2", "SkipIntro=1", "SkipTuto=1" })
                    PlayerPrefs.SetInt(pref.Split('=')[0], int.Parse(pref.Split('=')[1]));
                PlayerHost.Start("Game");
                for (int i = 0; i < 200 && !(Logic.Get()._IsStarted && Logic.Get().KeyboardInputsAllowed); i++) PlayerHost.Execute("wait 0.1");
                PlayerHost.Execute("wait 1");
                Dump();
                foreach (string line in System.IO.File.ReadAllLines("/tmp/camp/cmds.txt"))
                {
                    Console.WriteLine("> " + line);
                    if (line.StartsWith("watch ")) { var seen = new System.Collections.Generic.HashSet<string>(); float t = float.Parse(line.Substring(6)); for (float x = 0; x < t; x += 0.05f) { PlayerHost.Execute("wait 0.05"); foreach (string l in PlayerHost.Show().Split('\n')) if ((l.Contains("DLE") || l.Contains("CritDisplay") || l.Contains("Gauge(")) && seen.Add(l)) Console.WriteLine("W " + l.Trim()); } foreach (GameObject go in UnityEngine.StandIn.Engine.AllGameObjects()) if (go.name.StartsWith("DLE_")) Console.WriteLine("DLEGO " + PlayerHost.PathOf(go) + " active=" + go.activeInHierarchy + " scale=" + go.transform.lossyScale); }
                    else if (line == "vis") { foreach (var fp in UnityEngine.Object.FindObjectsOfType<FadingPopup>()) if (fp.Tweener != null && fp._Visible) Console.WriteLine("VIS " + PlayerHost.PathOf(fp.gameObject)); }
                    else if (line.StartsWith("flag ")) GameFlags.Get().GetFlag(line.Substring(5)).value = true;
                    else if (line.StartsWith("give ")) { string[] w = line.Substring(5).Split(':'); Inventory.Get().AddItem(w[0], int.Parse(w[1])); }
                    else if (line.StartsWith("find ")) { foreach (GameObject go in UnityEngine.StandIn.Engine.AllGameObjects()) if (PlayerHost.PathOf(go).EndsWith(line.Substring(5))) Console.WriteLine("FOUND " + PlayerHost.PathOf(go) + " active=" + go.activeInHierarchy + " comps=" + string.Join(",", go.GetComponents<Component>().Select(c => c.GetType().Name))); }
                    else if (line == "dump") Dump(); else if (line == "popups") { var f = typeof(Logic).GetField("_popups", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance); foreach (FadingPopup fp in (System.Collections.Generic.List<FadingPopup>)f.GetValue(Logic.Get())) Console.WriteLine("POPUP " + fp.name + " vis=" + (fp.Tweener == null ? "NULLTWEENER" : fp._Visible.ToString()) + " disp=" + fp._Displayed + " " + PlayerHost.PathOf(fp.gameObject)); } else PlayerHost.Execute(line);
                }
            }
        }

        private static void Dump()
        {
            foreach (CampEntity e in Logic.Get().CampRoom.CampEntitiesExecutionOrder)
                Console.WriteLine("ENT " + e.name + " active=" + e.gameObject.activeInHierarchy + " action=" + (e._Action == null ? "-" : e._Action.GetType().Name + ":" + e._Action._EffectsListId) + " slots=" + (e._Slots == null ? -1 : e._Slots.Count) + " cactions=" + e.GetActions().Length + " cond=" + e.Condition + " chars=" + string.Join(",", (e._AssignedCharacters ?? new System.Collections.Generic.List<CharacterEntity>()).Select(c => c.name)));
            foreach (CharacterEntity c in CharactersManager.Get()._Characters)
                Console.WriteLine("CHR " + c.name + " slot=" + (c.CurrentSlot == null ? "-" : c.CurrentSlot._Id) + " H=" + c.GetStateValueFromId("Hunger") + " F=" + c.GetStateValueFromId("Fatigue") + " S=" + c.GetStateValueFromId("Sickness") + " I=" + c.GetStateValueFromId("Injury") + " D=" + c.GetStateValueFromId("Depression"));
            foreach (DataSkillCategory cat in Logic.Get()._SkillCategories) Console.WriteLine("CAT " + cat.name + " " + string.Join(",", cat._SkillsInCategory.Select(k => k.name + ":" + (k._Category == null ? "null" : k._Category.name) + ":" + k.GetHashCode())));
            Console.WriteLine("WS " + Logic.Get().GetCampEntity("Workshop")._Action._AssociatedSkill.GetHashCode());
            Console.WriteLine("PICK " + CampEntitiesSlotsManager.Get()._SlotPickingMode + " popupvis=" + Logic.Get().IsAnyPopupVisible + " inited=" + Logic.Get()._IsInited + " kb=" + Logic.Get().KeyboardInputsAllowed);
            Console.WriteLine("DAY " + DayManager.Get()._DayNumber + " t=" + DayManager.Get()._TimeOfDay + " adv=" + DayManager.Get()._AdvancingTime + " water=" + WaterSupplies.Get().GetSupplies(E_WaterType.PotableWater).Value + "/" + WaterSupplies.Get().GetSupplies(E_WaterType.NonPotableWater).Value + "");
        }
    }
}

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
                PlayerHost.Execute("wait 2");
                Dump();
                foreach (string line in System.IO.File.ReadAllLines("/tmp/camp/cmds.txt"))
                {
                    Console.WriteLine("> " + line);
                    if (line == "dump") Dump(); else PlayerHost.Execute(line);
                }
            }
        }

        private static void Dump()
        {
            foreach (CampEntity e in Logic.Get().CampRoom.CampEntitiesExecutionOrder)
                Console.WriteLine("ENT " + e.name + " active=" + e.gameObject.activeInHierarchy + " action=" + (e._Action == null ? "-" : e._Action.GetType().Name + ":" + e._Action._EffectsListId) + " slots=" + (e._Slots == null ? -1 : e._Slots.Count) + " cactions=" + e.GetActions().Length + " cond=" + e.Condition + " chars=" + string.Join(",", (e._AssignedCharacters ?? new System.Collections.Generic.List<CharacterEntity>()).Select(c => c.name)));
            foreach (CharacterEntity c in CharactersManager.Get()._Characters)
                Console.WriteLine("CHR " + c.name + " slot=" + (c.CurrentSlot == null ? "-" : c.CurrentSlot._Id) + " H=" + c.GetStateValueFromId("Hunger") + " F=" + c.GetStateValueFromId("Fatigue") + " S=" + c.GetStateValueFromId("Sickness") + " I=" + c.GetStateValueFromId("Injury") + " D=" + c.GetStateValueFromId("Depression"));
            Console.WriteLine("DAY " + DayManager.Get()._DayNumber + " t=" + DayManager.Get()._TimeOfDay + " adv=" + DayManager.Get()._AdvancingTime + " water=" + WaterSupplies.Get().GetSupplies(E_WaterType.PotableWater).Value + "/" + WaterSupplies.Get().GetSupplies(E_WaterType.NonPotableWater).Value + " popup=" + Logic.Get().IsAnyPopupVisible);
        }
    }
}

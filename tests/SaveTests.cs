using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    public class SaveTests
    {
        static string Dump()
        {
            var sb = new System.Text.StringBuilder();
            sb.AppendLine("day " + DayManager.Get()._DayNumber + " tod " + DayManager.Get()._TimeOfDay);
            foreach (var c in CharactersManager.Get()._Characters)
                sb.AppendLine(c.name + " states " + string.Join(",", c._SavedData.StatesValues) + " traits " + (c._SavedData.Traits == null ? "null" : string.Join(",", c._SavedData.Traits.Keys)) + " slot " + c._SavedData.SlotId + " H " + c.GetStateValueFromId("Hunger"));
            foreach (var e in Logic.Get().CampRoom._Entities.OfType<CampEntity>())
                sb.AppendLine("entity " + e.name + " cond " + e.Condition + " active " + e.gameObject.activeSelf);
            foreach (var r in LevelData.Get()._Rooms.Cast<Room>().Where(r => r != null))
                sb.Append(r.MapPosition + ":" + r._IsExplored + " ");
            sb.AppendLine();
            sb.AppendLine("inv " + string.Join(",", Inventory.Get()._Entries.Select(e => e.ItemId + "x" + e.Quantity)));
            return sb.ToString();
        }

        [Fact]
        public void Explore()
        {
            using (PlayerRun run = new PlayerRun())
            {
                MenuSaveManager.SavePlayerProfileData_Internal(1, new SavedData_PlayerProfile());
                PlayerPrefs.SetInt("LoadProfileIndex", 1);
                PlayerPrefs.SetInt("LoadCheckpointIndex", -2);
                PlayerPrefs.SetInt("SkipIntro", 1);
                PlayerHost.Start("Game");
                PlayerHost.Execute("wait 2");
                var kari = CharactersManager.Get().GetCharacter("Kari");
                kari.SetStateValueFromId("Hunger", 40);
                kari.AddTrait("Gentleman");
                Inventory.Get().AddItem("Wood", 3);
                string before = Dump();
                PlayerHost.Execute("key Escape");
                PlayerHost.Execute("click SaveAndQuitBtn");
                PlayerHost.Execute("wait 3");
                PlayerPrefs.SetInt("LoadCheckpointIndex", -1);
                PlayerHost.Start("Game");
                PlayerHost.Execute("wait 2");
                string after; try { after = Dump(); } catch (Exception ex) { after = ex.ToString(); }
                File.WriteAllText("/tmp/save/log.txt", before + "\n-----\n" + after + "\n" + string.Join("\n", run.Log));
            }
        }
    
        [Fact]
        public void ExploreGameOver()
        {
            using (PlayerRun run = new PlayerRun())
            {
                List<string> loaded = new List<string>();
                Engine.SceneLoaded += loaded.Add;
                new GameObject("Creator").AddComponent<GameOverInfosCreator>();
                PlayerHost.Start("GameOver");
                string s1 = PlayerHost.Show();
                PlayerHost.Execute("wait 6");
                string s2 = PlayerHost.Show();
                PlayerHost.Execute("key RightArrow");
                string s3 = PlayerHost.Show();
                PlayerHost.Execute("click CloseBtn");
                PlayerHost.Execute("wait 8");
                File.WriteAllText("/tmp/save/go.txt", s1 + "\n-----\n" + s2 + "\n-----\n" + s3 + "\n-----\n" + string.Join("\n", run.Log) + "\nSCENES " + string.Join(",", loaded));
                Engine.SceneLoaded -= loaded.Add;
            }
        }
    }
}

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
            sb.AppendLine("day " + DayManager.Get()._DayNumber + " tod " + DayManager.Get()._TimeOfDay + " weather " + DayManager.Get()._WeatherManager.Weather);
            foreach (var c in CharactersManager.Get()._Characters)
                sb.AppendLine(c.name + " states " + string.Join(",", c._SavedData.StatesValues) + " traits " + (c._SavedData.Traits == null ? "null" : string.Join(",", c._SavedData.Traits.Keys)) + " slot " + c._SavedData.SlotId + " H " + c.GetStateValueFromId("Hunger") + " skills " + string.Join(",", c._SavedData.Skills.Values));
            foreach (var e in Logic.Get().CampRoom._Entities.OfType<CampEntity>())
                sb.AppendLine("entity " + e.name + " cond " + e.Condition + " active " + e.gameObject.activeSelf);
            foreach (var r in LevelData.Get()._Rooms.Cast<Room>().Where(r => r != null && r._IsExplored))
                sb.Append(r.MapPosition + ":" + r._IsExplored + " ");
            sb.AppendLine();
            sb.AppendLine("inv " + string.Join(",", Inventory.Get()._Entries.Select(e => e.ItemId + "x" + e.Quantity)));
            return sb.ToString();
        }

        static float StartGame()
        {
            PlayerHost.Start("Game");
            float t = 0.5f;
            while (t < 20f && !(Logic.Get(true) != null && Logic.Get()._IsStarted))
            {
                Engine.Frame(PlayerHost.FrameTime);
                t += PlayerHost.FrameTime;
            }
            return t;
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
                PlayerPrefs.SetInt("SkipTuto", 1);
                var sw = System.Diagnostics.Stopwatch.StartNew();
                float t1 = StartGame();
                long ms1 = sw.ElapsedMilliseconds;
                var kari = CharactersManager.Get().GetCharacter("Kari");
                kari.SetStateValueFromId("Hunger", 40);
                kari.AddTrait("Gentleman");
                Inventory.Get().AddItem("Wood", 3);
                string before = Dump();
                PlayerHost.Execute("click OptionsBtn");
                File.WriteAllText("/tmp/save/show.txt", PlayerHost.Show() + "\nKIA " + Logic.Get().KeyboardInputsAllowed + " popup " + Logic.Get().IsAnyPopupVisible + " opt " + Logic.Get().ButtonsRef.OptionsBtn.isEnabled + " visible: " + string.Join(",", UnityEngine.Object.FindObjectsOfType<FadingPopup>().Where(p => { try { return p._Visible; } catch { return false; } }).Select(p => p.name)));
                PlayerHost.Execute("click SaveAndQuitBtn");
                PlayerHost.Execute("wait 3");
                PlayerPrefs.SetInt("LoadCheckpointIndex", -1);
                sw.Restart();
                float t2 = StartGame();
                long ms2 = sw.ElapsedMilliseconds;
                string after; try { after = Dump(); } catch (Exception ex) { after = ex.ToString(); }
                File.WriteAllText("/tmp/save/log.txt", "t " + t1 + " " + ms1 + " / " + t2 + " " + ms2 + "\n" + before + "\n-----\n" + after + "\n" + string.Join("\n", run.Log));
            }
        }
    
        [Fact]
        public void ExploreDeath()
        {
            using (PlayerRun run = new PlayerRun())
            {
                List<string> loaded = new List<string>();
                Engine.SceneLoaded += loaded.Add;
                MenuSaveManager.SavePlayerProfileData_Internal(1, new SavedData_PlayerProfile());
                PlayerPrefs.SetInt("LoadProfileIndex", 1);
                PlayerPrefs.SetInt("LoadCheckpointIndex", -2);
                PlayerPrefs.SetInt("SkipIntro", 1);
                PlayerPrefs.SetInt("SkipTuto", 1);
                StartGame();
                var log = new System.Text.StringBuilder();
                foreach (string id in new[] { "Blodeuwedd", "Eirik", "Kari", "Moira" })
                    new DataUIE_RemoveCharacter(id, "Hunger").Execute(null);
                for (int i = 0; i < 12; i++)
                {
                    PlayerHost.Execute("wait 2");
                    log.AppendLine("T" + i + " scenes " + string.Join(",", loaded) + " dead " + string.Join(",", CharactersManager.Get(true) == null ? new string[0] : CharactersManager.Get()._Characters.Select(c => c.name + c._IsDead + c._IsDeathFinalized)));
                    string show = PlayerHost.Show();
                    if (i == 6) File.WriteAllText("/tmp/save/show6.txt", show);
                    log.AppendLine(string.Join("\n", show.Split('\n').Where(l => l.Contains("DeathPopup") || l.Contains("BadEnd") || l.Contains("GameOver"))));
                    if (show.Contains("CharacterDeathPopup/ContinueButton")) PlayerHost.Execute("click CharacterDeathPopup/ContinueButton");
                }
                File.WriteAllText("/tmp/save/death.txt", log + "\n-----\n" + string.Join("\n", run.Log));
                Engine.SceneLoaded -= loaded.Add;
            }
        }
    }
}

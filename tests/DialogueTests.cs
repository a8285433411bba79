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
    public class DialogueTests
    {
        private readonly ITestOutputHelper _out;
        public DialogueTests(ITestOutputHelper o) { _out = o; }

        [Fact]
        public void Probe()
        {
            using (PlayerRun run = new PlayerRun())
            {
                MenuSaveManager.SavePlayerProfileData_Internal(1, new SavedData_PlayerProfile());
                PlayerPrefs.SetInt("LoadProfileIndex", 1);
                PlayerPrefs.SetInt("LoadCheckpointIndex", -2);
                PlayerPrefs.SetInt("SkipIntro", 1);
                PlayerHost.Start("Game");
                PlayerHost.Execute("wait 2");
                DayManager.Get().StartCoroutine(DayManager.Get().EndDay());
                PlayerHost.Execute("wait 6");
                _out.WriteLine(PlayerHost.Show());
                File.WriteAllLines("/tmp/dj/log.txt", run.Log);
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using Player;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>A fresh Player run in its own data folder; keeps what the game logged.</summary>
    public sealed class PlayerRun : IDisposable
    {
        public readonly string DataFolder;
        public readonly List<string> Log = new List<string>();

        public PlayerRun()
        {
            DataFolder = Path.Combine(Path.GetTempPath(), "player-test-" + Guid.NewGuid().ToString("N"));
            PlayerHost.Setup(DataFolder);
            Engine.Logged += OnLogged;
        }

        private void OnLogged(LogType type, string text)
        {
            Log.Add(text);
        }

        public bool Logged(string part)
        {
            return Log.Exists(l => l.Contains(part));
        }

        public void Dispose()
        {
            Engine.Logged -= OnLogged;
            Engine.Reset();
            if (Directory.Exists(DataFolder))
                Directory.Delete(DataFolder, true);
        }
    }
}

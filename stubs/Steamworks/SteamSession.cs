// Stand-in for the Steam client that Steamworks.NET talks to. It holds what a client would hold for
// this process: whether a client runs, the app it started, the signed-in user, the DLC the user
// owns, the user's stats and achievements on the server and the local copy the game works on, and
// the callback results that SteamAPI.RunCallbacks hands to the Callback<T> handlers. No client runs
// unless a test's own call to Steamworks.StandIn.SteamStandIn.Start says so.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    internal interface ISteamCallbackHandler
    {
        bool Accepts(object result);

        void Dispatch(object result);
    }

    internal static class SteamSession
    {
        private sealed class PendingResult
        {
            public Action OnArrival;
            public object Result;
        }

        // What the client knows.
        internal static bool ClientRunning;
        internal static uint LaunchedAppId;
        internal static ulong UserSteamId;
        internal static string UILanguage = string.Empty;
        internal static readonly HashSet<uint> OwnedDlcs = new HashSet<uint>();
        internal static readonly Dictionary<string, int> ServerStats = new Dictionary<string, int>();
        internal static readonly Dictionary<string, bool> ServerAchievements = new Dictionary<string, bool>();

        // What this process holds.
        internal static bool ApiInitialized;
        internal static bool StatsLoaded;
        internal static readonly Dictionary<string, int> LocalStats = new Dictionary<string, int>();
        internal static readonly Dictionary<string, bool> LocalAchievements = new Dictionary<string, bool>();
        internal static readonly List<string> UnlockedSinceStore = new List<string>();
        internal static SteamAPIWarningMessageHook_t WarningHook;

        private static readonly List<PendingResult> s_Pending = new List<PendingResult>();
        private static readonly List<ISteamCallbackHandler> s_Handlers = new List<ISteamCallbackHandler>();

        /// <summary>
        /// True while a client runs and SteamAPI.Init has connected this process to it.
        /// </summary>
        internal static bool Available
        {
            get { return ClientRunning && ApiInitialized; }
        }

        /// <summary>
        /// The game id of the running app: for a plain app it is the app id itself.
        /// </summary>
        internal static ulong GameId
        {
            get { return LaunchedAppId; }
        }

        internal static void Register(ISteamCallbackHandler handler)
        {
            s_Handlers.Add(handler);
        }

        internal static void Post(object result, Action onArrival)
        {
            s_Pending.Add(new PendingResult { Result = result, OnArrival = onArrival });
        }

        /// <summary>
        /// Hands out the results posted before this call; results posted by the handlers wait for
        /// the next call.
        /// </summary>
        internal static void RunCallbacks()
        {
            if (!Available)
            {
                return;
            }

            PendingResult[] batch = s_Pending.ToArray();
            s_Pending.Clear();
            for (int i = 0; i < batch.Length; i++)
            {
                if (batch[i].OnArrival != null)
                {
                    batch[i].OnArrival();
                }

                ISteamCallbackHandler[] handlers = s_Handlers.ToArray();
                for (int j = 0; j < handlers.Length; j++)
                {
                    if (!handlers[j].Accepts(batch[i].Result))
                    {
                        continue;
                    }

                    try
                    {
                        handlers[j].Dispatch(batch[i].Result);
                    }
                    catch (Exception e)
                    {
                        // As the dispatcher does: a failing handler is reported and the others
                        // still get their results.
                        UnityEngine.Debug.LogError("[Steamworks stand-in] exception in a callback handler: " + e);
                    }
                }
            }
        }

        /// <summary>
        /// Disconnects this process: the local copy of the stats and the results not yet handed
        /// out are dropped; the server's stats and the registered handlers stay.
        /// </summary>
        internal static void Shutdown()
        {
            ApiInitialized = false;
            StatsLoaded = false;
            LocalStats.Clear();
            LocalAchievements.Clear();
            UnlockedSinceStore.Clear();
            WarningHook = null;
            s_Pending.Clear();
        }

        /// <summary>
        /// Back to the start state: no client, nothing stored, no handler registered.
        /// </summary>
        internal static void Reset()
        {
            Shutdown();
            ClientRunning = false;
            LaunchedAppId = 0;
            UserSteamId = 0;
            UILanguage = string.Empty;
            OwnedDlcs.Clear();
            ServerStats.Clear();
            ServerAchievements.Clear();
            s_Handlers.Clear();
        }
    }
}

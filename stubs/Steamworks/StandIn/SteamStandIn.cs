// The Steam stand-in's switch, for tests only: nothing in the game or the Player calls it. By
// default no Steam client runs (RestartAppIfNecessary true, Init false, no DLC). Start makes a client
// run that has started this process as the given app, signed in as the given user, with the given
// UI language and DLC; Reset goes back to no client.

namespace Steamworks.StandIn
{
    public static class SteamStandIn
    {
        /// <summary>
        /// A client runs, started this process as app appId, signed in as steamId whose Steam UI is
        /// in uiLanguage ("english", "french", ...), owning the DLC app ids ownedDlcs. The stats
        /// on the server start empty.
        /// </summary>
        public static void Start(uint appId, ulong steamId, string uiLanguage, params uint[] ownedDlcs)
        {
            SteamSession.Reset();
            SteamSession.ClientRunning = true;
            SteamSession.LaunchedAppId = appId;
            SteamSession.UserSteamId = steamId;
            SteamSession.UILanguage = uiLanguage ?? string.Empty;
            if (ownedDlcs != null)
            {
                for (int i = 0; i < ownedDlcs.Length; i++)
                {
                    SteamSession.OwnedDlcs.Add(ownedDlcs[i]);
                }
            }
        }

        /// <summary>
        /// No client; the process is disconnected, the server's stats are dropped and every
        /// Callback&lt;T&gt; handler is unregistered.
        /// </summary>
        public static void Reset()
        {
            SteamSession.Reset();
        }

        /// <summary>
        /// The stat's value on the server, as last stored by StoreStats (0 when never stored).
        /// </summary>
        public static int StoredStat(string name)
        {
            int value;
            SteamSession.ServerStats.TryGetValue(name, out value);
            return value;
        }

        /// <summary>
        /// Whether the achievement is unlocked on the server, as last stored by StoreStats.
        /// </summary>
        public static bool StoredAchievement(string name)
        {
            bool achieved;
            SteamSession.ServerAchievements.TryGetValue(name, out achieved);
            return achieved;
        }
    }
}

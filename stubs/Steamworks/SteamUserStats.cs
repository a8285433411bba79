// Stand-in for Steamworks.NET's SteamUserStats: the user's stats and achievements. The server copy
// lives in the stand-in client (SteamSession); RequestCurrentStats brings it to the local copy when
// its UserStatsReceived_t arrives, the setters change the local copy, and StoreStats sends it back
// (UserStatsStored_t, plus UserAchievementStored_t for each achievement unlocked since the last
// store). As in Steam, every call fails (false, 0, empty) until the stats have been received.
// There is no stats schema: any name is a valid int stat or achievement, and no achievement has
// display attributes.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamUserStats
    {
        private static bool Ready
        {
            get { return SteamSession.Available && SteamSession.StatsLoaded; }
        }

        /// <summary>
        /// Asks the server for the user's stats; false without a connected client.
        /// </summary>
        public static bool RequestCurrentStats()
        {
            if (!SteamSession.Available)
            {
                return false;
            }

            UserStatsReceived_t received = new UserStatsReceived_t();
            received.m_nGameID = SteamSession.GameId;
            received.m_eResult = EResult.k_EResultOK;
            SteamSession.Post(received, LoadFromServer);
            return true;
        }

        public static bool GetStat(string pchName, out int pData)
        {
            pData = 0;
            if (!Ready || pchName == null)
            {
                return false;
            }

            SteamSession.LocalStats.TryGetValue(pchName, out pData);
            return true;
        }

        public static bool SetStat(string pchName, int nData)
        {
            if (!Ready || pchName == null)
            {
                return false;
            }

            SteamSession.LocalStats[pchName] = nData;
            return true;
        }

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            pbAchieved = false;
            if (!Ready || pchName == null)
            {
                return false;
            }

            SteamSession.LocalAchievements.TryGetValue(pchName, out pbAchieved);
            return true;
        }

        public static bool SetAchievement(string pchName)
        {
            if (!Ready || pchName == null)
            {
                return false;
            }

            bool achieved;
            SteamSession.LocalAchievements.TryGetValue(pchName, out achieved);
            if (!achieved)
            {
                SteamSession.LocalAchievements[pchName] = true;
                SteamSession.UnlockedSinceStore.Add(pchName);
            }
            return true;
        }

        public static bool ClearAchievement(string pchName)
        {
            if (!Ready || pchName == null)
            {
                return false;
            }

            SteamSession.LocalAchievements[pchName] = false;
            SteamSession.UnlockedSinceStore.Remove(pchName);
            return true;
        }

        /// <summary>
        /// The schema's "name", "desc" or "hidden" text of an achievement; the stand-in has no
        /// schema, so the answer is Steam's answer for an unknown key: an empty string.
        /// </summary>
        public static string GetAchievementDisplayAttribute(string pchName, string pchKey)
        {
            return string.Empty;
        }

        /// <summary>
        /// Sends the local copy to the server; the results arrive on a later RunCallbacks.
        /// </summary>
        public static bool StoreStats()
        {
            if (!Ready)
            {
                return false;
            }

            SteamSession.ServerStats.Clear();
            foreach (KeyValuePair<string, int> stat in SteamSession.LocalStats)
            {
                SteamSession.ServerStats[stat.Key] = stat.Value;
            }
            SteamSession.ServerAchievements.Clear();
            foreach (KeyValuePair<string, bool> achievement in SteamSession.LocalAchievements)
            {
                SteamSession.ServerAchievements[achievement.Key] = achievement.Value;
            }

            UserStatsStored_t stored = new UserStatsStored_t();
            stored.m_nGameID = SteamSession.GameId;
            stored.m_eResult = EResult.k_EResultOK;
            SteamSession.Post(stored, null);

            for (int i = 0; i < SteamSession.UnlockedSinceStore.Count; i++)
            {
                UserAchievementStored_t achievementStored = new UserAchievementStored_t();
                achievementStored.m_nGameID = SteamSession.GameId;
                achievementStored.m_rgchAchievementName = SteamSession.UnlockedSinceStore[i];
                achievementStored.m_nCurProgress = 0;
                achievementStored.m_nMaxProgress = 0;
                SteamSession.Post(achievementStored, null);
            }
            SteamSession.UnlockedSinceStore.Clear();
            return true;
        }

        /// <summary>
        /// Resets every stat (and, when asked, every achievement) and stores the result at once.
        /// </summary>
        public static bool ResetAllStats(bool bAchievementsToo)
        {
            if (!Ready)
            {
                return false;
            }

            SteamSession.LocalStats.Clear();
            if (bAchievementsToo)
            {
                SteamSession.LocalAchievements.Clear();
                SteamSession.UnlockedSinceStore.Clear();
            }
            return StoreStats();
        }

        private static void LoadFromServer()
        {
            SteamSession.LocalStats.Clear();
            foreach (KeyValuePair<string, int> stat in SteamSession.ServerStats)
            {
                SteamSession.LocalStats[stat.Key] = stat.Value;
            }
            SteamSession.LocalAchievements.Clear();
            foreach (KeyValuePair<string, bool> achievement in SteamSession.ServerAchievements)
            {
                SteamSession.LocalAchievements[achievement.Key] = achievement.Value;
            }
            SteamSession.UnlockedSinceStore.Clear();
            SteamSession.StatsLoaded = true;
        }
    }
}

// Stand-in for Steamworks.NET's SteamAPI: start-up, shut-down and callback pumping against the
// stand-in client (SteamSession). Without a client, as for a game neither started by Steam nor
// owned, RestartAppIfNecessary is true and Init is false.
namespace Steamworks
{
    public static class SteamAPI
    {
        /// <summary>
        /// True when Steam has to relaunch the game: always, unless the running client started
        /// this process as the given app.
        /// </summary>
        public static bool RestartAppIfNecessary(AppId_t unOwnAppID)
        {
            return !(SteamSession.ClientRunning && SteamSession.LaunchedAppId == unOwnAppID.m_AppId);
        }

        /// <summary>
        /// Connects to the client; false when no client runs.
        /// </summary>
        public static bool Init()
        {
            SteamSession.ApiInitialized = SteamSession.ClientRunning;
            return SteamSession.ApiInitialized;
        }

        public static void Shutdown()
        {
            SteamSession.Shutdown();
        }

        /// <summary>
        /// Hands the results that arrived since the last call to the Callback&lt;T&gt; handlers.
        /// </summary>
        public static void RunCallbacks()
        {
            SteamSession.RunCallbacks();
        }
    }
}

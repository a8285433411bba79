// Stand-in for Steamworks.NET's SteamUtils: the client's UI language and the running app's id
// (empty and 0 without a connected client).
namespace Steamworks
{
    public static class SteamUtils
    {
        public static string GetSteamUILanguage()
        {
            return SteamSession.Available ? SteamSession.UILanguage : string.Empty;
        }

        public static AppId_t GetAppID()
        {
            return new AppId_t(SteamSession.Available ? SteamSession.LaunchedAppId : 0u);
        }
    }
}

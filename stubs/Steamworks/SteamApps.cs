// Stand-in for Steamworks.NET's SteamApps: a DLC is installed only when the connected client's
// user owns it.
namespace Steamworks
{
    public static class SteamApps
    {
        public static bool BIsDlcInstalled(AppId_t appID)
        {
            return SteamSession.Available && SteamSession.OwnedDlcs.Contains(appID.m_AppId);
        }
    }
}

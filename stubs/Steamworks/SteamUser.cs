// Stand-in for Steamworks.NET's SteamUser: the signed-in user's id (0 without a connected client).
namespace Steamworks
{
    public static class SteamUser
    {
        public static CSteamID GetSteamID()
        {
            return new CSteamID(SteamSession.Available ? SteamSession.UserSteamId : 0UL);
        }
    }
}

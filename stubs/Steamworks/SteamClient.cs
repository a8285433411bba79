// Stand-in for Steamworks.NET's SteamClient: holds the warning hook the game hands over (the
// client sends warnings only when launched for API debugging, which the stand-in never is).
namespace Steamworks
{
    public static class SteamClient
    {
        public static void SetWarningMessageHook(SteamAPIWarningMessageHook_t pFunction)
        {
            if (SteamSession.Available)
            {
                SteamSession.WarningHook = pFunction;
            }
        }
    }
}

// Stand-ins for Steamworks.NET's id types (AppId_t, CGameID, CSteamID), its EResult codes and the
// warning hook delegate.
using System.Globalization;
using System.Text;

namespace Steamworks
{
    public struct AppId_t
    {
        internal readonly uint m_AppId;

        internal AppId_t(uint value)
        {
            m_AppId = value;
        }

        public static explicit operator AppId_t(uint value)
        {
            return new AppId_t(value);
        }
    }

    public struct CGameID
    {
        private readonly ulong m_GameID;

        /// <summary>
        /// The game id of a plain app is its app id.
        /// </summary>
        public CGameID(AppId_t nAppID)
        {
            m_GameID = nAppID.m_AppId;
        }

        public static explicit operator ulong(CGameID gameID)
        {
            return gameID.m_GameID;
        }
    }

    public struct CSteamID
    {
        private readonly ulong m_SteamID;

        internal CSteamID(ulong steamID)
        {
            m_SteamID = steamID;
        }

        public override string ToString()
        {
            return m_SteamID.ToString(CultureInfo.InvariantCulture);
        }
    }

    public enum EResult
    {
        k_EResultOK = 1,
        k_EResultInvalidParam = 8,
    }

    public delegate void SteamAPIWarningMessageHook_t(int nSeverity, StringBuilder pchDebugText);
}

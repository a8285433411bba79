// Stand-in for Steamworks.NET's Callback<T>: a handler registered with Create receives every result
// of type T that SteamAPI.RunCallbacks hands out.
namespace Steamworks
{
    public sealed class Callback<T> : ISteamCallbackHandler where T : struct
    {
        public delegate void DispatchDelegate(T param);

        private readonly DispatchDelegate m_Func;

        private Callback(DispatchDelegate func)
        {
            m_Func = func;
        }

        public static Callback<T> Create(DispatchDelegate func)
        {
            Callback<T> callback = new Callback<T>(func);
            SteamSession.Register(callback);
            return callback;
        }

        bool ISteamCallbackHandler.Accepts(object result)
        {
            return result is T;
        }

        void ISteamCallbackHandler.Dispatch(object result)
        {
            if (m_Func != null)
            {
                m_Func((T)result);
            }
        }
    }
}

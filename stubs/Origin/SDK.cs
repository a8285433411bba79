// Stand-in for the Origin SDK's SDK object. No Origin client runs on this machine, so Startup fails
// (CoreNotLoaded), as for a game neither started by Origin nor owned. Requests made anyway fail too:
// their callbacks get SdkNotInitialized, with no entitlement, on the next Update.
using System;
using System.Collections.Generic;
using Origin.Data;

namespace Origin
{
    public class SDK
    {
        public enum OriginSDKFlags
        {
            None = 0,
        }

        public class StartupInputT
        {
            public string ContentId;
            public string MultiplayerId;
            public string Language;
            public string Title;
        }

        public class StartupOutputT
        {
        }

        public delegate void QueryEntitlementsCallback(QueryEntitlementsResponseT entitlements, OriginErrorT error);

        public delegate void ShowStoreUICallback(ErrorT result, OriginErrorT error);

        private readonly List<Action> _pendingCallbacks = new List<Action>();
        private bool _shutDown;

#pragma warning disable 0067
        /// <summary>
        /// Raised when the connection to the client drops; the stand-in never connects.
        /// </summary>
        public event Action Disconnected;
#pragma warning restore 0067

        /// <summary>
        /// The signed-in user; 0 when not connected.
        /// </summary>
        public ulong DefaultUser
        {
            get { return 0UL; }
        }

        public OriginErrorT Startup(OriginSDKFlags flags, int lsxPort, string gameId, StartupInputT input, out StartupOutputT output)
        {
            output = null;
            return OriginErrorT.CoreNotLoaded;
        }

        /// <summary>
        /// Runs the callbacks of the requests that have been answered.
        /// </summary>
        public void Update()
        {
            Action[] answered = _pendingCallbacks.ToArray();
            _pendingCallbacks.Clear();
            for (int i = 0; i < answered.Length; i++)
            {
                answered[i]();
            }
        }

        public void Shutdown()
        {
            _shutDown = true;
            _pendingCallbacks.Clear();
        }

        public OriginErrorT QueryEntitlements(ulong userId, string group, bool includeChildGroups, List<string> masterTitleIds,
            List<string> offerIds, List<string> entitlementTags, List<string> groupNames, int timeout, QueryEntitlementsCallback callback)
        {
            QueryEntitlementsResponseT response = new QueryEntitlementsResponseT(new List<string>());
            return Answer(callback == null ? (Action)null : () => callback(response, OriginErrorT.SdkNotInitialized));
        }

        public OriginErrorT ShowStoreUI(ulong userId, List<string> categoryIds, List<string> masterTitleIds, List<string> offerIds,
            int timeout, ShowStoreUICallback callback)
        {
            ErrorT result = new ErrorT("ShowStoreUI: the Origin SDK was not started (no Origin client)");
            return Answer(callback == null ? (Action)null : () => callback(result, OriginErrorT.SdkNotInitialized));
        }

        private OriginErrorT Answer(Action callback)
        {
            if (!_shutDown && callback != null)
            {
                _pendingCallbacks.Add(callback);
            }
            return OriginErrorT.SdkNotInitialized;
        }
    }
}

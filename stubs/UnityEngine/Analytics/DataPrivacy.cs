// Stand-in for UnityEngine.Analytics.DataPrivacy (Unity Analytics' privacy page). There is no
// analytics service here: the privacy page URL can't be fetched, so the failure callback gets a
// message saying so, and the player is reported as not opted out, since no data is collected.
using System;

namespace UnityEngine.Analytics
{
    public static class DataPrivacy
    {
        public static void FetchPrivacyUrl(Action<string> success, Action<string> failure = null)
        {
            if (failure != null)
            {
                failure("No analytics service is available: the data privacy page can't be fetched.");
            }
        }

        public static void FetchOptOutStatus(Action<bool> optOutAction = null)
        {
            if (optOutAction != null)
            {
                optOutAction(false);
            }
        }
    }
}

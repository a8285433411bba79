// Stand-in for the Origin SDK's entitlement query answer: the entitlements found (their tags).
using System.Collections.Generic;

namespace Origin.Data
{
    public class QueryEntitlementsResponseT
    {
        private readonly List<string> _entitlements;

        internal QueryEntitlementsResponseT(List<string> entitlements)
        {
            _entitlements = entitlements;
        }

        public List<string> Entitlements
        {
            get { return _entitlements; }
        }
    }
}

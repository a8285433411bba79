// Stand-in for the GOG Galaxy SDK's IApps: without a Galaxy client no DLC is installed.
namespace Galaxy.Api
{
    public class IApps
    {
        internal IApps()
        {
        }

        public bool IsDlcInstalled(ulong productID)
        {
            return false;
        }
    }
}

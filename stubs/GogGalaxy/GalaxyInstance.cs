// Stand-in for the GOG Galaxy SDK's GalaxyInstance. No Galaxy client runs on this machine, so Init
// fails with GalaxyInstance.Error, as it does for a game neither started by Galaxy nor owned; the
// other calls then find nothing to do and no DLC installed.
using System;

namespace Galaxy.Api
{
    public static class GalaxyInstance
    {
        public class Error : Exception
        {
            public Error(string message)
                : base(message)
            {
            }
        }

        private static readonly IApps s_Apps = new IApps();

        public static void Init(InitParams initParams)
        {
            if (initParams == null)
            {
                throw new Error("Init: no InitParams given");
            }

            throw new Error("Init: no GOG Galaxy client is running to sign in client id " + initParams.ClientID);
        }

        public static IApps Apps()
        {
            return s_Apps;
        }

        /// <summary>
        /// Delivers the client's pending messages; without a client there are none.
        /// </summary>
        public static void ProcessData()
        {
        }

        public static void Shutdown(bool unloadModule)
        {
        }
    }
}

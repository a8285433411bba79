// Stand-in for the GOG Galaxy SDK's InitParams: the game's client id and secret handed to Init.
namespace Galaxy.Api
{
    public class InitParams
    {
        internal readonly string ClientID;
        internal readonly string ClientSecret;

        public InitParams(string clientID, string clientSecret)
        {
            ClientID = clientID;
            ClientSecret = clientSecret;
        }
    }
}

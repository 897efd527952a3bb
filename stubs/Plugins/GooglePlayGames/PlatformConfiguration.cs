// Stand-in for Google Play Games: the client configuration as the platform's client holds it.
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    internal class PlatformConfiguration
    {
        public PlatformConfiguration(PlayGamesClientConfiguration clientConfig)
        {
            ClientConfig = clientConfig;
        }

        public PlayGamesClientConfiguration ClientConfig { get; private set; }
    }
}

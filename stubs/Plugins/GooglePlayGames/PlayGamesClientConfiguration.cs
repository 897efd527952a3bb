// Stand-in for Google Play Games (BasicApi): what the game asks of the sign-in, built with Builder.
namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public bool IsRequestingIdToken { get; private set; }

        public class Builder
        {
            private bool _requestIdToken;

            public Builder RequestIdToken()
            {
                _requestIdToken = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration { IsRequestingIdToken = _requestIdToken };
            }
        }
    }
}

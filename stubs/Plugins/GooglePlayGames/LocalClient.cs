// Stand-in for Google Play Games: the client of the sign-in service, which signs in one local
// player on this machine.
using System;
using System.Text;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    internal class LocalClient : IClientImpl, TokenClient
    {
        internal const string PlayerId = "local-player";

        private PlatformConfiguration _configuration;

        public bool IsSignedIn { get; private set; }

        public PlatformConfiguration CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig)
        {
            _configuration = new PlatformConfiguration(clientConfig);
            return _configuration;
        }

        public TokenClient CreateTokenClient(bool reset)
        {
            return this;
        }

        public void SignIn()
        {
            IsSignedIn = true;
        }

        public void SignOut()
        {
            IsSignedIn = false;
        }

        /// <summary>
        /// The ID token names the player; it is given only to a signed-in client whose
        /// configuration asked for it.
        /// </summary>
        public string GetIdToken()
        {
            if (!IsSignedIn || _configuration == null || !_configuration.ClientConfig.IsRequestingIdToken)
            {
                return null;
            }

            return Convert.ToBase64String(Encoding.UTF8.GetBytes(PlayerId));
        }

        public void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback)
        {
            callback(IsSignedIn ? CommonStatusCodes.Success : CommonStatusCodes.SignInRequired, IsSignedIn ? new PlayerStats() : null);
        }

        public void SetGravityForPopups(IntPtr apiClient, Gravity gravity)
        {
        }
    }
}

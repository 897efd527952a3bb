// Stand-in for Google Play Games: the player of this machine, as the platform has signed them in.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        private readonly PlayGamesPlatform _platform;

        internal PlayGamesLocalUser(PlayGamesPlatform platform)
        {
            _platform = platform;
        }

        public string id
        {
            get { return _platform.PlayerId; }
        }

        public bool authenticated
        {
            get { return _platform.IsAuthenticated(); }
        }
    }
}

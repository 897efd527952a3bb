// Stand-in for Google Play Games: the social platform of the sign-in service. It signs in one
// local player and keeps the progress of the achievements that AchievementIds names, in memory.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform _instance;

        private readonly LocalClient _client = new LocalClient();
        private readonly PlayGamesLocalUser _localUser;
        private readonly Dictionary<string, double> _progress = new Dictionary<string, double>();
        private TokenClient _tokenClient;

        private PlayGamesPlatform(PlayGamesClientConfiguration config)
        {
            _localUser = new PlayGamesLocalUser(this);
            _client.CreatePlatformConfiguration(config);
        }

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (_instance == null)
                {
                    InitializeInstance(new PlayGamesClientConfiguration());
                }

                return _instance;
            }
        }

        public ILocalUser localUser
        {
            get { return _localUser; }
        }

        internal string PlayerId
        {
            get { return _client.IsSignedIn ? LocalClient.PlayerId : string.Empty; }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            _instance = new PlayGamesPlatform(configuration);
        }

        /// <summary>
        /// Makes this platform the one that UnityEngine.Social answers through.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            UnityEngine.Social.Active = Instance;
            return Instance;
        }

        public void Authenticate(Action<bool, string> callback)
        {
            _client.SignIn();
            _tokenClient = _client.CreateTokenClient(true);
            Log("Signed in " + LocalClient.PlayerId);
            // Sign-in always succeeds at once with no UI here, unlike Play Games, where it can
            // fail or be cancelled.
            callback(true, string.Empty);
        }

        public bool IsAuthenticated()
        {
            return _client.IsSignedIn;
        }

        public void SignOut()
        {
            _client.SignOut();
        }

        public string GetIdToken()
        {
            return _tokenClient == null ? null : _tokenClient.GetIdToken();
        }

        /// <summary>
        /// One description for each achievement that AchievementIds names, titled by its name.
        /// </summary>
        public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback)
        {
            var descriptions = new List<IAchievementDescription>();
            // Descriptions come from the AchievementIds fields, unlike Play Games, which loads the
            // game's achievements from the server.
            foreach (var field in typeof(AchievementIds).GetFields())
            {
                descriptions.Add(new PlayGamesAchievementDescription((string)field.GetValue(null), field.Name));
            }

            callback(descriptions.ToArray());
        }

        public void LoadAchievements(Action<IAchievement[]> callback)
        {
            var achievements = new List<IAchievement>();
            if (IsAuthenticated())
            {
                foreach (var field in typeof(AchievementIds).GetFields())
                {
                    string id = (string)field.GetValue(null);
                    double progress;
                    _progress.TryGetValue(id, out progress);
                    achievements.Add(new PlayGamesAchievement(this, id, progress));
                }
            }

            callback(achievements.ToArray());
        }

        /// <summary>
        /// Keeps the highest progress reported for an achievement that AchievementIds names;
        /// answers false when no player is signed in or the id is unknown.
        /// </summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool known = Array.Exists(typeof(AchievementIds).GetFields(), f => (string)f.GetValue(null) == achievementID);
            if (!IsAuthenticated() || !known)
            {
                callback?.Invoke(false);
                return;
            }

            double current;
            _progress.TryGetValue(achievementID, out current);
            // Progress is kept in memory only for this run, unlike Play Games, which stores it on
            // the server for the player.
            _progress[achievementID] = Math.Min(100d, Math.Max(current, progress));
            Log(string.Format("Achievement {0} at {1}%", achievementID, _progress[achievementID]));
            callback?.Invoke(true);
        }

        public void ShowAchievementsUI()
        {
            // Only logs, unlike Play Games, which shows the achievements screen.
            Log("ShowAchievementsUI");
        }

        private static void Log(string message)
        {
            if (DebugLogEnabled)
            {
                Debug.Log("[Play Games] " + message);
            }
        }
    }
}

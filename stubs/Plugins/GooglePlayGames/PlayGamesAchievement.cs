// Stand-in for Google Play Games: an achievement of the signed-in player and its progress.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    internal class PlayGamesAchievement : IAchievement
    {
        private readonly PlayGamesPlatform _platform;

        public PlayGamesAchievement(PlayGamesPlatform platform, string id, double percentCompleted)
        {
            _platform = platform;
            this.id = id;
            this.percentCompleted = percentCompleted;
            completed = percentCompleted >= 100d;
        }

        public string id { get; set; }

        public double percentCompleted { get; set; }

        public bool completed { get; private set; }

        public DateTime lastReportedDate { get; private set; }

        public void ReportProgress(Action<bool> callback)
        {
            _platform.ReportProgress(id, percentCompleted, success =>
            {
                if (success)
                {
                    lastReportedDate = DateTime.Now;
                    completed = percentCompleted >= 100d;
                }

                callback?.Invoke(success);
            });
        }
    }
}

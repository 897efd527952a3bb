// Stand-in for Google Play Games: how an achievement of the game is described to the player.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    internal class PlayGamesAchievementDescription : IAchievementDescription
    {
        public PlayGamesAchievementDescription(string id, string title)
        {
            this.id = id;
            this.title = title;
            achievedDescription = string.Empty;
            unachievedDescription = string.Empty;
        }

        public string id { get; private set; }

        public string title { get; private set; }

        public string achievedDescription { get; private set; }

        public string unachievedDescription { get; private set; }
    }
}

// Stand-in for the Unity engine: a platform that Social forwards to once it is made active.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback);

        void LoadAchievements(Action<IAchievement[]> callback);

        void ShowAchievementsUI();
    }
}

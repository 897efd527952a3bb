// Stand-in for the Unity engine.
namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Unlike Unity's interface, this stub has no image, hidden or points members.
    /// </summary>
    public interface IAchievementDescription
    {
        string id { get; }

        string title { get; }

        string achievedDescription { get; }

        string unachievedDescription { get; }
    }
}

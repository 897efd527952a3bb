// Stand-in for the Unity engine.
using System;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Unlike Unity's IAchievement, this stub declares no hidden property.
    /// </summary>
    public interface IAchievement
    {
        string id { get; set; }

        double percentCompleted { get; set; }

        bool completed { get; }

        DateTime lastReportedDate { get; }

        void ReportProgress(Action<bool> callback);
    }
}

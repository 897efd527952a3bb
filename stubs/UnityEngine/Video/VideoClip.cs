// Stand-in for the Unity engine: a video asset.
namespace UnityEngine.Video
{
    public sealed class VideoClip : Object
    {
    }
}

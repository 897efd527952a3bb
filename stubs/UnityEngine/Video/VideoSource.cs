// Stand-in for the Unity engine: where a video player takes its video from.
namespace UnityEngine.Video
{
    public enum VideoSource
    {
        VideoClip = 0,
        Url = 1,
    }
}

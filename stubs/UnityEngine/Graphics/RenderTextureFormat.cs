// Stand-in for the Unity engine: the pixel formats of a render texture.
namespace UnityEngine
{
    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        ARGB4444 = 5,
        ARGB1555 = 6,
        Default = 7,
    }
}

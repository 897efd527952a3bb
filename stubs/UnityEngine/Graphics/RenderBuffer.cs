// Stand-in for the Unity engine: the colour or depth buffer of a render texture.
namespace UnityEngine
{
    public struct RenderBuffer
    {
    }
}

// Stand-in for the Unity engine: the depth textures a camera renders.
namespace UnityEngine
{
    public enum DepthTextureMode
    {
        None = 0,
    }
}

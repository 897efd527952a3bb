// Stand-in for the Unity engine: an image texture.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
    }
}

// Stand-in for the Unity engine: a 2D image cut from a texture.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}

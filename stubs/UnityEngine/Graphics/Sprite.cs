// Stand-in for the Unity engine: a 2D image cut from a texture.
namespace UnityEngine
{
    public class Sprite : Object
    {
        // Where the sprite lies in its texture, in pixels.
        public Rect rect { get; set; }
    }
}

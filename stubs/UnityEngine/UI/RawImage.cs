// Stands in for the Unity engine's UI: an image showing a texture.
namespace UnityEngine.UI
{
    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }
}

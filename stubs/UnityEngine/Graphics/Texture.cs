// Stand-in for the Unity engine: the base of every texture.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; set; }

        public int height { get; set; }

        public FilterMode filterMode { get; set; }
    }
}

// Stand-in for the Unity engine: the base of every texture.
namespace UnityEngine
{
    public class Texture : Object
    {
        public FilterMode filterMode { get; set; }
    }
}

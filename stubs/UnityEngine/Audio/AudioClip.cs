// Stand-in for the Unity engine: a sound asset.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}

// Stand-in for the Unity engine: the keys Input is asked about.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
    }
}

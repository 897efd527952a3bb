// Stand-in for the Unity engine: a group of an audio mixer that sounds are routed to.
namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }
}

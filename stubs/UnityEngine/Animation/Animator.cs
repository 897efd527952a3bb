// Stand-in for the Unity engine: plays the states of its controller. No animation clips
// exist here, so playing a state changes nothing that the game reads.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public void Play(string stateName)
        {
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
        }
    }
}

// Stand-in for the Unity engine: the state machine asset an Animator runs.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }
}

// Stand-in for the Unity engine: facts about an Animator state.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
    }
}

using UnityEngine;
using UnityEngine.Events;

namespace UI2.Common
{
    /// <summary>
    /// A screen animation played by its Animator: the clip's last event calls OnFinish, which
    /// raises OnAnimationFinish.
    /// </summary>
    public class AnimationController : MonoBehaviour
    {
        public UnityEvent OnAnimationFinish = new UnityEvent();

        public void OnFinish()
        {
            OnAnimationFinish.Invoke();
        }
    }
}

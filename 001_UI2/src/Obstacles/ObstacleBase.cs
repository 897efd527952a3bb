/*
 * Base for obstacles: caches the Animator in Awake for subclasses, and Hit does nothing unless
 * overridden.
 */
using UnityEngine;

namespace Obstacles
{
    public abstract class ObstacleBase : MonoBehaviour
    {
        protected Animator _animator;

        protected virtual void Awake()
        {
            _animator = GetComponent<Animator>();
        }

        public virtual void Hit()
        {
        }
    }
}

/*
 * An obstacle that loses one hit point per Hit. It plays a first-hit effect once, and a hit effect
 * and the Hit animation on every hit. When the points reach zero it hides its children, plays a
 * destroy effect and destroys itself after _destroyDelaySecond.
 */
using System.Collections;
using UnityEngine;
using Effect;
using Utility;

namespace Obstacles
{
    public class BreakableObstacle : ObstacleBase
    {
        [SerializeField] private int _hp;
        [SerializeField] private EffectAttachInfo _firstHitEffectInfo;
        [SerializeField] private EffectAttachInfo _hitEffectInfo;
        [SerializeField] private EffectAttachInfo _destroyEffectInfo;

        [SerializeField] private float _destroyDelaySecond;

        private bool _isHit;

        protected override void Awake()
        {
            base.Awake();
        }

        public override void Hit()
        {
            base.Hit();
            // Hits after the points are gone are ignored, so destruction starts only once.
            if (_hp <= 0) return;

            _hp--;
            if (!_isHit)
            {
                EffectManager.Instance.Attach(_firstHitEffectInfo);
                _isHit = true;
            }
            EffectManager.Instance.Attach(_hitEffectInfo);

            // Layer -1 with time 0 restarts the Hit state from its beginning on each hit.
            if (_animator != null)
                _animator.Play("Hit", -1, 0);

            if (_hp == 0)
            {
                CoroutineManager.StartCoroutine(Destroy(_destroyDelaySecond));
            }
        }

        private IEnumerator Destroy(float second)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
            EffectManager.Instance.Attach(_destroyEffectInfo);
            yield return new WaitForSeconds(second);
            Destroy(gameObject);
        }
    }
}

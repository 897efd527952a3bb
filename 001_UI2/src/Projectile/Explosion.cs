/*
 * Runs a timed area effect. Active stores size, position and follow settings; after startTime
 * seconds, DelayActive places the object, attaches the effect and starts UpdateProjectile. Each
 * frame that loop moves the object to the fixed position or the owner's position plus offset. Once
 * elapsed time passes the duration, it detaches the effect, unparents the object and calls OnDone.
 * SetDone ends it early without calling OnDone. The coroutines run through CoroutineManager.
 */
using Effect;
using UnityEngine;
using Utility;

namespace Projectile
{
    public class Explosion : MonoBehaviour
    {
        private ActorBase _owner;
        private float _time;
        private float _duration;
        private Common.StaticData.VAPathInfo _effectPath;
        private int effectSerial;
        private bool _isActive = false;
        Vector3 _position;
        float _radius;

        /// <summary>
        /// True keeps the object at the owner's position plus _offset each frame; false uses
        /// _position plus _offset.
        /// </summary>
        bool _follow;

        Vector3 _offset;

        public delegate void OnDoneFunc();
        public delegate void OnEffectAttachedFunc();

        public OnDoneFunc OnDone;
        public OnDoneFunc OnEffectAttached;

        public void Init(Common.StaticData.VAPathInfo effectPath)
        {
            _effectPath = effectPath;
            
        }

        public void Active(ActorBase owner, float startTime, float duration, float radius, Vector3 position, Vector3 offset, bool follow = true)
        {
            // _isActive is set only after the start delay, so this guard applies once the effect
            // is live.
            if(_isActive)
            {
                return;
            }
            _owner = owner;
            _radius = radius;
            _duration = duration;
            // The radius becomes the X and Z scale as a diameter: radius 1.5 gives scale (3, 1,
            // 3).
            transform.localScale = new Vector3(radius * 2.0f, 1.0f, radius * 2.0f);
            _position = position;
            _follow = follow;
            _offset = offset;
            CoroutineManager.StartCoroutine(DelayActive(startTime));
        }

        System.Collections.IEnumerator DelayActive(float delay)
        {
            yield return new WaitForSeconds(delay);
            _isActive = true;
            _time = 0.0f;
            // Placed without the offset here; the loop applies the offset from the next frame on.
            gameObject.transform.position = _position;

            effectSerial = EffectManager.Instance.Attach(gameObject, _effectPath);
            EffectManager.Instance.TryApplyTeamColor(effectSerial, gameObject);
            if (OnEffectAttached != null) OnEffectAttached();
            CoroutineManager.StartCoroutine(UpdateProjectile());
        }

        public bool IsActive()
        {
            return _isActive;
        }

        System.Collections.IEnumerator UpdateProjectile()
        {
            while(_isActive)
            {
                yield return null;
                _time += Time.deltaTime;

                if (!_follow)
                {
                    transform.position = _position + _offset;
                }
                else
                {
                    transform.position = _owner.transform.position + _offset;
                }

                // A zero duration ends the loop after one frame and skips the detach, unparent and
                // OnDone steps below.
                if (_duration == 0f)
                {
                    _isActive = false;
                    yield break;
                }

                if (_time > _duration)
                {
                    _isActive = false;
                    // Serial 0 marks that no effect is attached, so the detach runs at most once
                    // between this path and SetDone.
                    if (effectSerial != 0)
                    {
                        EffectManager.Instance.Detach(effectSerial);
                        effectSerial = 0;
                    }
                    transform.parent = null;
                    if (OnDone != null) OnDone();
                }
            }
        }

        public void SetDone()
        {
            // The loop sees _isActive as false at its next check and exits; OnDone is not called
            // on this path.
            _isActive = false;
            if (effectSerial != 0)
            {
                EffectManager.Instance.Detach(effectSerial);
                effectSerial = 0;
            }
            transform.parent = null;
        }


        void OnDrawGizmos()
        {
            if (!_isActive) return;
            // Draws at the start position, not the current one, using the explosion radius.
            Gizmos.DrawWireSphere(_position, _radius);
        }
    }
}

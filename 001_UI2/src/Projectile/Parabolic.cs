/*
 * Lobs a projectile from its owner to a target along a height curve. Init loads a prefab whose
 * component supplies the curve. Active places the object at the owner and restarts a delayed
 * start, which after StartTime attaches the effect, faces the target and sets the speed.
 * UpdateProjectile then moves the object horizontally toward the target each frame, takes its
 * height from the curve, and raises OnArrived when it is close.
 */
using System.Collections;
using Common.StaticData.Skill.Projectile;
using Effect;
using UnityEngine;

namespace Projectile
{
    internal class Parabolic : TargetProjectile
    {
        private ActorBase                  _owner;
        private ActorBase                  _target;
        private float                      _duration;
        private float                      _distance;
        private bool                       _isActive;
        private AnimationCurve             _animationCurve;
        private float                      _speed;
        private int                        _effectSerial;
        private float                      _damage;
        private YieldInstruction           _activeCoroutine;
        private Common.StaticData.Skill.Projectile.Parabolic _info;

        public override void Init(IProjectileMove info)
        {
            _info = (Common.StaticData.Skill.Projectile.Parabolic) info;
            // The instance is parented to this object so it travels with it.
            var heightGraphPrefab = BundleManager.Load<GameObject>(_info.HeightGraphPrefabPath);
            var heightGraphInstance   = Instantiate(heightGraphPrefab);
            heightGraphInstance.transform.parent = transform;
            _animationCurve = heightGraphInstance.GetComponent<Utility.AnimationCurve>().Curve;
        }

        public override void Active(ActorBase owner, ActorBase target)
        {
            Active(owner, target, 0f, Vector3.up);
        }

        public override void Active(ActorBase owner, ActorBase target, float damage, Vector3 dir)
        {
            _damage       = damage;
            _owner        = owner;
            _target       = target;

            transform.position = owner.transform.position;
            
            // Stops a pending delayed start or a running flight so repeated Active calls leave one
            // flight loop.
            CoroutineManager.StopCoroutine(_activeCoroutine);
            _activeCoroutine = CoroutineManager.StartCoroutine(DelayActive(_info.StartTime));
        }

        private IEnumerator DelayActive(float delay)
        {
            yield return new WaitForSeconds(delay);
            _isActive = true;

            _duration = 0f;
            
            if (_effectSerial != 0)
            {
                EffectManager.Instance.Detach(_effectSerial);
            }
            
            _effectSerial = EffectManager.Instance.Attach(gameObject, _info.EffectPath?.GetValue());
            EffectManager.Instance.TryApplyTeamColor(_effectSerial, _owner ? _owner.gameObject : null);
            transform.rotation = Quaternion.LookRotation(_target.transform.position - transform.position);

            // Speed is chosen so the horizontal distance measured now takes AirTime to cover; e.g.
            // a distance of 12 and AirTime 1.5 give 8 units per second.
            _distance     = Vector3.Distance(_owner.transform.position, _target.transform.position);
            _speed        = _distance / _info.AirTime;
            _activeCoroutine = null;

            _activeCoroutine = CoroutineManager.StartCoroutine(UpdateProjectile());
        }

        private IEnumerator UpdateProjectile()
        {
            while (_isActive)
            {
                yield return null;

                var dt = Time.deltaTime;
                _duration += dt;

                var distance = _speed * dt;

                Vector3 dir    = _target.transform.position - transform.position;
                // Movement is horizontal only; the height is replaced from the curve below.
                dir.y = 0;
                var             newPos = transform.position + dir.normalized * distance;

                var toTarget = newPos - _target.transform.position;
                toTarget.y = 0;
                // Arrival happens when the next position is within 1 unit of the target
                // horizontally, whatever the height.
                if (toTarget.sqrMagnitude < 1f)
                {
                    if (_effectSerial != 0)
                    {
                        EffectManager.Instance.Detach(_effectSerial);
                        _effectSerial = 0; 
                    }
                    // Passes the target's current position as the hit point.
                    OnArrived?.Invoke(_target, _target.transform.position, _damage);
                    _isActive = false;
                    yield break;
                }

                // The curve value is used as the world height, not as an offset; e.g. AirTime 2
                // and _duration 1 evaluate the curve at 0.5. Past AirTime the argument exceeds 1,
                // and the curve's own wrap settings decide the height.
                newPos.y = _animationCurve.Evaluate(_duration / _info.AirTime);
                transform.position = newPos;
            }
        }
    }
}

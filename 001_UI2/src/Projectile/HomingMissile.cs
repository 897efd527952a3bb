/*
 * Flies a projectile from its owner toward a target that may move, with an effect attached. Init
 * must run first, because Active reads the Homing data it stores. Active places and turns the
 * object and starts DelayActive, which after StartTime attaches the effect and hands off to
 * UpdateProjectile. Both stages share _activeCoroutine, so a later Active call can stop whichever
 * one is running. The flight ends with OnArrived on contact, on timeout or when the target is
 * gone.
 */
using System.Collections;
using Common.Types;
using Effect;
using UnityEngine;
using Common;
using Common.StaticData;
using Common.StaticData.Skill.Projectile;
using Utility;

namespace Projectile
{
    public class HomingMissile : TargetProjectile
    {
        private float                      _damage;
        private float                      _duration;
        private ActorBase                  _owner;
        private ActorBase                  _target;
        private Homing                     _info;
        /// <summary>
        /// Zero means no effect is attached; each detach in the flight loop sets it back to zero.
        /// </summary>
        private int                        _effectSerial;
        private bool                       _isActive;
        private YieldInstruction           _activeCoroutine;
        /// <summary>
        /// Flight seconds after which arrival is reported even if the target was never reached.
        /// </summary>
        private float                      _timeoutSeconds = 10f;

        public Homing Info => _info;
        
        private void Start()
        {
        }

        public override void Init(IProjectileMove info)
        {
            _info = (Homing) info;
        }

        public override void Active(ActorBase owner, ActorBase target)
        {
            Active(owner, target, 0f, Vector3.back);
        }

        public override void Active(ActorBase owner, ActorBase target, float damage, Vector3 dir)
        {
            _owner        = owner;
            _target       = target;
            _damage       = damage;
            
            transform.position = owner.transform.position;

            if (_info.IsStraight)
            {
                transform.rotation = Quaternion.LookRotation(_target.transform.position - transform.position);
            }
            else
            {
                // Curved launches start along dir, mirrored for teams other than Black, and the
                // flight loop then turns them toward the target.
                transform.rotation = owner.Team == TeamType.Black
                    ? Quaternion.LookRotation(dir)
                    : Quaternion.LookRotation(-dir);
            }

            // Stops a pending delayed start or a running flight so calling Active twice does not run
            // two flight loops.
            CoroutineManager.StopCoroutine(_activeCoroutine);
            _activeCoroutine = CoroutineManager.StartCoroutine(DelayActive(_info.StartTime));
        }

        protected IEnumerator DelayActive(float delay)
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
            _activeCoroutine = null;
            
            _activeCoroutine = CoroutineManager.StartCoroutine(UpdateProjectile());
        }

        private IEnumerator UpdateProjectile()
        {
            // Ends when the target is gone, detaching the effect and reporting arrival.
            while (_isActive)
            {
                yield return null;

                // Unity's null check is also true for a destroyed target, so OnArrived receives a
                // null target here.
                if (_target == null)
                {
                    EffectManager.Instance.Detach(_effectSerial);
                    _effectSerial = 0;
                    _isActive = false;
                    OnArrived?.Invoke(_target, Vector3.zero, _damage);
                    yield break;
                }

                var dt = Time.deltaTime;
                _duration += dt;

                var moveDistance = _info.Speed * dt;

                Vector3 dir    = _target.transform.position - transform.position;
                var             newPos = transform.position + dir.normalized * moveDistance;

                float distanceSqr = (newPos - _target.transform.position).sqrMagnitude;

                // Arrival happens when the position after this step is within one step of the
                // target; e.g. speed 20 and dt 0.05 give a step of 1, so anything closer than 1
                // unit counts.
                if (distanceSqr < moveDistance * moveDistance || _duration >= _timeoutSeconds)
                {
                    EffectManager.Instance.Detach(_effectSerial);
                    _effectSerial = 0;
                    OnArrived?.Invoke(_target, Vector3.zero, _damage);
                    _isActive = false;
                    yield break;
                }

                // Moves along the current facing, not along dir, so the path curves while the
                // rotation below catches up.
                transform.Translate(Vector3.forward * moveDistance);

                Quaternion rotation;

                // Snaps to face the target once _duration exceeds StartTime plus 3 seconds or once
                // it is within 3 units; otherwise it turns gradually.
                if (_duration - _info.StartTime > 3f || distanceSqr < 3f * 3f)
                {
                    rotation = Quaternion.LookRotation(dir);
                }
                else
                {
                    // The blend factor grows with flight time, so turning tightens as the flight
                    // goes on; e.g. RotateSpeed 2, dt 0.02 and _duration 1 give 0.04 per frame.
                    float lerpRation = _info.RotateSpeed * dt * _duration;
                    rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(dir), lerpRation);
                }

                transform.rotation = rotation;
            }
        }
    }
}

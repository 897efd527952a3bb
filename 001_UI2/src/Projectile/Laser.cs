/*
 * Shows a timed beam effect that stays on its owner's position. Init places the beam at the owner
 * with the owner's facing. Active attaches the effect and starts a coroutine that moves the beam
 * to the owner each frame. After the given duration the coroutine detaches the effect and calls
 * OnDone. Length and radius only feed the editor gizmo.
 */
using System.Collections;
using Common.StaticData;
using Common.StaticData.Skill.Projectile;
using Effect;
using UnityEngine;
using Utility;

namespace Projectile
{
    public class Laser : MonoBehaviour
    {
        public delegate void OnDoneFunc();

        private Actor              _owner;
        private VAPathInfo         _effectPath;
        private int                _effectSerial;
        private float              _time;
        private float              _duration;

        private bool _isActive;

        public bool IsActive => _isActive;

        private float _length;
        private float _radius;

        public OnDoneFunc OnDone;

        public void Init(Actor owner, VAPathInfo effectPath)
        {
            _owner = owner;
            _effectPath = effectPath;

            transform.position = _owner.transform.position;
            transform.rotation = _owner.transform.rotation;
        }

        public void Active(float duration, float length, float radius)
        {
            _isActive = true;
            _time = 0f;
            _duration = duration;

            _effectSerial = EffectManager.Instance.Attach(gameObject, _effectPath);
            EffectManager.Instance.TryApplyTeamColor(_effectSerial, _owner ? _owner.gameObject : null);

            _length = length;
            _radius = radius;
            
            CoroutineManager.StartCoroutine(UpdateProjectile());
        }

        /// <summary>
        /// Turns the beam to face a point; the update loop copies only the owner's position, so
        /// this rotation is kept.
        /// </summary>
        public void RotateToTarget(Vector3 targetPosition)
        {
            var direction = (targetPosition - transform.position).normalized;
            transform.rotation = Quaternion.LookRotation(direction, Vector3.up);
        }
        
        private IEnumerator UpdateProjectile()
        {
            while (_isActive)
            {
                yield return null;
                _time += Time.deltaTime;

                transform.position = _owner.transform.position;

                // The comparison is strict: with duration 1 the beam ends on the first frame where
                // the accumulated time exceeds 1.
                if (_time > _duration)
                {
                    _isActive = false;
                    if (_effectSerial != 0)
                    {
                        EffectManager.Instance.Detach(_effectSerial);
                        _effectSerial = 0;
                    }
                    OnDone?.Invoke();
                }
            }
        }

        /// <summary>
        /// Draws the beam area in the object's local space as a rectangle that starts at the
        /// origin, reaches _length forward and _radius to each side, and sits slightly above the
        /// ground.
        /// </summary>
        private void OnDrawGizmos()
        {
            if (!_isActive)
                return;

            Gizmos.color = Color.green;
            var m = Gizmos.matrix;
            Gizmos.matrix = transform.localToWorldMatrix;
                
            var leftTop = new Vector3(-_radius, 0.1f, _length);
            var rightTop = new Vector3(_radius, 0.1f, _length);
            var leftBottom = new Vector3(-_radius, 0.1f, 0);
            var rightBottom = new Vector3(_radius, 0.1f, 0);
            Gizmos.DrawLine(leftTop, rightTop);
            Gizmos.DrawLine(rightTop, rightBottom);
            Gizmos.DrawLine(rightBottom, leftBottom);
            Gizmos.DrawLine(leftBottom, leftTop);

            // Restores the previous gizmo matrix so later gizmo drawing is not affected.
            Gizmos.matrix = m;
        }
    }
}

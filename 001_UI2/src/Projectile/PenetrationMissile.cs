/*
 * Flies an effect in a straight line from its position to a fixed point and calls OnDone when
 * close. Active fixes the direction at activation, so later target movement is ignored, and
 * Unity's per-frame Update does the moving.
 */
using Common.StaticData;
using Common.StaticData.Skill.Projectile;
using Effect;
using UnityEngine;
using Utility;

namespace Projectile
{
    public class PenetrationMissile : MonoBehaviour
    {
        public delegate void OnDoneFunc();
        
        private Actor              _owner;
        private VAPathInfo         _effectPath;
        private int                _effectSerial;
        private float              _time;

        private float _speed;
        
        private bool               _isActive;
        public bool IsActive => _isActive;
        
        private Vector3 _targetPosition;
        private Vector3 _direction;

        public OnDoneFunc OnDone;

        public void Init(Actor owner, VAPathInfo effectPath)
        {
            _owner = owner;
            _effectPath = effectPath;

            transform.position = _owner.transform.position;
            transform.rotation = _owner.transform.rotation;
        }

        public void Active(float length, float radius, float speed, Vector3 targetPosition)
        {
            _isActive = true;
            _time = 0f;
            _speed = speed;

            _targetPosition = targetPosition;
            _direction = (_targetPosition - transform.position).normalized;
            // FromToRotation from forward aims the object's forward axis along the flight
            // direction.
            transform.rotation = Quaternion.FromToRotation(Vector3.forward, _direction);
            
            _effectSerial = EffectManager.Instance.Attach(gameObject, _effectPath);
            EffectManager.Instance.TryApplyTeamColor(_effectSerial, _owner ? _owner.gameObject : null); 
        }

        private void Update()
        {
            if (!_isActive)
                return;
            
            _time += Time.deltaTime;

            // The per-frame step is speed scaled by deltaTime, limited to the remaining distance.
            var p = transform.position;
            var c = Mathf.Min(_speed * Time.deltaTime, Vector3.Distance(p, _targetPosition));
            // With speed 30 and dt 0.02 this moves 0.6 units, or only the remaining distance, so
            // the object stops on the point instead of passing it.
            transform.position = p + _direction * c;
            // Tests the position from before this frame's move against a squared distance of 2,
            // about 1.41 units, so OnDone can fire a frame after the object reaches that range.
            if ((p - _targetPosition).sqrMagnitude < 2f)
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
}

/*
 * Drives an effect on a child object of its owner for a fixed time without being a component, so
 * the caller must call Update with the frame delta. Follow starts a run. After the start time the
 * effect appears at the configured offset and turns toward the target or toward a given direction.
 * The run ends when the total time since Follow has passed, and OnFinish is raised.
 */
using Common.StaticData;
using Common.StaticData.Action;
using Effect;
using UnityEngine;
using Utility;

namespace Projectile
{
    public class OwnerFollowerWithBaseHitInfo
    {
        public delegate void OnStartFunc();
        public delegate void OnEffectAttachFunc();
        public delegate void OnFinishFunc();        
        
        private GameObject   _owner;
        private GameObject   _target;
        private Vector3      _worldDirection;
        private GameObject   _followObj;
        private float        _hitInterval;
        private int          _maxHitCount;
        private float        _startTime;
        private Vector3      _offset;
        private float        _totalProcessTime;
        private VAPathInfo   _effectPath;
        private float        _passedTime;
        private bool         _isActive;
        private int          _effectSerial;
        private bool         _isStarted;
        
        public OnStartFunc OnStart;
        public OnEffectAttachFunc OnEffectAttach;
        public OnFinishFunc OnFinish;
        public GameObject Target => _target;


        public OwnerFollowerWithBaseHitInfo(GameObject owner, float hitInterval, int maxHitCount, float startTime,
            OffsetInfo offsetInfo, float totalProcessTime, VAPathInfo effectPath)
        {
            _owner = owner;
            _hitInterval = hitInterval;
            _maxHitCount = maxHitCount;
            _startTime = startTime;
            _offset = new Vector3(offsetInfo.X, offsetInfo.Y, offsetInfo.Z);
            _totalProcessTime = totalProcessTime;
            _effectPath = effectPath;

            // The child object carries the effect and its rotation, so it moves with the owner
            // while the owner's own transform is left alone.
            _followObj = new GameObject("follow");
            _followObj.transform.parent = _owner.transform;
            _followObj.transform.localPosition = Vector3.zero;
            _followObj.transform.localRotation = Quaternion.identity;
        }

        public void Follow(Vector3 worldDirection, bool isStrong)
        {
            // Only detaches while a run is active; after OnFinish the serial stays non-zero but is
            // already detached, and the reset below clears it.
            if (_isActive && _effectSerial != 0)
                EffectManager.Instance.Detach(_effectSerial);
            _worldDirection = worldDirection;
            _passedTime = 0;
            _isActive = true;
            _effectSerial = 0;
        }

        public void SetTarget(GameObject target)
        {
            _target = target;
        }

        public void Update(float dt)
        {
            if (!_isActive)
                return;

            _passedTime += dt;
            // Both the start delay and the total time count from the last Follow call; e.g. start
            // 0.5 and total 2 show the effect from 0.5 to 2 seconds.
            if (_passedTime < _startTime) return;

            if (!_isStarted)
            {
                _isStarted = true;
                // Raised once per run; _isStarted is cleared only when a run finishes.
                OnStart?.Invoke();
            }
            _followObj.transform.localPosition = _offset;
            
            if (_effectSerial == 0)
            {
                _effectSerial = EffectManager.Instance.Attach(_followObj, _effectPath);
                EffectManager.Instance.TryApplyTeamColor(_effectSerial, _owner);
                OnEffectAttach?.Invoke();
            }


            if (_target != null)
            {
                var direction = _target.transform.position - _followObj.transform.position;
                // Flattening the direction keeps the effect level, so it turns only around the
                // vertical axis.
                direction.y = 0;
                _followObj.transform.rotation = Quaternion.FromToRotation(Vector3.forward, direction);
            }
            else
            {
                // A zero direction keeps whatever rotation the object already had.
                if (_worldDirection != Vector3.zero)
                    _followObj.transform.rotation = Quaternion.FromToRotation(Vector3.forward, _worldDirection);
            }

            if (_passedTime >= _totalProcessTime)
            {
                _isActive = false;
                _isStarted = false;
                EffectManager.Instance.Detach(_effectSerial);
                OnFinish?.Invoke();
            }
        }
    }
}

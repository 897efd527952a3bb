/*
 * Flies one missile from its owner to a target point along a height curve. Go arms it, and the
 * caller's per-frame Update waits out StartTime. At launch it captures the owner's position, picks
 * a height entry by distance, loads that entry's curve prefab under a hidden carrier object and
 * attaches the flight effect to the carrier. The carrier is then moved by normalized flight time.
 * At the end it is cleaned up, the optional splash is shown, and the missile returns to idle.
 */
using Common.StaticData.Action;
using UnityEngine;

namespace Actions.Effect
{
    /// <summary>
    /// Missile lobbed from its owner to a position: after StartTime it flies for the ArriveTime of
    /// the first HeightInfo whose Distance reaches the launch distance (the last one otherwise),
    /// its height read from that entry's curve over normalized time. On arrival the splash effect
    /// is shown there and OnArrived is called.
    /// </summary>
    public class ParabolicMissile
    {
        public delegate void OnArrivedFunc(ParabolicMissile obj);

        /// <summary>
        /// Wait: idle, so Update does nothing. Ready: counting up to StartTime. Shoot: in flight.
        /// </summary>
        enum State
        {
            Wait,
            Ready,
            Shoot,
        }

        private readonly GameObject _owner;
        private readonly GameObject _moveObj;
        private readonly ParabolicMissileInfo _info;

        private Vector3 _startPosition;
        private Vector3 _targetPosition;
        private bool _isStrong;
        private float _timeCheck;
        private float _arriveTime;
        private GameObject _heightGraph;
        private AnimationCurve _heightCurve;
        private int _effectSerial;
        private State _currentState = State.Wait;

        public event OnArrivedFunc OnArrived;

        /// <summary>
        /// The carrier object is created inactive once and reused for every flight.
        /// </summary>
        public ParabolicMissile(GameObject owner, ParabolicMissileInfo info, int index)
        {
            _owner = owner;
            _info = info;

            _moveObj = new GameObject("parabolic");
            _moveObj.SetActive(false);
        }

        public void Go(Vector3 targetPosition, bool isStrong)
        {
            _targetPosition = targetPosition;
            _isStrong = isStrong;
            _timeCheck = 0.0f;
            _currentState = State.Ready;
        }

        public void Update(float dt, int frame)
        {
            if (_currentState == State.Wait)
                return;

            _timeCheck += dt;

            if (_currentState == State.Ready)
            {
                if (_timeCheck < _info.StartTime)
                    return;

                // The clock restarts at zero so flight time is measured from launch. The start is
                // where the owner is now, not where it was when Go was called.
                _currentState = State.Shoot;
                _timeCheck = 0.0f;
                _startPosition = _owner.transform.position;

                var heightInfo = GetHeightInfo(Vector3.Distance(_startPosition, _targetPosition));
                _arriveTime = heightInfo.ArriveTime;
                // The height curve comes from a component on the loaded prefab. The instance is
                // parented to the carrier and destroyed on arrival.
                _heightGraph = Object.Instantiate(BundleManager.Load<GameObject>(heightInfo.HeightGraphPrefabPath));
                _heightGraph.transform.parent = _moveObj.transform;
                _heightCurve = _heightGraph.GetComponent<Utility.AnimationCurve>().Curve;

                _moveObj.SetActive(true);
                _moveObj.transform.position = _startPosition;
                // The strong flag picks between the two effect paths; a path that is not set
                // passes null to Attach.
                _effectSerial = global::Effect.EffectManager.Instance.Attach(_moveObj, _isStrong ? _info.StrongEffectPath?.GetValue() : _info.EffectPath?.GetValue());
                global::Effect.EffectManager.Instance.TryApplyTeamColor(_effectSerial, _owner);
            }

            // rate is normalized flight time from 0 to 1, and an ArriveTime of 0 or less lands on
            // the first Shoot update. Example: ArriveTime 2 and 0.5 s into the flight give rate
            // 0.25, a quarter of the way along the ground line.
            float rate = _arriveTime > 0.0f ? Mathf.Clamp01(_timeCheck / _arriveTime) : 1.0f;
            var position = Vector3.Lerp(_startPosition, _targetPosition, rate);
            // Only x and z follow the straight line; y is replaced by the curve's value at rate,
            // so the start and target heights matter only through the curve.
            position.y = _heightCurve.Evaluate(rate);
            _moveObj.transform.position = position;

            if (rate < 1.0f)
                return;

            global::Effect.EffectManager.Instance.Detach(_effectSerial);
            _effectSerial = 0;
            Object.Destroy(_heightGraph);
            _moveObj.SetActive(false);

            // The splash is attached to the owner's transform at the target position, and its
            // serial is not kept, so nothing here detaches it.
            if (_info.SplashInfo != null)
            {
                global::Effect.EffectManager.Instance.Attach(_owner.transform, _targetPosition,
                    _isStrong ? _info.SplashInfo.StrongEffectPath?.GetValue() : _info.SplashInfo.EffectPath?.GetValue());
            }

            // The state is back to Wait before OnArrived runs, so a handler can call Go again for
            // a new flight.
            _currentState = State.Wait;

            if (OnArrived != null)
                OnArrived(this);
        }

        /// <summary>
        /// Returns the first entry whose Distance is at least the launch distance, so entries must
        /// be in rising Distance. Example: Distances 5, 10 and 15 with a launch of 7 pick the 10
        /// entry; a launch of 20 falls back to the 15 entry.
        /// </summary>
        private ParabolicMissileInfo.HeightInfo GetHeightInfo(float distance)
        {
            for (int i = 0; i < _info.HeightInfos.Count; i++)
            {
                if (distance <= _info.HeightInfos[i].Distance)
                    return _info.HeightInfos[i];
            }

            return _info.HeightInfos[_info.HeightInfos.Count - 1];
        }
    }
}

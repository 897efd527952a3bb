/*
 * Drives one missile through a fixed sequence: it waits, attaches its flight effect at the owner's
 * offset after StartTime, turns toward the target after ActivateTime, then flies with stepwise
 * acceleration until it arrives. On arrival it detaches the flight effect and starts one
 * HoldWorldPosition per splash entry at the arrival point. Go picks either a fixed world point,
 * where arrival is a distance test, or a moving transform, where arrival is a frame number. Update
 * runs the stage handlers in a fixed order each frame, so one call can pass through several
 * stages. The missile finishes, and OnFinished fires, once every holder has reported back through
 * OnFinishHold.
 */
using System.Collections.Generic;
using Actions.Effect;
using UnityEngine;
using Common.StaticData.Action;
using Effect;
using Utility;
using Common.Types;
using Common.StaticData;

namespace Actions.Effect
{
    public class MoveTargetPositionWithMissileInfo
    {
        public delegate void OnFinishedFunc(MoveTargetPositionWithMissileInfo obj);
        public delegate void OnEffectAttachFunc();
        public delegate void OnMissileActivateFunc(int index);

        /// <summary>
        /// Wait is idle, Ready counts up to StartTime, Activate counts up to ActivateTime, Shoot
        /// moves the mover, and Hold runs the splash holders.
        /// </summary>
        enum State
        {
            Wait,
            Ready,
            Activate,
            Shoot,
            Hold,
        }

        GameObject _owner = null;
        Actor _ownerActor = null;
        GameObject _moveObj = null;
        Vector3 _dir = Vector3.zero;
        Vector3 _targetPosition = Vector3.zero;
        Transform _targetTransform = null;
        /// <summary>
        /// Read only when a transform is tracked: arrival is then decided by frame number, not by
        /// distance.
        /// </summary>
        int _endFrame = 0;
        Vector3 _arrivePosition = Vector3.zero;
        /// <summary>
        /// Each step is computed from this stored position rather than read back from the
        /// transform.
        /// </summary>
        Vector3 _prevPosition = Vector3.zero;
        MissileInfo _info = null;
        bool _isStrong = false;
        float _speed = 0.0f;
        float _timeCheck = 0.0f;
        int _currentSpeedIndex = 0;
        int _index = 0;

        public OnFinishedFunc OnFinished = null;
        public OnFinishedFunc OnArrived = null;
        public OnEffectAttachFunc OnEffectAttach = null;
        public OnMissileActivateFunc OnMissileActivate = null;

        public int Index
        {
            get { return _index; }
        }

        public bool Active
        {
            get { return _currentState != State.Wait; }
        }

        public Vector3 ArrivePoisition
        {
            get { return _arrivePosition; }
        }

        // 이펙트
        int _effectSerial = 0;

        // 홀더 관련
        List<HoldWorldPosition> _holders = null;
        /// <summary>
        /// Counts OnFinishHold calls for the current flight and is reset by each Go.
        /// </summary>
        int _finishHolderCount = 0;

        // 상태
        State _currentState = State.Wait;

        /// <summary>
        /// The mover is a hidden child of the owner at its origin and stays hidden until
        /// ProcessReady. One holder per splash entry is built here and reused by every later
        /// flight.
        /// </summary>
        public MoveTargetPositionWithMissileInfo(GameObject owner, MissileInfo info, int index)
        {
            _moveObj = new GameObject("mover");
            _moveObj.transform.parent = owner.transform;
            _moveObj.transform.localPosition = Vector3.zero;
            _moveObj.transform.localRotation = Quaternion.identity;

            _owner = owner;
            _ownerActor = owner.GetComponent<Actor>();
            _info = info;
            _index = index;

            _currentState = State.Wait;

            _holders = new List<HoldWorldPosition>();
            for (int i = 0; i < info.SplashInfos.Count; ++i)
            {
                var holder = new HoldWorldPosition(owner);
                holder.OnFinish = OnFinishHold;
                _holders.Add(holder);
            }

            _moveObj.SetActive(false);
        }

        /// <summary>
        /// Clearing _targetTransform makes ProcessShoot use the point-crossing arrival test.
        /// Calling this during a flight restarts it from Ready.
        /// </summary>
        public void Go(Vector3 targetPosition, bool isStrong = false)
        {
            _targetTransform = null;
            _targetPosition = targetPosition;
            _isStrong = isStrong;
            _currentState = State.Ready;

            _speed = 0.0f;
            _timeCheck = 0.0f;
            _currentSpeedIndex = 0;
            _finishHolderCount = 0;

            _moveObj.SetActive(false);
        }

        /// <summary>
        /// The direction is re-aimed at the transform every Shoot frame. Arrival happens once the
        /// frame passed to Update reaches endFrame, wherever the mover is.
        /// </summary>
        public void Go(Transform targetTransform, int endFrame, bool isStrong = false)
        {
            _targetTransform = targetTransform;
            _endFrame = endFrame;
            _isStrong = isStrong;
            _currentState = State.Ready;

            _speed = 0.0f;
            _timeCheck = 0.0f;
            _currentSpeedIndex = 0;
            _finishHolderCount = 0;

            _moveObj.SetActive(false);
        }

        /// <summary>
        /// Each handler checks the current state, so a transition can carry into the next stage in
        /// the same call. For example, with ActivateTime 0, ProcessReady sets Activate with
        /// _timeCheck at 0, ProcessActivate switches to Shoot, and ProcessShoot takes a first step
        /// with this dt.
        /// </summary>
        public void Update(float dt, int frame)
        {
            if (_currentState == State.Wait)
                return;

            // Holds the time spent in the current stage; it is reset on the Ready→Activate and
            // Activate→Shoot transitions.
            _timeCheck += dt;

            ProcessReady(dt);
            ProcessActivate(dt);
            ProcessShoot(dt, frame);
            ProcessHold(dt);
        }

        /// <summary>
        /// Every holder calls this when it ends. With three splash entries, the third call sets
        /// Wait and fires OnFinished.
        /// </summary>
        public void OnFinishHold()
        {
            if (++_finishHolderCount >= _holders.Count)
            {
                _currentState = State.Wait;

                if (OnFinished != null)
                    OnFinished(this);
            }
        }

        void ProcessReady(float dt)
        {
            if (_currentState != State.Ready)
                return;

            if (_timeCheck >= _info.StartTime)
            {
                _currentState = State.Activate;
                _timeCheck = 0.0f;
                _currentSpeedIndex = 0;

                // The strong flag picks the path; the null-conditional passes null when the info
                // has no path.
                _effectSerial = EffectManager.Instance.Attach(_moveObj, _isStrong ? _info.StrongEffectPath?.GetValue() : _info.EffectPath?.GetValue());
                EffectManager.Instance.TryApplyTeamColor(_effectSerial, _ownerActor?.gameObject);

                if (OnEffectAttach != null)
                    OnEffectAttach();

                _moveObj.SetActive(true);
                // The mover is reset to the owner's origin, then moved by the launch offset: the
                // actor's GetOffset if there is one, otherwise the raw offset.
                _moveObj.transform.localPosition = Vector3.zero;
                if(_ownerActor != null)
                    _moveObj.transform.position += _ownerActor.GetOffset(_info.Offset);
                else
                    _moveObj.transform.position += new Vector3(_info.Offset.X, _info.Offset.Y, _info.Offset.Z);
                _prevPosition = _moveObj.transform.position;

                Vector3 _target = _targetTransform != null ? _targetTransform.position : _targetPosition;
                _dir = (_target - _moveObj.transform.position);
                // The initial direction is flattened onto the ground plane before it is
                // normalized.
                _dir.y = 0;
                _dir = _dir.normalized;

                // Until Activate, the model faces local forward for the Black team and local back
                // for any other team.
                _moveObj.transform.localRotation = Quaternion.LookRotation(_ownerActor.Team == TeamType.Black ? Vector3.forward : Vector3.back);
            }
        }

        void ProcessActivate(float dt)
        {
            if (_currentState != State.Activate)
                return;

            if (_timeCheck >= _info.ActivateTime)
            {
                _currentState = State.Shoot;
                _timeCheck = 0.0f;
                // The model now faces the flight direction; this is a local rotation, so it is
                // relative to the owner.
                _moveObj.transform.localRotation = Quaternion.FromToRotation(Vector3.forward, _dir);


                if (OnMissileActivate != null)
                    OnMissileActivate(_index);
            }
        }

        void ProcessShoot(float dt, int frame)
        {
            if (_currentState != State.Shoot)
                return;

            // At most one entry is applied per frame, and each one adds to the speed. With entries
            // (0s, +5) and (0.5s, +10), the speed is 5 from the first Shoot frame and 15 once 0.5s
            // has passed.
            if (_info.MoveParams.Count > _currentSpeedIndex)
            {
                if (_timeCheck >= _info.MoveParams[_currentSpeedIndex].StartTime)
                {
                    _speed += _info.MoveParams[_currentSpeedIndex].MoveSpeed;
                    ++_currentSpeedIndex;
                }
            }

            // When tracking a transform, the direction is recomputed every frame and keeps its
            // vertical component.
            if (_targetTransform != null)
                _dir = (_targetTransform.position - _moveObj.transform.position).normalized;

            float moveDist = _speed * dt;
            Vector3 movedPosition = _prevPosition + _dir * moveDist;
            bool isArrived = false;

            if (_targetTransform != null)
                isArrived = (_endFrame <= frame);
            else
                isArrived = Vector3.Dot(_targetPosition - movedPosition, _dir) < 0.0f || _targetPosition == movedPosition;

            if (isArrived)
            {
                // This is the stepped position, which can lie beyond the target.
                _arrivePosition = movedPosition;

                if (OnArrived != null)
                    OnArrived(this);

                EffectManager.Instance.Detach(_effectSerial);

                _currentState = State.Hold;

                for (int i = 0; i < _info.SplashInfos.Count; ++i)
                {
                    var splashInfo = _info.SplashInfos[i];
                    // Each splash is placed at the arrival point plus the same launch offset used
                    // in ProcessReady.
                    Vector3 splashOffset = movedPosition;

                    if(_ownerActor != null)
                        splashOffset += _ownerActor.GetOffset(_info.Offset);
                    else
                        splashOffset += new Vector3(_info.Offset.X, _info.Offset.Y, _info.Offset.Z);

                    _holders[i].Hold(splashOffset, 
                        splashInfo.StartTime, splashInfo.TotalProcessTime, _isStrong ? splashInfo.StrongEffectPath?.GetValue() : splashInfo.EffectPath?.GetValue());
                }

                // Returning here leaves the mover at its last drawn position instead of the
                // overshoot point.
                return;

            }

            _moveObj.transform.position = movedPosition;
            _prevPosition = movedPosition;
        }

        void ProcessHold(float dt)
        {
            if (_currentState != State.Hold)
                return;

            // With no splash entries, no holder will ever call OnFinishHold, so the flight
            // finishes here, one Update after arrival.
            if (_holders.Count == 0)
            {

                _currentState = State.Wait;

                if (OnFinished != null)
                    OnFinished(this);

                return;
            }

            foreach (var holder in _holders)
                holder.Update(dt);
        }
    }
}

/*
 * Shows an effect that rides along with its owner for one timed run started by Follow. Update
 * fires OnRotateModel when elapsed time crosses StartTime minus rotateTime, then waits for
 * StartTime, fires OnStart once and places the follow object at the owner's offset. An optional
 * MoveParamApplier pushes it along the world direction, the effect is attached once, and it is
 * aimed at the target or along the direction. The run ends at TotalProcessTime through EndProcess,
 * which detaches the effect and fires OnFinish.
 */
using Effect;
using Common.StaticData.Action;
using Utility;
using Common.StaticData;

namespace Actions.Effect
{
    using UnityEngine;

    public class OwnerFollowerWithBaseHitInfo
    {
        public delegate void OnRotateModelFunc();
        public delegate void OnStartFunc();
        public delegate void OnEffectAttachFunc();
        public delegate void OnFinishFunc();

        GameObject _owner = null;
        Actor _ownerActor = null;
        GameObject _target = null;
        Vector3 _worldDirection = Vector3.zero;
        GameObject _followObj = null;
        MoveParamApplier _moveParamApplier = null;
        BaseHitInfo _info = null;
        float _rotateTime = 0.0f;
        float _passedTime = 0.0f;
        bool _isActive = false;
        int _effectSerial = 0;
        bool _isStrong = false;
        bool _showEffect = true;
        bool _isStarted = false;

        public OnStartFunc OnStart = null;
        public OnRotateModelFunc OnRotateModel = null;
        public OnEffectAttachFunc OnEffectAttach = null;
        public OnFinishFunc OnFinish = null;

        public bool IsActive
        {
            get { return _isActive; }
        }

        public GameObject Target
        {
            get { return _target; }
        }
        /// <summary>
        /// The follow object is a child of the owner at its origin. With the default rotateTime of
        /// 0, OnRotateModel fires on the same frame the run starts.
        /// </summary>
        public OwnerFollowerWithBaseHitInfo(GameObject owner, BaseHitInfo info, float rotateTime = 0.0f, MoveParamApplier moveParamApplier = null)
        {
            _owner = owner;
            _ownerActor = owner.GetComponent<Actor>();
            _rotateTime = rotateTime;
            _info = info;
            _moveParamApplier = moveParamApplier;

            _followObj = new GameObject("follow");
            _followObj.transform.parent = _owner.transform;
            _followObj.transform.localPosition = Vector3.zero;
            _followObj.transform.localRotation = Quaternion.identity;
        }

        /// <summary>
        /// An active run is ended first, which detaches its effect and fires OnFinish before the
        /// new run begins.
        /// </summary>
        public void Follow(Vector3 worldDirection, bool isStrong, bool showEffect = true)
        {
            if (_isActive)
            {
                EndProcess();
            }

            _worldDirection = worldDirection;
            _isStrong = isStrong;
            _showEffect = showEffect;
            _passedTime = 0.0f;
            _isActive = true;
            _effectSerial = 0;

            if (_moveParamApplier != null)
            {
                _moveParamApplier.Activate();
            }
        }

        public void SetTarget(GameObject target)
        {
            _target = target;
        }

        public void Update(float dt)
        {
            if (!_isActive)
                return;

            float prevTime = _passedTime;
            _passedTime += dt;

            // This fires only on the frame that crosses the threshold. For example, StartTime 1
            // and rotateTime 0.3 fire it on the frame reaching 0.7.
            if (prevTime < (_info.StartTime - _rotateTime) && (_info.StartTime - _rotateTime) <= _passedTime)
            {
                if (OnRotateModel != null)
                    OnRotateModel();
            }

            if (_passedTime < _info.StartTime)
                return;

            if (!_isStarted)
            {
                _isStarted = true;

                if (OnStart != null)
                    OnStart();
            }

            // The position is reset to the offset each frame, so the moved distance is added on
            // top of the offset instead of piling up across frames.
            if (_ownerActor != null)
                _followObj.transform.localPosition = _ownerActor.GetOffset(_info.Offset);
            else
                _followObj.transform.localPosition = new Vector3(_info.Offset.X, _info.Offset.Y, _info.Offset.Z);

            if (_moveParamApplier != null)
            {
                _moveParamApplier.Update(dt);

                Vector3 targetMoveDist = _moveParamApplier.GetMovedDistance() * _worldDirection;
                _followObj.transform.position += targetMoveDist;
            }

            // The effect is attached on the first started frame; with showEffect false it is never
            // attached.
            if (_effectSerial == 0 && _showEffect)
            {
                _effectSerial = EffectManager.Instance.Attach(_followObj, _isStrong ? _info.StrongEffectPath?.GetValue() : _info.EffectPath?.GetValue());
                EffectManager.Instance.TryApplyTeamColor(_effectSerial, _ownerActor?.gameObject);
                if (OnEffectAttach != null)
                    OnEffectAttach();
            }

            // A target takes precedence and is aimed at on the flat plane; a zero direction leaves
            // the rotation unchanged.
            if (_target != null)
            {
                var worldDir = _target.transform.position - _followObj.transform.position;
                worldDir.y = 0;
                _followObj.transform.rotation = Quaternion.FromToRotation(Vector3.forward, worldDir);
            }
            else if(_worldDirection != Vector3.zero)
            {
                _followObj.transform.rotation = Quaternion.LookRotation(_worldDirection);
            }

            // TotalProcessTime is measured from Follow, not from StartTime.
            if (_passedTime >= _info.TotalProcessTime)
            {
                EndProcess();
            }
        }

        void EndProcess()
        {
            _isActive = false;
            _isStarted = false;

            EffectManager.Instance.Detach(_effectSerial);

            if (OnFinish != null)
                OnFinish();
        }
    }
}

/*
 * Shows one effect at a fixed world position for a timed window. Hold arms it and resets the
 * clock. Each Update adds the frame time and attaches the effect to the owner's transform once
 * StartTime is reached. At TotalProcessTime it detaches the effect and calls OnFinish, and the
 * same instance can be armed again with Hold.
 */
using Common.StaticData;
using UnityEngine;

namespace Actions.Effect
{
    /// <summary>
    /// Effect held at a world position: attached once StartTime has passed, detached at
    /// TotalProcessTime, when OnFinish is called.
    /// </summary>
    public class HoldWorldPosition
    {
        public delegate void OnFinishFunc();

        private readonly GameObject _owner;
        private Vector3 _position;
        private float _startTime;
        private float _totalProcessTime;
        private VAPathInfo _effectPath;
        private float _passedTime;
        private bool _isActive;
        /// <summary>
        /// 0 means no effect is attached yet; the Attach step tests it, so each Hold attaches the
        /// effect only once.
        /// </summary>
        private int _effectSerial;

        public OnFinishFunc OnFinish = null;

        public HoldWorldPosition(GameObject owner)
        {
            _owner = owner;
        }

        public void Hold(Vector3 position, float startTime, float totalProcessTime, VAPathInfo effectPath)
        {
            _position = position;
            _startTime = startTime;
            _totalProcessTime = totalProcessTime;
            _effectPath = effectPath;
            _passedTime = 0.0f;
            _effectSerial = 0;
            _isActive = true;
        }

        public void Update(float dt)
        {
            if (!_isActive)
                return;

            _passedTime += dt;

            if (_effectSerial == 0 && _passedTime >= _startTime)
            {
                _effectSerial = global::Effect.EffectManager.Instance.Attach(_owner.transform, _position, _effectPath);
            }

            // Example: start 0.5, total 2.0 and frames of 0.3 s. The effect attaches on the second
            // update (0.6) and ends on the seventh (2.1).
            if (_passedTime >= _totalProcessTime)
            {
                // Cleared before OnFinish runs, so a handler that calls Hold again is not
                // cancelled by this call.
                _isActive = false;

                global::Effect.EffectManager.Instance.Detach(_effectSerial);
                _effectSerial = 0;

                if (OnFinish != null)
                    OnFinish();
            }
        }
    }
}

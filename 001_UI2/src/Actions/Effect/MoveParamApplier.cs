using System.Collections.Generic;
using Common.StaticData.Action;

namespace Actions.Effect
{
    /// <summary>
    /// Distance covered under a list of move params since Activate: as with the missiles, each
    /// param adds its MoveSpeed once its StartTime has passed, one param per update.
    /// </summary>
    public class MoveParamApplier
    {
        private readonly List<MoveParamInfo> _moveParams;
        private float _time;
        private float _speed;
        private float _movedDistance;
        private int _currentSpeedIndex;

        public MoveParamApplier(List<MoveParamInfo> moveParams)
        {
            _moveParams = moveParams;
        }

        public void Activate()
        {
            _time = 0.0f;
            _speed = 0.0f;
            _movedDistance = 0.0f;
            _currentSpeedIndex = 0;
        }

        public void Update(float dt)
        {
            _time += dt;

            if (_moveParams.Count > _currentSpeedIndex && _time >= _moveParams[_currentSpeedIndex].StartTime)
            {
                _speed += _moveParams[_currentSpeedIndex].MoveSpeed;
                ++_currentSpeedIndex;
            }

            _movedDistance += _speed * dt;
        }

        public float GetMovedDistance()
        {
            return _movedDistance;
        }
    }
}

using UnityEngine;

namespace Controllers
{
    /// <summary>
    /// Steadies the aim: once the drag direction has stayed within LockAngle degrees for LockTime
    /// seconds it locks, and the locked direction is shot even if the finger slips a little on
    /// release. Turning further than LockAngle from it unlocks.
    /// </summary>
    public class ShotCorrectionController
    {
        public const float LockAngle = 2f;
        public const float LockTime = 0.3f;

        private Vector3 _direction;
        private Vector3 _steadyDirection;
        private float _steadySince;
        private bool _hasDirection;

        public bool IsLocked { get; private set; }
        public Vector3 LockDirection { get; private set; }

        public void Clear()
        {
            _hasDirection = false;
            IsLocked = false;
        }

        public void Set(float time, Vector3 direction)
        {
            _direction = direction;

            if (IsLocked && Vector3.Angle(LockDirection, direction) <= LockAngle)
                return;

            IsLocked = false;

            if (!_hasDirection || Vector3.Angle(_steadyDirection, direction) > LockAngle)
            {
                _hasDirection = true;
                _steadyDirection = direction;
                _steadySince = time;
                return;
            }

            if (time - _steadySince >= LockTime)
            {
                IsLocked = true;
                LockDirection = _steadyDirection;
            }
        }

        public Vector3 Get()
        {
            return IsLocked ? LockDirection : _direction;
        }
    }
}

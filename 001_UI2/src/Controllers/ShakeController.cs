using System.Collections.Generic;
using Common.StaticData;
using Common.StaticInfo;
using Shake;
using UnityEngine;

namespace Controllers
{
    /// <summary>
    /// Shakes a target transform around its rest offsets. A shake started by id plays once and
    /// fades out, and an id with no ShakeInfo shakes nothing; one started from a ShakeInfo holds until its holder releases it. SetFreezeSpeed
    /// slows every shake, as a hit freeze does.
    /// </summary>
    public class ShakeController : MonoBehaviour
    {
        public const float Roughness = 40f;
        public const float FadeOutTime = 0.3f;

        public bool ShakePosition { get; set; }
        public bool ShakeRotation { get; set; }

        private readonly List<ShakeInstance> _shakes = new List<ShakeInstance>();
        private Transform _target;
        private Vector3 _positionOffset;
        private Vector3 _rotationOffset;
        private float _freezeSpeed = 1f;

        public void SetTarget(Transform target, Vector3 positionOffset, Vector3 rotationOffset)
        {
            _target = target;
            _positionOffset = positionOffset;
            _rotationOffset = rotationOffset;
        }

        public ShakeHolder StartShake(string shakeId)
        {
            if (string.IsNullOrEmpty(shakeId) || !StaticInfoManager.Instance.ShakeInfos.Exist(shakeId))
                return null;

            var info = StaticInfoManager.Instance.ShakeInfos[shakeId];
            return Add(new ShakeInstance(info.Scale, Roughness, false, FadeOutTime));
        }

        public ShakeHolder StartShake(ShakeInfo shakeInfo)
        {
            if (shakeInfo == null)
                return null;

            return Add(new ShakeInstance(shakeInfo.Scale, Roughness, true, FadeOutTime));
        }

        public void SetFreezeSpeed(float speed)
        {
            _freezeSpeed = speed;
        }

        private ShakeHolder Add(ShakeInstance shake)
        {
            _shakes.Add(shake);
            return new ShakeHolder(shake, FadeOutTime);
        }

        private void LateUpdate()
        {
            if (_shakes.Count == 0)
                return;

            // A shake gives zero on the update that ends it, so the target is back at rest once the
            // last one is removed.
            Vector3 offset = Vector3.zero;
            for (int i = 0; i < _shakes.Count; ++i)
                offset += _shakes[i].UpdateShake(Time.deltaTime * _freezeSpeed);

            _shakes.RemoveAll(s => s.CurrentState == ShakeState.Inactive);

            if (_target == null)
                return;

            if (ShakePosition)
                _target.localPosition = _positionOffset + offset;

            if (ShakeRotation)
                _target.localRotation = Quaternion.Euler(_rotationOffset + offset);
        }
    }
}

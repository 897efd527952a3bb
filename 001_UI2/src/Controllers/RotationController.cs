/*
 * Rotates transforms instantly or over time, composing a tilt that depends on the actor's position
 * in front of every requested rotation. Each rotate call first cancels any running rotation
 * through OnRotateEnd. It then either sets the rotation directly or starts a coroutine that slerps
 * toward the target, linearly or along a curve. The nested PrerotateController works out the tilt
 * from the actor's z position once InitPrecontroller has supplied the range.
 */
using System.Collections;
using UnityEngine;
using DynamicInfo;

namespace Controllers
{
    public class RotationController
    {
        private ActorBase _actor;
        private YieldInstruction _rotatingCoroutine;
        private Transform _rotateTarget;
        private PrerotateController precontroller;

        public RotationController(ActorBase actor)
        {
            _actor = actor;
            precontroller = new PrerotateController();
        }

        /// <summary>
        /// True while a timed rotation coroutine is held; an instant Rotate never sets it.
        /// </summary>
        public bool IsRotating
        {
            get
            {
                return _rotatingCoroutine != null;
            }
        }

        public void InitPrecontroller(float top, float bottom, float rotateMinValue, float rotateMaxVallue)
        {
            precontroller.Init(_actor, top, bottom, rotateMinValue, rotateMaxVallue);
        }

        public void Rotate(Quaternion rotation, Transform target)
        {
            if (target == null)
            {
                return;
            }

            // Cancels any timed rotation first, so it cannot overwrite this instant result on the
            // next frame.
            OnRotateEnd();
            target.transform.rotation = precontroller.GetPreQuaternion() * rotation;
        }

        public void RotateInSeconds(Quaternion endRotation, float rotateTime, Transform target)
        {
            if (target == null)
            {
                return;
            }

            OnRotateEnd();

            endRotation = precontroller.GetPreQuaternion() * endRotation;
            _rotateTarget = target;

            _rotatingCoroutine = CoroutineManager.StartCoroutine(RotateRoutine(target.transform.rotation, endRotation, rotateTime));
        }

        public void RotateByCurve(Transform target, Quaternion endRotation, AnimationCurve rotationCurve, float rotateTime)
        {
            if (target == null)
            {
                return;
            }

            OnRotateEnd();
            endRotation = precontroller.GetPreQuaternion() * endRotation;

            _rotateTarget = target;
            _rotatingCoroutine = CoroutineManager.StartCoroutine(RotateRoutine(target.transform.rotation, endRotation, rotationCurve, rotateTime));
        }

        public void Stop()
        {
            OnRotateEnd();
        }

        private IEnumerator RotateRoutine(Quaternion startRotation, Quaternion endRotation, float rotateTime)
        {
            float elapsedTime = 0;
            // Time advances before sampling, so the first frame is already past the start. Slerp
            // clamps the overshoot on the last frame, and the final assignment snaps exactly to
            // endRotation.
            while (elapsedTime <= rotateTime)
            {
                elapsedTime += Time.deltaTime;

                _rotateTarget.transform.rotation = Quaternion.Slerp(startRotation, endRotation, elapsedTime / rotateTime);

                yield return null;
            }

            _rotateTarget.transform.rotation = endRotation;

            OnRotateEnd();
        }

        private IEnumerator RotateRoutine(Quaternion startRotation, Quaternion endRotation, AnimationCurve rotationCurve, float rotateTime)
        {
            // A curve with fewer than two keys ends the rotation without moving the target.
            if (rotationCurve.length < 2)
            {
                OnRotateEnd();
                yield break;
            }

            float elapsedTime = 0;
            while (elapsedTime <= rotateTime)
            {
                elapsedTime += Time.deltaTime;

                // The curve is read on normalised time, from 0 at the start to 1 at rotateTime.
                float currentProcessRatio = rotationCurve.Evaluate(elapsedTime / rotateTime);

                _rotateTarget.transform.rotation = Quaternion.Slerp(startRotation, endRotation, currentProcessRatio);

                yield return null;
            }

            // The final pose uses the curve's value at 1, so a curve that ends below 1 stops short
            // of endRotation.
            _rotateTarget.transform.rotation = Quaternion.Slerp(startRotation, endRotation, rotationCurve.Evaluate(1));

            OnRotateEnd();
        }

        private void OnRotateEnd()
        {
            CoroutineManager.StopCoroutine(_rotatingCoroutine);
            _rotatingCoroutine = null;
            _rotateTarget = null;
        }

        /// <summary>
        /// Supplies a tilt about the X axis that varies linearly with the actor's z position
        /// between bottom and top.
        /// </summary>
        private class PrerotateController
        {
            ActorBase _actor;
            float _top;
            float _bottom;

            float _rotateMinValue;
            float _rotateMaxValue;

            public PrerotateController()
            {

            }

            public void Init(ActorBase actor, float top, float bottom, float rotateMinValue, float rotateMaxValue)
            {
                _actor = actor;
                _top = top;
                _bottom = bottom;

                _rotateMinValue = rotateMinValue;
                _rotateMaxValue = rotateMaxValue;
            }

            public Quaternion GetPreQuaternion()
            {
                // Before Init there is no actor, so no tilt is added.
                if (_actor == null)
                {
                    return Quaternion.identity;
                }

                // The ratio is not clamped, so a z outside bottom..top extrapolates, and top must
                // differ from bottom. Example: bottom 0, top 10, min 5, max 15 and z 5 give a
                // ratio of 0.5 and a tilt of 10 degrees.
                var ratio = (_actor.transform.position.z - _bottom) / (_top - _bottom);
                float rotateValue = (_rotateMaxValue - _rotateMinValue) * ratio + _rotateMinValue;

                // When MyInfo reports White as our team, the tilt is mirrored, so the example
                // becomes -10 degrees.
                if (Utility.SingletonMonoBehaviour<MyInfo>.Instance.IsOurTeam(Common.Types.TeamType.White))
                {
                    rotateValue = -rotateValue;
                }

                return Quaternion.Euler(rotateValue, 0, 0);
            }
        }
    }
}

/*
 * Base for the aiming arrows. It tracks an active flag mirrored onto the GameObject, a stored
 * position, and a timed rotation run through CoroutineManager. Subclasses override SetDistance,
 * GetSpeedRate and GetArrivedPosition, whose defaults do nothing or return zero.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using Effect;

namespace Arrows
{
    public class AbstractArrow : MonoBehaviour
    {
        #region Variable
        protected bool _active;
        #endregion

        #region Varriable: Rotating
        private Quaternion _beginRotation;
        private Quaternion _endRotation;
        private float _interpolTime;
        private float _interpolElapsed = 0.0f;
        private YieldInstruction _rotatingRoutine;
        #endregion
        /// <summary>
        /// Kept apart from transform.position so subclasses can measure from the placed point;
        /// SetPosition writes both.
        /// </summary>
        protected Vector3 position;

        public virtual bool Active
        {
            get
            {
                return _active;
            }
            set
            {
                _active = value;
                gameObject.SetActive(_active);
            }
        }

        public virtual void SetDistance(float dist, float min, float max) { }

        public virtual void SetPosition(Vector3 position)
        {
            this.position = position;
            transform.position = position;            
        }

        public virtual void Rotate(Vector3 dir)
        {
            gameObject.transform.localRotation = Quaternion.LookRotation(dir, Vector3.up);
        }

        /// <summary>
        /// Stops any rotation still running and restarts from the current rotation. A timespan of
        /// zero or less snaps at once without a coroutine.
        /// </summary>
        public void RotateInSeconds(Vector3 dir, float timespan)
        {
            CoroutineManager.StopCoroutine(_rotatingRoutine);
            _rotatingRoutine = null;
            _interpolElapsed = 0.0f;

            _beginRotation = gameObject.transform.localRotation;
            _endRotation = Quaternion.LookRotation(dir, Vector3.up);
            _interpolTime = timespan;

            if (_interpolTime <= 0.0f)
            {
                gameObject.transform.localRotation = _endRotation;
            }
            else
            {
                _rotatingRoutine = CoroutineManager.StartCoroutine(RotateInSecondsRoutine());
            }
        }

        private IEnumerator RotateInSecondsRoutine()
        {
            // On the last frame elapsed/time can exceed 1; Quaternion.Lerp clamps t. The
            // assignment after the loop leaves the exact end rotation.
            while (_interpolElapsed <= _interpolTime)
            {
                _interpolElapsed += Time.deltaTime;

                Quaternion q = Quaternion.Lerp(_beginRotation, _endRotation, _interpolElapsed / _interpolTime);
                gameObject.transform.localRotation = q;
                yield return null;
            }

            gameObject.transform.localRotation = _endRotation;
        }

        public virtual float GetSpeedRate()
        {
            return 0.0f;
        }

        public virtual Vector3 GetArrivedPosition()
        {
            return Vector3.zero;
        }
    }
}

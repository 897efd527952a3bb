/*
 * Plays curve-driven scale animations on transforms, with one independent channel per ScaleType.
 * ScaleController creates a ScaleInfo for each type on first use and forwards calls to it, so a
 * Hit scale and a Skill scale can run at the same time. Each ScaleInfo owns one coroutine and
 * records the target's scale when an animation starts. It restores that scale when the animation
 * is cancelled or when ScaleRoutine finishes. SetFreezeSpeed changes how fast their timers
 * advance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DynamicInfo;

namespace Controllers
{
    public class ScaleController
    {
        public enum ScaleType
        {
            Hit,
            Skill
        }

        private Actor _actor;
        private Dictionary<ScaleType, ScaleInfo> _scale;

        public ScaleController(Actor actor)
        {
            _actor = actor;
            _scale = new Dictionary<ScaleType, ScaleInfo>();
        }

        public void Scale(AnimationCurve scaleCurve, Transform target, ScaleType type)
        {
            if (!_scale.ContainsKey(type))
            {
                _scale.Add(type, new ScaleInfo(_actor));
            }

            _scale[type].Scale(scaleCurve, target);
        }

        public void ScaleByCurveZeroToOne(AnimationCurve scaleCurve, Transform target, bool isReverse, float scale, ScaleType type)
        {
            if (!_scale.ContainsKey(type))
            {
                _scale.Add(type, new ScaleInfo(_actor));
            }

            _scale[type].ScaleByCurveZeroToOne(scaleCurve, target, isReverse, scale);
        }

        /// <summary>
        /// Reaches only channels that already exist; a ScaleInfo created later starts at speed 1.
        /// </summary>
        public void SetFreezeSpeed(float freezeSpeed)
        {
            foreach (KeyValuePair<ScaleType, ScaleInfo> kvp in _scale)
            {
                kvp.Value.SetFreezeSpeed(freezeSpeed);
            }
        }
        public class ScaleInfo
        {
            private Actor _actor;
            private YieldInstruction _scallingCoroutine;
            private AnimationCurve _scaleCurve;
            private Transform _scaleTarget;
            private Vector3 _startScale;
            /// <summary>
            /// Multiplier on frame time: 0 holds an animation in place, and 0.5 plays it at half
            /// speed.
            /// </summary>
            private float _freezeSpeed = 1.0f;

            public ScaleInfo(Actor actor)
            {
                _actor = actor;
            }

            public bool IsScaling
            {
                get
                {
                    return _scallingCoroutine != null;
                }
            }

            /// <summary>
            /// Value of the curve's first key, or 1 when the curve has no keys.
            /// </summary>
            public float GetStartScale()
            {
                if (_scaleCurve.length < 1)
                {
                    return 1.0f;
                }

                return _scaleCurve[0].value;
            }

            public void Scale(AnimationCurve scaleCurve, Transform target)
            {
                if (target == null)
                {
                    return;
                }

                // The previous target is restored first. If it is the same transform, the recorded
                // start scale is then its rest scale, not a mid-animation one.
                OnScaleEnd();
                _scaleTarget = target;
                _scaleCurve = scaleCurve;
                _startScale = target.transform.localScale;

                _scallingCoroutine = CoroutineManager.StartCoroutine(ScaleRoutine());
            }

            public void ScaleByCurveZeroToOne(AnimationCurve scaleCurve, Transform target, bool isReverse, float scale)
            {
                if (target == null)
                {
                    return;
                }

                OnScaleEnd();
                _scaleTarget = target;
                _scaleCurve = scaleCurve;
                _startScale = target.transform.localScale;

                _scallingCoroutine = CoroutineManager.StartCoroutine(SpecificScaleRoutine(_startScale * scale, isReverse));
            }

            public void Stop()
            {
                OnScaleEnd();
            }

            private IEnumerator ScaleRoutine()
            {
                if (_scaleCurve.keys.Length < 2)
                {
                    OnScaleEnd();
                    yield break;
                }

                // The last key's time is the duration; the curve is sampled at elapsed seconds,
                // not on normalised time.
                float endTime = _scaleCurve.keys[_scaleCurve.length - 1].time;
                float elapsedTime = 0;
                while (elapsedTime <= endTime)
                {
                    elapsedTime += Time.deltaTime * _freezeSpeed;

                    float currentScaleRatio = _scaleCurve.Evaluate(elapsedTime);
                    // The curve value multiplies the start scale on every axis; e.g. start (2,2,2)
                    // and value 1.5 give (3,3,3).
                    _scaleTarget.transform.localScale = new Vector3(_startScale.x * currentScaleRatio, _startScale.y * currentScaleRatio, _startScale.z * currentScaleRatio);

                    yield return null;
                }

                // Restores the start scale, so the last curve value is not kept.
                OnScaleEnd();
            }

            private IEnumerator SpecificScaleRoutine(Vector3 specificScale, bool isReverse)
            {
                if (_scaleCurve.keys.Length < 2)
                {
                    OnScaleEnd();
                    yield break;
                }

                float endTime = _scaleCurve.keys[_scaleCurve.length - 1].time;
                float elapsedTime = 0;
                // When this loop finishes, the last computed scale stays on the target; nothing
                // here restores it.
                while (elapsedTime <= endTime)
                {
                    elapsedTime += Time.deltaTime * _freezeSpeed;

                    // Reversed playback reads the curve from its last key back to time zero.
                    float key = isReverse ? endTime - elapsedTime : elapsedTime;
                    // Interpolates from the start scale toward start times scale: start (1,1,1),
                    // scale 2 and curve value 0.5 give (1.5,1.5,1.5).
                    Vector3 addScale = specificScale - _startScale;

                    addScale *= _scaleCurve.Evaluate(key);
                    _scaleTarget.transform.localScale = _startScale + addScale;

                    yield return null;
                }
            }

            private void OnScaleEnd()
            {
                // Cancels the running coroutine and puts the target back to the scale it had when
                // this animation began.
                CoroutineManager.StopCoroutine(_scallingCoroutine);
                _scallingCoroutine = null;

                if (_scaleTarget != null)
                {
                    _scaleTarget.transform.localScale = _startScale;
                    _scaleTarget = null;
                }

                _scaleCurve = null;
            }

            public void SetFreezeSpeed(float freezeSpeed)
            {
                _freezeSpeed = freezeSpeed;
            }
        }
    }
}

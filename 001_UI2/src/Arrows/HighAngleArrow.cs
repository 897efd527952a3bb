/*
 * Draws a lobbed aiming arc whose length follows the drag distance. SetDistance scales the
 * transform, and GetArrivedPosition turns that scale into a landing point kept on screen. A
 * landing effect is placed there, and five spline control points are fed to the SplineController.
 * Deactivating detaches the effect and removes the spline.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Common.StaticInfo;
using Common.Types;
using Effect;

namespace Arrows
{
    public class HighAngleArrow : AbstractArrow
    {
        #region Variable
        public GameObject Render;
        public float MidFactor = 0.45f;
        public float HeightFactor = 3.0f;
        public float UnderHeightFactor = -10.0f;
        public float XScale = 27.0f;
        public float MaxHeight = 70.0f;
        public float MaxScreenSize = 50.0f;
        public float DistanceFactor = 2.3f;
        public float MinArrowWidth = 4f;
        public float MaxArrowWidth = 4f;
        public GameObject ArrivedPositionObj;
        #endregion

        private int _targetPositionEffectSerial = 0;
        private SplineController _splineController;

        #region UnityEvent
        void Start()
        {
            _splineController = GetComponent<SplineController>();
        }
        #endregion

        #region Override Function
        public override bool Active
        {
            get
            {
                return _active;
            }
            set
            {
                _active = value;
                gameObject.SetActive(_active);

                if (_active == false)
                {
                    if (_targetPositionEffectSerial != 0)
                    {
                        EffectManager.Instance.Detach(_targetPositionEffectSerial);
                        _targetPositionEffectSerial = 0;
                    }

                    _splineController?.RemoveSpline(true);
                }
            }
        }

        public override void SetDistance(float dist, float min, float max)
        {
            Vector3 scale = new Vector3(XScale, Mathf.Sqrt(dist), 1);

            // Example with dist 40, min 5 and max 25: half is 20, so slingEffect = (20-5)/20 =
            // 0.75. Then y = z = 0.75*20/2.3, about 6.52, and x is XScale. The square-root y above
            // is replaced here.
            dist /= 2;
            float slingEffect = Mathf.Clamp((dist - min) / (max - min), 0.0f, 1.0f);
            scale.y = slingEffect * (max - min) / DistanceFactor;
            scale.z = scale.y;

            transform.localScale = scale;

            //타겟지점 이펙트 추가
            if (_targetPositionEffectSerial == 0)
            {
                // Attached only once while active; the serial is cleared on deactivate, so the
                // next activation attaches a fresh effect.
                _targetPositionEffectSerial = EffectManager.Instance.Attach(ArrivedPositionObj, StaticInfoManager.Instance.EffectInfo.CurvedArrowTargetEffectPath?.GetValue());
            }

            ArrivedPositionObj.transform.position = GetArrivedPosition();

            // 스플라인 포인터 변경 시 버텍스 버퍼 다시그림 요청해야함;
            if (_splineController == null)
            {
                // Fetched here as well because SetDistance can run before Start has cached the
                // component.
                _splineController = GetComponent<SplineController>();
            }

            List<Vector3> result = GetArrowControlPoints(MidFactor);
            _splineController.SetControlPoint(result);
            // With the default min and max both 4 the width is always 4. Example: dist 20 gives
            // 0.67, clamped to 4.
            _splineController.Width = Mathf.Clamp(dist / 30f, MinArrowWidth, MaxArrowWidth);
        }
        #endregion

        #region Arrow
        /// <summary>
        /// Builds five points: below the start, the start, a raised point MidFactor of the way
        /// along, the end, and below the end. The outer points sit UnderHeightFactor units below,
        /// and the raise is the span times HeightFactor, capped at MaxHeight.
        /// </summary>
        private List<Vector3> GetArrowControlPoints(float midFactor)
        {
            List<Vector3> result = new List<Vector3>();

            Vector3 startPoint = transform.position;
            Vector3 endPoint = GetArrivedPosition();

            Vector3 startPointOffset = UnderHeightFactor * Vector3.up;
            Vector3 endPointOffset = Vector3.up * Mathf.Min(MaxHeight, (endPoint - startPoint).magnitude * HeightFactor);

            result.Add(transform.position + startPointOffset);
            result.Add(transform.position);

            Vector3 middlePoint = Vector3.Lerp(startPoint, endPoint, midFactor) + endPointOffset;
            result.Add(AdjustToCenter(startPoint, middlePoint, endPoint));

            result.Add(endPoint);
            result.Add(endPoint + startPointOffset);

            return result;
        }

        public Vector3 AdjustToCenter(Vector3 startPoint, Vector3 midPoint, Vector3 endPoint)
        {
            float sqrtTargetLocDist = (startPoint - endPoint).sqrMagnitude;

            // The ratio is the squared span over MaxScreenSize squared. Example: a 25-unit span
            // gives 625/2500 = 0.25, and 50 or more gives 1. Vector3.Slerp clamps t, so long arcs
            // peak directly over the origin at the same height.
            float adr = sqrtTargetLocDist / (MaxScreenSize * MaxScreenSize);
            Vector3 centerPos = Vector3.zero;
            centerPos.y = midPoint.y;

            return Vector3.Slerp(midPoint, centerPos, adr);
        }

        public override Vector3 GetArrivedPosition()
        {
            // Projects forward from the stored position by the y scale set in SetDistance, then
            // clamps on screen: x to [0, 95%] of width and y to [19.49%, 95%] of height. The
            // projected depth is kept, so the point returns at the same camera distance.
            Vector3 frontPosition = position + transform.rotation * Vector3.forward * transform.localScale.y;

            Vector3 screenPoint = Camera.main.WorldToScreenPoint(frontPosition);

            float xMargin = 0.05f, yMargin = 0.1949f;

            screenPoint.x = Mathf.Clamp(screenPoint.x, 0f, Screen.width * (1 - xMargin));
            screenPoint.y = Mathf.Clamp(screenPoint.y, Screen.height * yMargin, Screen.height * (1 - xMargin));

            return Camera.main.ScreenToWorldPoint(screenPoint);
        }
        #endregion
    }
}

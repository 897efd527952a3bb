/*
 * Draws drag feedback in the world: a press marker at the drag start, an input marker at the
 * pointer and a stretched line between them. A caller creates it from a bundle and calls Show. It
 * then calls SetLine as the drag moves and SetCancelAreaScale to resize the press marker, and ends
 * with Hide. Alert shakes the whole object around the last start position for half a second,
 * tinting both markers red.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace Input
{
    public class DragRenderer : MonoBehaviour
    {
        private static readonly float LineLengthRatio = 1f;

        [SerializeField]
        private Image _pressPoint;
        [SerializeField]
        private Image _inputPoint;
        [SerializeField]
        private RectTransform _line;
        [SerializeField]
        private Animator _anim;
        [SerializeField]
        private GameObject _renderParent;

        private Vector3 _originPressPointScale;
        private float _pressPointScale = 0;
        private YieldInstruction _shakeRoutine = null;
        private Vector3 _originPos;

        public static DragRenderer Create()
        {
            return Instantiate(BundleManager.Load<GameObject>("ui2/in_game:DragRenderer")).GetComponent<DragRenderer>();
        }

        private void Awake()
        {
            _originPressPointScale = _pressPoint.transform.localScale;
        }

        /// <summary>
        /// The input marker and line are reset on every call, but the press-marker scale and the
        /// intro animation are applied only when the parent was inactive.
        /// </summary>
        public void Show(bool playAnimation)
        {
            _inputPoint.transform.localPosition = Vector3.zero;
            _line.sizeDelta = new Vector2(0, 0);

            if (_renderParent.activeInHierarchy)
            {
                return;
            }

            _renderParent.SetActive(true);

            _pressPoint.transform.localScale = _originPressPointScale;

            if (playAnimation)
            {
                _anim.enabled = true;
                _anim.Play("DragRender_Ani");
            }
        }

        public void Hide()
        {
            _renderParent.SetActive(false);
        }

        public void SetCancelAreaScale(float scale)
        {
            // The animator is turned off before the scale is written; only Show with playAnimation
            // turns it back on.
            _anim.enabled = false;

            _pressPointScale = scale;
            _pressPoint.transform.localScale = _originPressPointScale * scale;
        }

        public void SetLine(Vector3 startPosition, Vector3 endPosition)
        {
            if (!_pressPoint.gameObject.activeInHierarchy)
            {
                return;
            }

            // Both points are flattened to y = 1, and the start is stored as the rest position for
            // AlertRoutine.
            startPosition.y = 1.0f;
            endPosition.y = 1.0f;

            transform.position = startPosition;
            _originPos = transform.position;

            Vector3 direction = endPosition - startPosition;

            // A zero-length drag moves the object to the start but keeps the previous line and
            // input marker.
            if (direction.sqrMagnitude < float.Epsilon)
            {
                return;
            }

            float length = direction.magnitude;
            direction.Normalize();

            _inputPoint.transform.position = endPosition;

            _line.gameObject.SetActive(true);
            _line.transform.position = startPosition + direction * length / 2.0f;
            // The line is centred between the points, faced along the drag and tipped 90 degrees
            // about its x axis. Its height is 35 units per world unit, so a length of 2 gives 70.
            _line.transform.forward = direction;
            _line.transform.Rotate(new Vector3(90, 0, 0));
            _line.sizeDelta = new Vector2(110f, length * 35f);
        }

        public void Alert()
        {
            // Restarts the shake rather than running a second one alongside it.
            if(_shakeRoutine != null)
            {
                CoroutineManager.StopCoroutine(_shakeRoutine);
            }

            _shakeRoutine = CoroutineManager.StartCoroutine(AlertRoutine());
        }

        private void SetColor(Color color)
        {
            _pressPoint.color = color;
            _inputPoint.color = color;
        }

        public IEnumerator AlertRoutine()
        {
            SetColor(Color.red);
            float time = 0;
            while (time < 0.5f)
            {
                time += Time.deltaTime;
                // Each frame offsets from the rest position by a random point within a unit circle
                // on x and y, so the shake never drifts.
                Vector2 deltaPos = Random.insideUnitCircle;
                transform.position = _originPos + new Vector3(deltaPos.x, deltaPos.y, 0f);
                yield return null;
            }

            transform.position = _originPos;
            SetColor(Color.white);
            _shakeRoutine = null;
        }
    }
}

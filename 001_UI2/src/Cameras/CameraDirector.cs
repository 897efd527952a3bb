using System;
using System.Collections;
using Pool;
using UnityEngine;

namespace Cameras
{
    /// <summary>
    /// Moves the camera rig between its home view and close-ups. One move runs at a time; a new
    /// one starts from wherever the last left the rig. With ignoreTimeScale the move runs on real
    /// time, so it plays while the game is frozen. A zoom instead follows the shared curve of its
    /// id, 0 at home and 1 at the close-up, and stays where the curve ends: home for a curve ending
    /// at 0, until Return for one ending at 1.
    /// </summary>
    public class CameraDirector : MonoBehaviour
    {
        public float ZoomTime = 0.3f;
        public float ZoomDistance = 15f;

        private Vector3 _homePosition;
        private Coroutine _moving;

        private void Awake()
        {
            _homePosition = transform.position;
        }

        public Coroutine Zoom(Transform target, string zoomId, bool ignoreTimeScale = false)
        {
            var zoom = ScriptableObjectSharer.Instance.AnimationCurves.CameraZooms.Find(z => z.Id == zoomId);
            if (target == null || zoom == null)
                return null;

            Vector3 closeUp = target.position - transform.forward * ZoomDistance;
            float time = zoom.Curve.keys[zoom.Curve.length - 1].time;
            return Run(MoveRoutine(time, t => Vector3.Lerp(_homePosition, closeUp, zoom.Curve.Evaluate(t)), ignoreTimeScale));
        }

        public Coroutine MoveTo(float time, Vector3 position, bool ignoreTimeScale)
        {
            return Move(time, position, ignoreTimeScale);
        }

        public Coroutine Return(float time, bool ignoreTimeScale)
        {
            return Move(time, _homePosition, ignoreTimeScale);
        }

        public Coroutine ZoomOut()
        {
            return Return(ZoomTime, false);
        }

        public Coroutine ZoomIn(Action onComplete)
        {
            return StartCoroutine(ZoomInRoutine(onComplete));
        }

        private IEnumerator ZoomInRoutine(Action onComplete)
        {
            yield return Return(ZoomTime, false);

            onComplete?.Invoke();
        }

        private Coroutine Move(float time, Vector3 position, bool ignoreTimeScale)
        {
            Vector3 from = transform.position;
            return Run(MoveRoutine(time, t => Vector3.Lerp(from, position, t / time), ignoreTimeScale));
        }

        private Coroutine Run(IEnumerator routine)
        {
            if (_moving != null)
                StopCoroutine(_moving);

            _moving = StartCoroutine(routine);
            return _moving;
        }

        private IEnumerator MoveRoutine(float time, Func<float, Vector3> positionAt, bool ignoreTimeScale)
        {
            float elapsed = 0f;
            while (elapsed < time)
            {
                transform.position = positionAt(elapsed);
                yield return null;
                elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            }

            transform.position = positionAt(time);
            _moving = null;
        }
    }
}

using System;
using System.Collections;
using UnityEngine;

namespace Cameras
{
    /// <summary>
    /// Moves the camera rig between its home view and close-ups. One move runs at a time; a new
    /// one starts from wherever the last left the rig. With ignoreTimeScale the move runs on real
    /// time, so it plays while the game is frozen.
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
            if (target == null)
                return null;

            return Move(ZoomTime, target.position - transform.forward * ZoomDistance, ignoreTimeScale);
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
            if (_moving != null)
                StopCoroutine(_moving);

            _moving = StartCoroutine(MoveRoutine(transform.position, position, time, ignoreTimeScale));
            return _moving;
        }

        private IEnumerator MoveRoutine(Vector3 from, Vector3 to, float time, bool ignoreTimeScale)
        {
            float elapsed = 0f;
            while (elapsed < time)
            {
                transform.position = Vector3.Lerp(from, to, elapsed / time);
                yield return null;
                elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            }

            transform.position = to;
            _moving = null;
        }
    }
}

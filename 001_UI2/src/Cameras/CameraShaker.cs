/*
 * Shakes the active camera by shake id. On first use it adds a position-only ShakeController to
 * the camera that is active then and anchors it at that camera's local position and rotation.
 * Later calls reuse the same controller even if the active camera changes.
 */
using Controllers;
using Utility;

namespace Cameras
{
    public class CameraShaker : SingletonMonoBehaviour<CameraShaker>
    {
        private ShakeController _shakeController;

        /// <summary>
        /// An id with no ShakeInfo shakes nothing and returns null.
        /// </summary>
        public Shake.ShakeHolder StartShake(string shakeId)
        {
            if (_shakeController == null)
            {
                var camera = CameraManager.Instance.GetActiveCamera();
                _shakeController = camera.gameObject.AddComponent<ShakeController>();
                _shakeController.ShakePosition = true;
                _shakeController.ShakeRotation = false;
                _shakeController.SetTarget(camera.transform, camera.transform.localPosition, camera.transform.localRotation.eulerAngles);
            }

            return _shakeController.StartShake(shakeId);
        }
    }
}

using Common.Types;
using UnityEngine;
using Utility;

namespace Cameras
{
    /// <summary>
    /// Owns the arena camera. The director moves the rig that carries the camera, and the shaker
    /// moves the camera inside the rig, so a shake never undoes a zoom. White's view is the board
    /// turned half a turn, so each player sees their own side at the bottom.
    /// </summary>
    public class CameraManager : SingletonMonoBehaviour<CameraManager>
    {
        private Camera _camera;

        public CameraDirector Director { get; private set; }

        public override void Init()
        {
            _camera = Camera.main;
            if (_camera == null)
            {
                var cameraObject = new GameObject("Main Camera");
                cameraObject.tag = "MainCamera";
                cameraObject.transform.position = new Vector3(0f, 40f, 0f);
                cameraObject.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
                _camera = cameraObject.AddComponent<Camera>();
            }

            var rig = new GameObject("CameraRig");
            rig.transform.SetParent(transform);
            rig.transform.position = _camera.transform.position;
            rig.transform.rotation = _camera.transform.rotation;
            _camera.transform.SetParent(rig.transform);
            _camera.transform.localPosition = Vector3.zero;
            _camera.transform.localRotation = Quaternion.identity;

            Director = rig.AddComponent<CameraDirector>();
        }

        public Camera GetActiveCamera()
        {
            return _camera;
        }

        public void SetTeamCamera(TeamType team)
        {
            var euler = Director.transform.rotation.eulerAngles;
            Director.transform.rotation = Quaternion.Euler(euler.x, team == TeamType.White ? 180f : 0f, euler.z);
        }
    }
}

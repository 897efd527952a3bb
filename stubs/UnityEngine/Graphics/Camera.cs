// Stand-in for the Unity engine: a perspective camera. Nothing is drawn, but its projection
// between world and screen points is real, from its transform, field of view and the screen.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public DepthTextureMode depthTextureMode { get; set; }

        public bool useOcclusionCulling { get; set; } = true;

        public RenderTexture targetTexture { get; set; }

        // The first enabled camera tagged MainCamera on an active object.
        public static Camera main
        {
            get
            {
                foreach (Camera camera in EngineLoop.Objects.ToArray().Where(go => go.activeInHierarchy).SelectMany(go => go._components.OfType<Camera>()))
                {
                    if (camera.enabled && camera.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        // Nothing renders, so there is no target to switch to.
        public void SetTargetBuffers(RenderBuffer[] colorBuffer, RenderBuffer depthBuffer)
        {
        }

        private const float FieldOfView = 60f;

        private float TanHalfFov { get { return (float)Math.Tan(FieldOfView * Mathf.Deg2Rad * 0.5f); } }

        private float Aspect { get { return (float)Screen.width / Screen.height; } }

        // Screen x and y in pixels from the bottom left; z is the depth in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = local.z * TanHalfFov;
            float halfWidth = halfHeight * Aspect;
            return new Vector3(
                (local.x / halfWidth + 1f) * 0.5f * Screen.width,
                (local.y / halfHeight + 1f) * 0.5f * Screen.height,
                local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + transform.rotation * ViewDirection(position) * position.z;
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            return new Ray(transform.position, transform.rotation * ViewDirection(pos));
        }

        // The camera-space direction through a screen point, scaled to unit depth.
        private Vector3 ViewDirection(Vector3 screen)
        {
            float halfHeight = TanHalfFov;
            float halfWidth = halfHeight * Aspect;
            return new Vector3(
                (screen.x / Screen.width * 2f - 1f) * halfWidth,
                (screen.y / Screen.height * 2f - 1f) * halfHeight,
                1f);
        }
    }
}

// Stand-in for the Unity engine: a sphere for Physics queries, placed and scaled by its transform.
using System;

namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        /// <summary>
        /// The box ignores enabled, while Unity gives an empty box for a disabled collider or an
        /// inactive object.
        /// </summary>
        public override Bounds bounds { get { return new Bounds(WorldCenter, Vector3.one * (2f * WorldRadius)); } }

        public override Vector3 ClosestPoint(Vector3 position)
        {
            Vector3 offset = position - WorldCenter;
            if (offset.magnitude <= WorldRadius)
                return position;

            return WorldCenter + offset.normalized * WorldRadius;
        }
    }
}

// Stand-in for the Unity engine: overlap, ray and sphere-cast queries against the enabled
// sphere colliders on active objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        private const int DefaultRaycastLayers = ~(1 << 2);

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            var result = new List<Collider>();
            foreach (SphereCollider sphere in Spheres(layerMask))
            {
                float reach = radius + sphere.WorldRadius;
                if ((sphere.WorldCenter - position).sqrMagnitude <= reach * reach)
                {
                    result.Add(sphere);
                }
            }
            return result.ToArray();
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
        {
            return RaycastAll(ray, maxDistance, DefaultRaycastLayers);
        }

        // A ray that starts inside a collider does not hit it.
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            var result = new List<RaycastHit>();
            foreach (SphereCollider sphere in Spheres(layerMask))
            {
                float radius = sphere.WorldRadius;
                float distance;
                if (!Intersect(ray.origin, ray.direction, sphere.WorldCenter, radius, out distance) || distance <= 0f || distance > maxDistance)
                {
                    continue;
                }
                Vector3 point = ray.GetPoint(distance);
                result.Add(new RaycastHit
                {
                    collider = sphere,
                    point = point,
                    normal = (point - sphere.WorldCenter).normalized,
                    distance = distance,
                });
            }
            return result.ToArray();
        }

        // A collider the sphere already overlaps at the origin is hit at distance 0.
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask)
        {
            Vector3 dir = direction.normalized;
            var result = new List<RaycastHit>();
            foreach (SphereCollider sphere in Spheres(layerMask))
            {
                Vector3 center = sphere.WorldCenter;
                float sphereRadius = sphere.WorldRadius;
                float distance;
                if (!Intersect(origin, dir, center, radius + sphereRadius, out distance) || distance > maxDistance)
                {
                    continue;
                }
                if (distance <= 0f)
                {
                    // Unity gives Vector3.zero as the point of a hit that overlaps at the start of
                    // the sweep, while this stub gives the cast's origin.
                    result.Add(new RaycastHit { collider = sphere, point = origin, normal = -dir, distance = 0f });
                    continue;
                }
                Vector3 normal = (origin + dir * distance - center).normalized;
                result.Add(new RaycastHit
                {
                    collider = sphere,
                    point = center + normal * sphereRadius,
                    normal = normal,
                    distance = distance,
                });
            }
            return result.ToArray();
        }

        // Where a ray first meets a sphere's surface: a negative or zero distance when it starts
        // inside.
        private static bool Intersect(Vector3 origin, Vector3 dir, Vector3 center, float radius, out float distance)
        {
            distance = 0f;
            Vector3 offset = origin - center;
            float b = Vector3.Dot(offset, dir);
            float c = offset.sqrMagnitude - radius * radius;
            if (c <= 0f)
            {
                return true;
            }
            float discriminant = b * b - c;
            if (b > 0f || discriminant < 0f)
            {
                return false;
            }
            distance = -b - (float)Math.Sqrt(discriminant);
            return true;
        }

        private static IEnumerable<SphereCollider> Spheres(int layerMask)
        {
            foreach (SphereCollider sphere in EngineLoop.Objects.ToArray().Where(go => go.activeInHierarchy).SelectMany(go => go._components.OfType<SphereCollider>()))
            {
                if (sphere.enabled && (layerMask & (1 << sphere.gameObject.layer)) != 0)
                {
                    yield return sphere;
                }
            }
        }
    }
}

// Stand-in for the Unity engine: the base of the shapes Physics queries find.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        /// <summary>
        /// The point of the shape nearest to position; a point inside is its own nearest.
        /// </summary>
        public virtual Vector3 ClosestPoint(Vector3 position)
        {
            Vector3 min = bounds.min;
            Vector3 max = bounds.max;
            return new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
        }
    }
}

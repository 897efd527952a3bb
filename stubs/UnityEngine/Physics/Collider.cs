// Stand-in for the Unity engine: the base of the shapes Physics queries find.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }
}

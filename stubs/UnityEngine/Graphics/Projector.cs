// Stand-in for the Unity engine: projects a material (a blob shadow) onto the ground.
namespace UnityEngine
{
    public class Projector : Behaviour
    {
        public float orthographicSize { get; set; }
    }
}

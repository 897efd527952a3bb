// Stand-in for the Unity engine: draws a line through its points.
namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
        private readonly Vector3[] _positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            _positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return _positions[index];
        }
    }
}

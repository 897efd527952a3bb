// Stand-in for the Unity engine: a pair of integers.
namespace UnityEngine
{
    public struct Vector2Int
    {
        private int _x;
        private int _y;

        public Vector2Int(int x, int y)
        {
            _x = x;
            _y = y;
        }

        public int x { get { return _x; } set { _x = value; } }
        public int y { get { return _y; } set { _y = value; } }

        public override string ToString()
        {
            return string.Format("({0}, {1})", _x, _y);
        }
    }
}

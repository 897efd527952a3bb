// Stand-in for the Unity engine: a 2D rectangle.
namespace UnityEngine
{
    public struct Rect
    {
        private float _x;
        private float _y;
        private float _width;
        private float _height;

        public Rect(Vector2 position, Vector2 size)
        {
            _x = position.x;
            _y = position.y;
            _width = size.x;
            _height = size.y;
        }

        public float x { get { return _x; } set { _x = value; } }
        public float y { get { return _y; } set { _y = value; } }
        public float width { get { return _width; } set { _width = value; } }
        public float height { get { return _height; } set { _height = value; } }

        public float xMin { get { return _x; } }
        public float yMin { get { return _y; } }
        public float xMax { get { return _x + _width; } }
        public float yMax { get { return _y + _height; } }

        public Vector2 center
        {
            get { return new Vector2(_x + _width / 2f, _y + _height / 2f); }
            set
            {
                _x = value.x - _width / 2f;
                _y = value.y - _height / 2f;
            }
        }
    }
}

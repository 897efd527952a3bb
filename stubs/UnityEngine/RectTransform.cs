// Stand-in for the Unity engine: a transform laid out in its parent's rectangle by anchors.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        /// <summary>
        /// The pivot's place relative to the anchors' reference point in the parent.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return (Vector2)localPosition - AnchorReference(); }
            set
            {
                Vector2 point = AnchorReference() + value;
                localPosition = new Vector3(point.x, point.y, localPosition.z);
            }
        }

        /// <summary>
        /// The lower left corner relative to the lower left anchor.
        /// </summary>
        public Vector2 offsetMin
        {
            get { return anchoredPosition - Scale(sizeDelta, pivot); }
            set
            {
                Vector2 offset = value - offsetMin;
                sizeDelta -= offset;
                anchoredPosition += Scale(offset, new Vector2(1f - pivot.x, 1f - pivot.y));
            }
        }

        /// <summary>
        /// The upper right corner relative to the upper right anchor.
        /// </summary>
        public Vector2 offsetMax
        {
            get { return anchoredPosition + Scale(sizeDelta, new Vector2(1f - pivot.x, 1f - pivot.y)); }
            set
            {
                Vector2 offset = value - offsetMax;
                sizeDelta += offset;
                anchoredPosition += Scale(offset, pivot);
            }
        }

        /// <summary>
        /// In local space: the pivot is at the origin.
        /// </summary>
        public Rect rect
        {
            get
            {
                Vector2 size = Size();
                return new Rect(-Scale(pivot, size), size);
            }
        }

        private Vector2 Size()
        {
            Vector2 parentSize = _parent is RectTransform p ? p.Size() : Vector2.zero;
            return sizeDelta + Scale(anchorMax - anchorMin, parentSize);
        }

        private Vector2 AnchorReference()
        {
            if (!(_parent is RectTransform p))
            {
                return Vector2.zero;
            }
            Vector2 parentSize = p.Size();
            Vector2 anchor = new Vector2(anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x, anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y);
            return Scale(anchor - p.pivot, parentSize);
        }

        private static Vector2 Scale(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x * b.x, a.y * b.y);
        }
    }
}

/*
 * Tests whether a point, widened by a margin, overlaps the play area. The area is bounded by the
 * Top, Bottom, Left and Right children of the scene object named Walls. The bounds are read on the
 * first call only and cached in static fields, with each side pulled inward by 0.5.
 */
using UnityEngine;

namespace Utility
{
    public static class MapChecker
    {
        static readonly float _offset = 0.5f;

        static Vector2 _min;
        static Vector2 _max;

        static bool _isSetting;

        public static bool Inner(Vector3 position, float offset)
        {
            if (_isSetting == false)
            {
                GameObject go = GameObject.Find("Walls");
                Transform t = go.transform.Find("Top");
                Transform b = go.transform.Find("Bottom");
                Transform l = go.transform.Find("Left");
                Transform r = go.transform.Find("Right");
                // The x component holds the world x range and the y component holds the world z
                // range; height is ignored.
                _min = new Vector2(l.transform.position.x + _offset, b.transform.position.z + _offset);
                _max = new Vector2(r.transform.position.x - _offset, t.transform.position.z - _offset);

                _isSetting = true;
            }

            // A test fails only when the whole span of position ± offset lies beyond a side, so
            // partial overlap counts as inside. With _min.x at 0.5, x at 0 and offset 0.6, the
            // point passes.
            if (_min.x > position.x + offset)
            {
                return false;
            }

            if (_min.y > position.z + offset)
            {
                return false;
            }

            if (_max.x < position.x - offset)
            {
                return false;
            }

            if (_max.y < position.z - offset)
            {
                return false;
            }

            return true;
        }
    }
}

using System.Collections.Generic;
using UnityEngine;

namespace Arrows
{
    /// <summary>
    /// Holds the control points and width of the arrow's spline; the curve is drawn through them.
    /// </summary>
    public class SplineController : MonoBehaviour
    {
        private readonly List<Vector3> _controlPoints = new List<Vector3>();

        public float Width { get; set; }

        public void SetControlPoint(List<Vector3> points)
        {
            _controlPoints.Clear();
            _controlPoints.AddRange(points);
        }

        public void RemoveSpline(bool clearControlPoints)
        {
            if (clearControlPoints)
                _controlPoints.Clear();
        }
    }
}

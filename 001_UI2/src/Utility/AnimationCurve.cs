using UnityEngine;

namespace Utility
{
    /// <summary>
    /// A curve kept on a prefab, such as a move's height over its normalized time.
    /// </summary>
    public class AnimationCurve : MonoBehaviour
    {
        public UnityEngine.AnimationCurve Curve = new UnityEngine.AnimationCurve();
    }
}

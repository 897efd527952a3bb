using UnityEngine;
using Utility;

namespace Input
{
    /// <summary>
    /// Tells arena input whether a screen point is taken by the UI. A tutorial can force the block
    /// on, so no touch reaches the arena.
    /// </summary>
    public class UIRaycaster : SingletonMonoBehaviour<UIRaycaster>
    {
        public bool ForceBlock { get; set; }

        /// <summary>
        /// The stand-in's UI keeps no hit areas, so only the forced block takes a point.
        /// </summary>
        public bool IsEntered(Vector2 screenPosition)
        {
            return ForceBlock;
        }
    }
}

// Stands in for the Unity engine's UI: the canvas's scaling settings.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class CanvasScaler : UIBehaviour
    {
        public enum ScreenMatchMode
        {
            MatchWidthOrHeight,
            Expand,
            Shrink
        }

        public ScreenMatchMode screenMatchMode { get; set; }
    }
}

// Stands in for the Unity engine's UI: marks a canvas whose controls take pointer events.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GraphicRaycaster : UIBehaviour
    {
    }
}

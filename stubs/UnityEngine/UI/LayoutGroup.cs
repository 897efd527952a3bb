// Stands in for the Unity engine's UI: the base of the layouts that place their children.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
    }
}

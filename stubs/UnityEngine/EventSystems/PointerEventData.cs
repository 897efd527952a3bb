// Stands in for the Unity engine's UI: the data of a pointer (touch or mouse) event.
namespace UnityEngine.EventSystems
{
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public int pointerId { get; set; }

        public bool dragging { get; set; }

        public Vector2 delta { get; set; }
    }
}

// Stands in for the Unity engine's UI: the data of a move (axis) event.
namespace UnityEngine.EventSystems
{
    public class AxisEventData : BaseEventData
    {
        public AxisEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }
}

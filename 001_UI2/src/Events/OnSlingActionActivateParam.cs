/*
 * Event payload naming, by serial, the actor whose sling action fired.
 */
namespace Events
{
    public class OnSlingActionActivateParam : EventParamType
    {
        public int Serial;
    }
}

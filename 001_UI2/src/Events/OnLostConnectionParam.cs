/*
 * Marker event payload with no fields, used for the lost-connection event.
 */
namespace Events
{
    public class OnLostConnectionParam : EventParamType
    {
    }
}

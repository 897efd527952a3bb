/*
 * Marker event payload with no data, used for an input press.
 */
namespace Events
{
    public class OnInputPressParam : EventParamType
    {
    }
}

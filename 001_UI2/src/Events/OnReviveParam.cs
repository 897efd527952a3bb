/*
 * Event payload naming, by serial, the actor that revived.
 */
namespace Events
{
    public class OnReviveParam : EventParamType
    {
        public int Serial;

        public OnReviveParam(int serial)
        {
            Serial = serial;
        }
    }
}

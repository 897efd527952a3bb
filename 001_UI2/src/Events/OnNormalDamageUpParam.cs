/*
 * Event payload naming, by serial, the actor whose normal damage went up.
 */
namespace Events
{
    public class OnNormalDamageUpParam : EventParamType
    {
        public int Serial;

        public OnNormalDamageUpParam(int serial)
        {
            Serial = serial;
        }
    }
}

/*
 * Event payload naming, by serial, the monster that was long pressed.
 */
namespace Events
{
    public class OnMonsterLongPressedParam : EventParamType
    {
        public int Serial;

        public OnMonsterLongPressedParam(int serial)
        {
            Serial = serial;
        }
    }
}

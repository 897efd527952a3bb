/*
 * Event payload naming, by serial, the active monster that was pressed.
 */
namespace Events
{
    public class OnActiveMonsterPressParam : EventParamType
    {
        public int Serial;

        public OnActiveMonsterPressParam(int serial)
        {
            Serial = serial;
        }
    }
}

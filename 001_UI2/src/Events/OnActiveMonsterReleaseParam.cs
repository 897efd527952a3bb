/*
 * Event payload naming, by serial, the active monster that was released.
 */
namespace Events
{
    public class OnActiveMonsterReleaseParam : EventParamType
    {
        public int Serial;

        public OnActiveMonsterReleaseParam(int serial)
        {
            Serial = serial;
        }
    }
}

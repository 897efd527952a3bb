/*
 * Event payload showing or hiding the HP display of the actor with the given serial.
 */
namespace Events
{
    public class OnSetVisibleHpParam : EventParamType
    {
        public int Serial;
        public bool Visible;

        public OnSetVisibleHpParam(int serial, bool visible)
        {
            Serial = serial;
            Visible = visible;
        }
    }
}

/*
 * Event payload for a combo action firing, with the actor serial and its message text.
 */
namespace Events
{
    public class OnComboActionActivateParam : EventParamType
    {
        public int Serial;
        public string ActionMessage;

        public OnComboActionActivateParam(int serial, string actionMessage)
        {
            Serial = serial;
            ActionMessage = actionMessage;
        }
    }
}

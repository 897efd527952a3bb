/*
 * Event payload for an auto action firing, with the actor serial and the message text for it.
 */
namespace Events
{
    public class OnAutoActionActivateParam : EventParamType
    {
        public int Serial;
        public string ActionMessage;

        public OnAutoActionActivateParam(int serial, string actionMessage)
        {
            Serial = serial;
            ActionMessage = actionMessage;
        }
    }
}

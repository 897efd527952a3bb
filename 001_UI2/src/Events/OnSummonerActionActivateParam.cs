/*
 * Event payload naming, by serial, the summoner whose action fired.
 */
namespace Events
{
    public class OnSummonerActionActivateParam : EventParamType
    {
        public int Serial;

        public OnSummonerActionActivateParam(int serial)
        {
            Serial = serial;
        }
    }
}

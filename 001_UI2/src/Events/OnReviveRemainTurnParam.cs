/*
 * Event payload giving an actor serial and how many turns remain until it revives.
 */
namespace Events
{
    public class OnReviveRemainTurnParam : EventParamType
    {
        public int Serial;
        public int RemainTurn;

        public OnReviveRemainTurnParam(int serial, int remainTurn)
        {
            Serial = serial;
            RemainTurn = remainTurn;
        }
    }
}

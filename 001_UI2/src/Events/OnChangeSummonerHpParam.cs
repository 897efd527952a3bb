/*
 * Event payload for a summoner HP change: current, maximum and reason.
 */
using Common.Types;

namespace Events
{
    public class OnChangeSummonerHpParam : EventParamType
    {
        public int Current;
        public int Max;
        public ChangeHpReason Reason;
    }
}
